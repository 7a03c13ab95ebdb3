/*
 * Opens the web view form and loads the user protocol page in it when the Button on the same
 * GameObject is clicked.
 */
using ApplicationManager;
using Core;
using Tool;
using UnityEngine;
using UnityEngine.UI;

public class UserAgreementBtn : MonoBehaviour
{
    void Start()
    {
        // Needs a Button on this GameObject; the listener is added once, in Start.
        this.GetComponent<Button>().onClick.AddListener(OnAgreebtnClicked);
    }

    void OnAgreebtnClicked()
    {
        ((Logic.WebViewPage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.WebViewPage)).ShowWebViewPanel(StringConstant.H5WebViewURL.MainPages.userProtocol());
    }
}
