/// <summary>
/// UI窗体名称
/// </summary>
public class UIConstant
{
    /// <summary>
    /// Each value is the uiFormName key that UIManager takes. It names the prefab asked of
    /// ResourceLoadManager and keys the allForms and shownForms tables, so two constants with one
    /// value would share a single window instance.
    /// </summary>
    public const string CourseListPage = "CourseListPage";
    public const string CourseLoadingPage = "CourseLoadingPage";
    public const string CourseVideoHeadPanel = "CourseVideoHeadPanel";
    public const string CourseVideoPage = "CourseVideoPage";
    public const string EditBirthdayPanel = "EditBirthdayPanel";
    public const string EditCountryPanel = "EditCountryPanel";
    public const string EditNickPanel = "EditNickPanel";
    public const string EditSexPanel = "EditSexPanel";
    public const string EditUserIconPanel = "EditUserIconPanel";
    public const string FirstEnterPage = "FirstEnterPage";
    public const string GlobalLoadingPage = "GlobalLoadingPage";
    public const string GlobalSelectionWindowPage = "GlobalSelectionWindowPage";
    public const string GlobalToastPage = "GlobalToastPage";
    /// <summary>
    /// ShowAndGetUIForm moves the latest form to the last sibling, so it draws on top. For example,
    /// showing HomePopWindow after HomePage draws the popup above the page.
    /// </summary>
    public const string HomePage = "HomePage";
    public const string HomePopWindow = "HomePopWindow";
    public const string HotFixLoadingPage = "HotFixLoadingPage";
    public const string LauncherPage = "LauncherPage";
    public const string LoginPage = "LoginPage";
    public const string MainVideoPlayerPage = "MainVideoPlayerPage";
    public const string PhotoResizePanel = "PhotoResizePanel";
    public const string ProcessLoadingPage = "ProcessLoadingPage";
    public const string ProjectionHelpPage = "ProjectionHelpPage";
    public const string ProjectionListPanel = "ProjectionListPanel";
    /// <summary>
    /// The value differs from the constant's name, and only the value is loaded and looked up:
    /// ShowUIForms(UIConstant.ProjectionPanel) loads "ProjectionPlayerPanel".
    /// </summary>
    public const string ProjectionPanel = "ProjectionPlayerPanel";
    public const string SMSNoteEnsurePage = "SMSNoteEnsurePage";
    public const string SMSNumberPage = "SMSNumberPage";
    public const string SMSRegisterPage = "SMSRegisterPage";
    /// <summary>
    /// SMSRegisterPage and SMSRegisterPageNew are separate keys, so each gets its own loaded
    /// instance and its own shown state in UIManager.
    /// </summary>
    public const string SMSRegisterPageNew = "SMSRegisterPageNew";
    public const string SMSWeChatEnterPage = "SMSWeChatEnterPage";
    public const string SelectionWarnningWindow = "SelectionWarnningWindow";
    public const string SplishPage = "SplishPage";
    public const string TrialLoginPage = "TrialLoginPage";
    public const string TrialRegistPage = "TrialRegistPage";
    public const string UserBasicInfoPage = "UserBasicInfoPage";
    public const string UserCenterPage = "UserCenterPage";
    public const string VerticalVideoPlayerPage = "VerticalVideoPlayerPage";
    public const string VideoListPanel = "VideoListPanel";
    public const string VideoPlayerPanel = "VideoPlayerPanel";
    public const string WeChatLoginPage = "WeChatLoginPage";
    public const string WebViewPage = "WebViewPage";
}
