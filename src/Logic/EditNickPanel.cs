/*
 * Panel for editing the logged-in user's nickname. Init fills the field from the user and attaches
 * the button and input handlers, and Hiding removes them again. Finish stores the text on the user
 * and closes the form one frame later. When the input is empty, Finish is disabled; otherwise the
 * text is rewritten through CodeHelper.CheckInputNameString.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using Core;
using ApplicationManager;
using Tool;

namespace Logic
{
    public class EditNickPanel : BaseUIForm
    {
        public Button BackBtn; 
        public Button FinishBtn;
        public Button ClearBtn;
        public InputField NickInput;

        public Sprite[] ShowSprite;

      
        public override  void Display()
        {
            base.Display();
            Init();
        }

        public void  Init()
        {
            NickInput.text = LoginUserManager.getSingleton().User.GetNickName();
            // Back calls Hiding itself before asking UIManager to close or return this form.
            BackBtn.onClick.AddListener(() =>
            {
                Hiding();
                UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.EditNickPanel);
            });
            FinishBtn.onClick.AddListener(() =>
            {
                LoginUserManager.getSingleton().User.SetNickName(NickInput.text);
                StartCoroutine(Wait());
            });
            ClearBtn.onClick.AddListener(() =>
            {
                NickInput.text = string.Empty;
            });
            NickInput.onValueChanged.AddListener(OnInputFieldValueChanged);
            NickInput.text = LoginUserManager.getSingleton().User.GetNickName();
        }


        /// <summary>
        /// Yields once so that closing the form happens on the frame after the nickname is saved.
        /// </summary>
        IEnumerator Wait()
        {
            yield return null;
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.EditNickPanel);
        }

        private void OnInputFieldValueChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                FinishBtn.interactable = false;
                return;
            }
            FinishBtn.interactable = true;
            // Writes the checked string back into the field, passing the field's characterLimit,
            // so the field shows the filtered text rather than what was typed.
            NickInput.text = CodeHelper.CheckInputNameString(value,NickInput.characterLimit);
        }
        

        public  override void  Hiding()
        {
            // Init adds listeners without removing old ones, so these removals keep handlers from
            // piling up each time the panel is shown again.
            BackBtn.onClick.RemoveAllListeners();
            FinishBtn.onClick.RemoveAllListeners();
            ClearBtn.onClick.RemoveAllListeners();
            NickInput.onValueChanged.RemoveListener(OnInputFieldValueChanged);
            base.Hiding();
        }
       
    }
}
