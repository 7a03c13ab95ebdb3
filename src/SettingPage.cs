/*
 * Settings page. Display binds the quit, log-off and back buttons, and Hiding clears them. Quit
 * resets every form, clears the stored user info, and shows and initializes the launcher page.
 * Back closes or returns through the UserCenterPage constant.
 */
using UnityEngine;
using DG.Tweening;
using Core;
using ApplicationManager;
using UnityEngine.UI;

public class SettingPage : BaseUIForm
{
    public Button QuitBtn;
    public Button logOffBtn;
    public Button BackBtn;

    public override void Display()
    {
        base.Display();

        // Clearing before adding keeps repeated Display calls from stacking duplicate handlers on
        // each button.
        QuitBtn.onClick.RemoveAllListeners();
        QuitBtn.onClick.AddListener(Quit);

        logOffBtn.onClick.RemoveAllListeners();
        logOffBtn.onClick.AddListener(LogOff);

        BackBtn.onClick.RemoveAllListeners();
        BackBtn.onClick.AddListener(Back);
    }

    void LogOff()
    {

    }

    void Quit()
    {
        // Forms are reset before the user info is cleared and the launcher is opened, so the
        // launcher shows with no earlier pages behind it.
        UIManager.GetInstance().ResetForms();
        LoginUserManager.getSingleton().ClearUserInfo();
        (UIManager.GetInstance().ShowAndGetUIForm(UIConstant.LauncherPage) as Logic.LauncherPage).Init();//把主页关掉，打开登录页面
    }

    void Back()
    {
       UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.UserCenterPage);
    }

    public override void Hiding()
    {
        QuitBtn.onClick.RemoveAllListeners();
        logOffBtn.onClick.RemoveAllListeners();
        BackBtn.onClick.RemoveAllListeners();
        base.Hiding();
    }
}
