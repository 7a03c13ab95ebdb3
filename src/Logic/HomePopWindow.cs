/*
 * A home pop-up form. Display points both buttons at closing the form and blanks the message, so
 * callers must run Display before ShowNSwitchMsg, which then fills the message and button texts by
 * msgType and, for some types, by times. Type 5 also adds a submit handler that opens WebViewPage
 * with param as its address, and the next Display clears that handler again.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

namespace Logic
{
    public class HomePopWindow : BaseUIForm
    {
        public Button SubmitBtn;
        public Text SubmitText;
        public Button CloseBtn;
        public Text MsgText;

        public override void Display()
        {
            base.Display();

            // Listeners are cleared before being added so repeated displays don't stack close
            // handlers; this also drops the web-view handler added by msgType 5.
            CloseBtn.onClick.RemoveAllListeners();
            CloseBtn.onClick.AddListener(OnCloseBtnClicked);

            SubmitBtn.onClick.RemoveAllListeners();
            SubmitBtn.onClick.AddListener(OnCloseBtnClicked);

            MsgText.text = string.Empty;
            SubmitText.text = string.Empty;
            // Some msgType 2 texts set lineSpacing to 0.8, so it is put back to 1 here or the
            // tighter spacing would carry over to the next message.
            MsgText.lineSpacing = 1;

        }

        public override void Hiding()
        {
            base.Hiding();
        }

        /// <summary>
        /// msgType:
        /// 1：下载HD版app的提示
        /// 2：预约固定上课时间提示
        /// 3：同学未上课的提示
        /// 4：体验课未上的提示
        /// 5：进入问卷的提示
        /// times:次数
        /// param:传入的参数
        /// </summary>
        public void ShowNSwitchMsg(int msgType,int times,object param = null)
        {
            switch (msgType)
            {
                // msgType 0 shows nothing and closes the form at once.
                case 0:
                    //默认关闭
                    OnCloseBtnClicked();
                    break;
                case 1:
                    MsgText.text = "<size=30><color=#80C2FC>为了达到更好的上课效果,我们建议您打开平板电脑,前往应用商店下载\n#大科学HD版#</color></size>";
                    SubmitText.text = "好啊";
                    break;
                case 2:
                    // A times value other than 1, 2 or 3 leaves MsgText as Display blanked it, but
                    // the submit text below is still set.
                    switch(times)
                    {
                        case 1:
                            MsgText.text = "<size=60><color=#80C2FC>每天一节课</color></size>\n<size=40><color=#B3E5FD>让孩子领跑未来</color></size>";
                            break;
                        case 2:
                            MsgText.lineSpacing = 0.8f;
                            MsgText.text = "<size=46><color=#80C2FC>超过95%的同学都选择</color></size>\n\n<size=36><color=#B3E5FD>每周固定时间上课，是否现在立即预约固定时间的课程？</color></size>";
                            break;
                        case 3:
                            MsgText.lineSpacing = 0.8f;
                            MsgText.text = "<size=44><color=#80C2FC>研究表明</color></size>\n\n<size=34><color=#B3E5FD>每周固定上课时间，能提高\n孩子的学习效率，是否固定\n时间上课？</color></size>";
                            break;
                        default:
                            break;
                    }
                    SubmitText.text = "预约固定时间";
                    break;

                case 3:
                    // Only times 1 and 2 have text; any other count leaves the message blank while
                    // the button still reads the same.
                    switch(times)
                    {
                        case 1:
                            MsgText.text = "<color=#80C2FC><size=38>Hi!上节课没有见到你呢!</size>\n\n<size=34>所以Kimi帮你顺延了课时哦\n快谢谢我吧!</size></color>";
                            break;
                        case 2:
                            MsgText.text = "<color=#80C2FC><size=38>Hi!你居然又缺席了!</size>\n\n<size=34>Kimi又帮你顺延了课时哦!\n下次一定要记得提前取消哦~</size></color>";
                            break;
                        default:
                            break;
                    }

                    SubmitText.text = "我知道了";
                    break;

                case 4:
                    MsgText.text = "<color=#80C2FC><size=38>Hi!体验课没有见到你哦!</size>\n\n<size=32>Kimi为你保留了课程\n你可以立即重新发起预约完成体验课\nKimi等你哟!</size></color>";
                    SubmitText.text = "我知道了";
                    break;

                case 5:
                    MsgText.text = "<color=#80C2FC><size=38>感谢体验!</size>\n\n<size=32>我们为你准备了3个小问题，希望听到你的反馈</size></color>";
                    SubmitText.text = "进入";
                    // Display already made SubmitBtn close the form, so one tap both closes this
                    // window and opens the web view. param is cast to string, so a non-string
                    // param throws when tapped.
                    SubmitBtn.onClick.AddListener(()=>{
                                                ((WebViewPage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.WebViewPage))
                                                .ShowWebViewPanel((string)param);
                    });
                    break;
                default:
                    // Unknown msgType values change nothing and leave the blank texts set by
                    // Display.
                    break;
            }
        }

        private void OnCloseBtnClicked()
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.HomePopWindow);
        }
    }
}
