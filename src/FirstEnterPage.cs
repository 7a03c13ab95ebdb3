/*
 * Runs a three-step first-login walkthrough. Display resets to step 0, wires the advance and close
 * buttons, shows only step 0's object and hides the close button. Each advance click moves one
 * step forward and shows only that step's object. Reaching step 2 reveals the close button.
 * Closing shows the global loading page, closes this form and calls UserDataManager.UserFirst,
 * passing Closeloding as the callback that removes the loading page.
 */
using ApplicationManager;
using UnityEngine;
using UnityEngine.UI;
using  Tool;
/// <summary>
/// 首次登录页面
/// </summary>
public class FirstEnterPage:BaseUIForm {
    public Button CloseBtn;
    public Button AllBtnForOneStep;
    public GameObject[] StepGbList;
    private int NowIndexStep;
    public override void Display() {
        base.Display();
        NowIndexStep = 0;
        // Listeners are cleared before being added, so calling Display again does not stack
        // duplicate click handlers.
        AddListion();
        SetGB_activeself();
        // The close button stays hidden until SetGB_activeself reaches step 2.
        CloseBtn.transform.gameObject.SetActive(false);
    }

    public override void Hiding() {
        base.Hiding();
    }
    public void AddListion() {
        AllBtnForOneStep.onClick.RemoveAllListeners();
        AllBtnForOneStep.onClick.AddListener(OnButtonClick);
        CloseBtn.onClick.RemoveAllListeners();
        CloseBtn.onClick.AddListener(ClosePage);
    }

    public void OnButtonClick() {
        LogHelper.Log("gogogoogogogo");
        NowIndexStep++;
        LogHelper.Log("Nongshalei?___ni_yue_jie_le"+ NowIndexStep);
        // Clicks after the last step still increment the counter but return early, so step 2 stays
        // visible; for example, a click at step 2 makes it 3 and nothing changes.
        if(NowIndexStep > 2) {
            return ;
        }
        SetGB_activeself();
    }
    public void SetGB_activeself() {
        // The fixed count of 3 requires StepGbList to hold at least three objects.
        for(int i = 0;i < 3;i++) { 
            if(i == NowIndexStep) {
                StepGbList[i].transform.gameObject.SetActive(true);
            }else {
                StepGbList[i].transform.gameObject.SetActive(false);
            }
        }
        // This only switches the button on; hiding it again is left to Display.
        if(NowIndexStep == 2) {
            CloseBtn.transform.gameObject.SetActive(true);

        }
    }
    private void ClosePage() {
        Showloding();
        UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.FirstEnterPage);
        UserDataManager.UserFirst(Closeloding, null);
    }
    public void Showloding()
    {
        UIManager.GetInstance().ShowAndGetUIForm(UIConstant.GlobalLoadingPage);
    }

    public void Closeloding(ApplicationManager.HttpWrapper.HttpMsg msg)
    {
        UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
    }

}
