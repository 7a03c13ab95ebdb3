/*
 * Drives one course entry in a list. A click plays a short scale pulse and then runs the caller's
 * action, and two setters fill in the icon sprite and the title text. When ClickBtn or Title is
 * not assigned in the inspector, the code uses the first Button or Text found among the children
 * and keeps it in the field for later calls. The methods log and return false, or hide the icon,
 * when an argument or target is null, rather than throwing.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using Tool;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XLua;

namespace Core
{
    public class CourseItem : MonoBehaviour
    {
        public Image Icon;
        public Button ClickBtn;
        public Text Number;
        public Text Title;

        public List<UnityEngine.Object> UIComponentList = new List<UnityEngine.Object>();
        public void Init()
        {

        }

        /// <summary>
        /// Returns true only when a listener was attached. A null action, or no Button anywhere
        /// under this object, logs a message and returns false, and any existing listeners stay in
        /// place.
        /// </summary>
        public bool AddBtnListener(System.Action clickAction)
        {
            if (clickAction != null)
            {
                if (ClickBtn == null)
                    ClickBtn = transform.GetComponentInChildren<Button>();

                if (ClickBtn != null)
                {
                    // Clears earlier listeners first, so calling this again replaces the handler
                    // instead of stacking several actions on one click.
                    ClickBtn.onClick.RemoveAllListeners();
                    ClickBtn.onClick.AddListener(() =>
                    {
                        // The button stays disabled for the whole pulse so repeat clicks are
                        // ignored. It is enabled again only after clickAction has run.
                        ClickBtn.enabled = false;
                        // Scales up to 1.05 over 0.1 s and back to 1 over 0.1 s, so the action
                        // fires about 0.2 s after the click.
                        transform.DOScale(Vector3.one * 1.05f, 0.1f).OnComplete(() => transform.DOScale(Vector3.one, 0.1f).OnComplete(() =>
                        {
                            clickAction?.Invoke();
                            ClickBtn.enabled = true;
                        }));
                    });
                    return true;
                }
                else
                {
                    LogHelper.Log("BaseUIItem name =" + transform.name + "ClickBtn is null");
                }
            }
            else
            {
                LogHelper.Log("BaseUIItem name =" + transform.name + "AddBtnListener null");
            }
            return false;
        }

        /// <summary>
        /// A null sprite hides the icon object instead of clearing it, and a later non-null sprite
        /// shows it again. Unlike the other methods, a missing Icon is not searched for among the
        /// children.
        /// </summary>
        public void SetIcon(Sprite sprite)
        {
            if (Icon != null)
            {
                if (sprite != null)
                {
                    Icon.sprite = sprite;
                    if (!Icon.gameObject.activeSelf)
                        Icon.gameObject.SetActive(true);
                }
                else
                {
                    Icon.gameObject.SetActive(false);
                }
            }
            else
            {
                LogHelper.Log("BaseUIItem name =" + transform.name + "Icon is null");
            }
        }

        /// <summary>
        /// Returns true when the text was written. An empty string is accepted and written; only
        /// null is rejected.
        /// </summary>
        public bool SetTitle(string title)
        {
            if (title != null)
            {
                if (Title == null)
                    Title = transform.GetComponentInChildren<Text>();

                if (Title != null)
                {
                    Title.text = title;
                    return true;
                }
                else
                {
                    LogHelper.Log("BaseUIItem name =" + transform.name + "Title is null");
                }
            }
            else
            {
                LogHelper.Log("BaseUIItem name =" + transform.name + "SetTitle null");
            }
            return false;
        }

        /// <summary>
        /// Removes the button's listeners, releasing the closures that capture clickAction.
        /// </summary>
        private void OnDestroy()
        {
            if (ClickBtn != null)
            {
                ClickBtn.onClick.RemoveAllListeners();
            }
        }

    }
}
