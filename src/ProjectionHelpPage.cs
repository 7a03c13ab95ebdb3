/*
 * Help page shown in portrait. Display switches the screen to portrait and Hiding restores
 * LandscapeLeft before the base hide. ClosePage destroys the form rather than only closing it.
 */
using UnityEngine;

public class ProjectionHelpPage : BaseUIForm {
    public override void Display()
    {
        base.Display();
        Tool.SceneHelper.SetScreeOrientation(ScreenOrientation.Portrait);
    }

    public override void Hiding()
    {
        Tool.SceneHelper.SetScreeOrientation(ScreenOrientation.LandscapeLeft);
        base.Hiding();
    }

    public override void Freeze()
    {
        base.Freeze();
    }

    public override void Redisplay()
    {
        base.Redisplay();
    }

    public void ClosePage()
    {
        UIManager.GetInstance().CloseAndDestroyUIForms(UIConstant.ProjectionHelpPage);
    }
}
