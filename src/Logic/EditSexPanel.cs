/*
 * Panel for choosing the user's sex. Display wires the boy and girl buttons through
 * AddBtnListener. The resulting click handler disables the button and plays a DOTween scale pulse
 * on the button's parent. Only when the pulse finishes does it store the chosen UserSex on the
 * logged-in user and close the form. Hiding re-enables both buttons and clears their listeners,
 * undoing what a click left behind. GetImage and SetImage recolor the option images. SetImage also
 * closes the panel after 0.6 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;
using ApplicationManager;
using System;
using Tool;

namespace Logic
{
    public class EditSexPanel : BaseUIForm
    {
        public Button boyBtn;
        public Button girlBtn;
        public Image boyImage;
        public Image girlImage;

      
        public override  void Display()
        {
            base.Display();
            Init();
        }
        void  Init()
        {
            AddBtnListener(boyBtn, BoyFun);
            AddBtnListener(girlBtn, GirlFun);
        }
        private void BoyFun()
        {
            LoginUserManager.getSingleton().User.SetSex((int)UserSex.Male);
            ClosePanel();
        }
        private void GirlFun()
        {
            LoginUserManager.getSingleton().User.SetSex((int)UserSex.Female);
            ClosePanel();
        }
        /// <summary>
        /// Returns true only when a listener was attached; a null button falls back to the first
        /// Button found among the children. Existing listeners are cleared first, so the wrapped
        /// action is the button's only handler.
        /// </summary>
        public bool AddBtnListener(Button button, Action clickAction)
        {
            if (clickAction != null)
            {
                if (button == null)
                    button = this.transform.GetComponentInChildren<Button>();
                if (button != null)
                {
                    button.onClick.RemoveAllListeners();
                    button.onClick.AddListener(
                        () =>
                        {
                            // Disabling the Button component blocks further clicks while the tween
                            // runs, so the action cannot be queued twice; Hiding turns it back on.
                            button.enabled = false;
                            // Scales up to 1.05 over 0.1 s, then back to 1 over 0.1 s, so the
                            // action runs about 0.2 s after the click.
                            button.transform.parent.DOScale(Vector3.one * 1.05f, 0.1f)
                          .OnComplete(() =>
                          {
                              button.transform.parent.DOScale(Vector3.one, 0.1f).OnComplete(()=>
                              {
                                  if (clickAction != null)
                                      clickAction();
                              });
                          });
                        }
                   );
                    return true;
                }
                else
                    LogHelper.Log("ClickBtn is null");
            }
            else
                LogHelper.Log(button.name + "AddBtnListener null");
            return false;
        }
        public void GetImage(int number)
        {
            // A value of 0 or 1 highlights the boy image and 2 highlights the girl image; any
            // other value changes nothing.
            if(number == 0 || number == 1)
            {
                boyImage.color = TextureHelper.HexToColor("9682FFFF");
                boyImage.transform.Find("Text").GetComponent<Text>().color = TextureHelper.HexToColor("4D4D4DFF");
            }
            else if (number == 2)
            {
                girlImage.color = TextureHelper.HexToColor("9682FFFF");
                girlImage.transform.Find("Text").GetComponent<Text>().color = TextureHelper.HexToColor("4D4D4DFF");
            }
        }
        /// <summary>
        /// Highlights selfImage and resets otherImage to white with grey text, so only one option
        /// looks selected.
        /// </summary>
        void SetImage(Image selfImage, Image otherImage)
        {
            selfImage.color = TextureHelper.HexToColor("9682FFFF");
            selfImage.transform.Find("Text").GetComponent<Text>().color = TextureHelper.HexToColor("4D4D4DFF");
            otherImage.color = TextureHelper.HexToColor("FFFFFFFF");
            otherImage.transform.Find("Text").GetComponent<Text>().color = TextureHelper.HexToColor("B1B2B1FF");
            // Invoke finds ClosePanel by its name string, so renaming that method stops this
            // delayed close without a compile error.
            this.Invoke("ClosePanel", 0.6F);
        }
        public void ClosePanel()
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.EditSexPanel);
        }
        public  override void  Hiding()
        {
            if(boyBtn!=null)
            {
                boyBtn.enabled = true;
                boyBtn.onClick.RemoveAllListeners();
            }
            if (girlBtn != null)
            {
                girlBtn.enabled = true;
                girlBtn.onClick.RemoveAllListeners();
            }
            base.Hiding();
        }
       
       
    }
}
