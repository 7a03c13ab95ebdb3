/*
 * Speed menu for the course video. A main button opens and closes a list of toggles, each named by
 * the playback rate it stands for. Choosing a toggle parses its name into a float, hands it to
 * toggleAction, closes the list, and shows a rate badge unless the rate is 1. ReSet must run
 * before use: it finds the child objects, hides the list and badge, and selects the "1" toggle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Logic
{
    public class CourseVideoSpeedControler : MonoBehaviour
    {
        private Button MainBtn;
        private GameObject MultiplierIcon;
        private Image MultiplierImg;
        private GameObject Template;
        private ToggleGroup toggleGroup;
        private Toggle[] speedToggles;
        public Action<float> toggleAction;

        public void ReSet()
        {
            // Lookups are cached behind null checks and listeners are cleared before being added,
            // so ReSet can run again without stacking handlers.
            if (MainBtn == null)
                MainBtn = this.GetComponent<Button>();
            MainBtn.onClick.RemoveAllListeners();
            MainBtn.onClick.AddListener(OnMainBtnClicked);

            if (MultiplierIcon == null)
                MultiplierIcon = this.transform.Find("Mulitplier").gameObject;
            MultiplierIcon.SetActive(false);
            if (MultiplierImg == null)
                MultiplierImg = MultiplierIcon.transform.Find("Image").GetComponent<Image>();

            if (Template == null)
                Template = this.transform.Find("Template").gameObject;
            Template.SetActive(false);

            // Passing true includes toggles under the Template, which has just been made inactive.
            speedToggles = Template.GetComponentsInChildren<Toggle>(true);
            if(toggleGroup == null)
                toggleGroup = GetComponent<ToggleGroup>();

            SetToggles();
        }

        private void OnMainBtnClicked()
        {

            Template.SetActive(!Template.activeSelf);
        }

        private void SetToggles()
        {
            for (int i = 0; i < speedToggles.Length; i++)
            {
                if (speedToggles[i].name == "1")
                {
                    // isOn is set before the old listeners are removed, so on a repeat ReSet a
                    // toggle switching on here still runs the previous call's listener.
                    speedToggles[i].isOn = true;
                }
                else
                {
                    speedToggles[i].isOn = false;
                }

                speedToggles[i].group = toggleGroup;
                speedToggles[i].onValueChanged.RemoveAllListeners();

                // A per-iteration copy, so each listener reads its own toggle rather than the
                // final loop value.
                int index = i;
                speedToggles[i].onValueChanged.AddListener((isOn) => {
                    if (isOn)
                    {
                        // Invariant culture makes a name such as "1.5" parse to 1.5 whatever the
                        // device locale is.
                        var speed = float.Parse(speedToggles[index].name, System.Globalization.CultureInfo.InvariantCulture);
                        toggleAction?.Invoke(speed);
                        Template.SetActive(false);

                        //当前速度为1前不显示倍速标记
                        if (speedToggles[index].name == "1")
                        {
                            if (MultiplierIcon.activeSelf)
                                MultiplierIcon.SetActive(false);
                        }
                        else
                        {
                            if (!MultiplierIcon.activeSelf)
                                MultiplierIcon.SetActive(true);
                            //显示倍速标记
                            MultiplierImg.sprite = speedToggles[index].transform.Find("Item Background").GetComponent<Image>().sprite;
                        } 
                    }
                         
                });
            }

        }
    }
}
