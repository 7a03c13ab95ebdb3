using System;
using System.Collections.Generic;
using XLua;

namespace XLua.CSObjectWrap
{
    public class XLua_Gen_Initer_Register__
    {
        static XLua_Gen_Initer_Register__()
        {
            XLua.LuaEnv.AddIniter(Init);
        }
        public XLua_Gen_Initer_Register__()
        {
        }
        static void wrapInit0(LuaEnv luaenv, ObjectTranslator translator)
        {
                    translator.DelayWrapLoader(typeof(LuaBehaviour), LuaBehaviourWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaBehaviourForm), LogicBaseUILuaBehaviourFormWrap.__Register);
                    translator.DelayWrapLoader(typeof(InteractionBase), InteractionBaseWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tutorial.BaseClass), TutorialBaseClassWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tutorial.TestEnum), TutorialTestEnumWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tutorial.DerivedClass), TutorialDerivedClassWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tutorial.DerivedClass.TestEnumInner), TutorialDerivedClassTestEnumInnerWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tutorial.ICalc), TutorialICalcWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tutorial.DerivedClassExtensions), TutorialDerivedClassExtensionsWrap.__Register);
                    translator.DelayWrapLoader(typeof(object), SystemObjectWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Object), UnityEngineObjectWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.CanvasGroup), UnityEngineCanvasGroupWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Vector2), UnityEngineVector2Wrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Vector3), UnityEngineVector3Wrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Vector4), UnityEngineVector4Wrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Quaternion), UnityEngineQuaternionWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Color), UnityEngineColorWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Ray), UnityEngineRayWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Bounds), UnityEngineBoundsWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Ray2D), UnityEngineRay2DWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Time), UnityEngineTimeWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.GameObject), UnityEngineGameObjectWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Component), UnityEngineComponentWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Behaviour), UnityEngineBehaviourWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Transform), UnityEngineTransformWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Resources), UnityEngineResourcesWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.TextAsset), UnityEngineTextAssetWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Keyframe), UnityEngineKeyframeWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.AnimationCurve), UnityEngineAnimationCurveWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.AnimationClip), UnityEngineAnimationClipWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.MonoBehaviour), UnityEngineMonoBehaviourWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.ParticleSystem), UnityEngineParticleSystemWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.SkinnedMeshRenderer), UnityEngineSkinnedMeshRendererWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Renderer), UnityEngineRendererWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.WWW), UnityEngineWWWWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Texture2D), UnityEngineTexture2DWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Mathf), UnityEngineMathfWrap.__Register);
                    translator.DelayWrapLoader(typeof(System.Collections.Generic.List<object>), SystemCollectionsGenericList_1_SystemObject_Wrap.__Register);
                    translator.DelayWrapLoader(typeof(System.Collections.Generic.List<UnityEngine.Object>), SystemCollectionsGenericList_1_UnityEngineObject_Wrap.__Register);
                    translator.DelayWrapLoader(typeof(System.Collections.Generic.List<int>), SystemCollectionsGenericList_1_SystemInt32_Wrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Debug), UnityEngineDebugWrap.__Register);
                    translator.DelayWrapLoader(typeof(System.Collections.IEnumerator), SystemCollectionsIEnumeratorWrap.__Register);
                    translator.DelayWrapLoader(typeof(UnityEngine.Animator), UnityEngineAnimatorWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.AutoPlay), DGTweeningAutoPlayWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.AxisConstraint), DGTweeningAxisConstraintWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.Ease), DGTweeningEaseWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.LogBehaviour), DGTweeningLogBehaviourWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.LoopType), DGTweeningLoopTypeWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.PathMode), DGTweeningPathModeWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.PathType), DGTweeningPathTypeWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.RotateMode), DGTweeningRotateModeWrap.__Register);
        }
        static void wrapInit1(LuaEnv luaenv, ObjectTranslator translator)
        {
                    translator.DelayWrapLoader(typeof(DG.Tweening.ScrambleMode), DGTweeningScrambleModeWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.TweenType), DGTweeningTweenTypeWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.UpdateType), DGTweeningUpdateTypeWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.DOTween), DGTweeningDOTweenWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.DOVirtual), DGTweeningDOVirtualWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.EaseFactory), DGTweeningEaseFactoryWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.Tweener), DGTweeningTweenerWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.Tween), DGTweeningTweenWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.Sequence), DGTweeningSequenceWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.TweenParams), DGTweeningTweenParamsWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.Core.ABSSequentiable), DGTweeningCoreABSSequentiableWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, DG.Tweening.Plugins.Options.VectorOptions>), DGTweeningCoreTweenerCore_3_UnityEngineVector3UnityEngineVector3DGTweeningPluginsOptionsVectorOptions_Wrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.TweenExtensions), DGTweeningTweenExtensionsWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.TweenSettingsExtensions), DGTweeningTweenSettingsExtensionsWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.ShortcutExtensions), DGTweeningShortcutExtensionsWrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.ShortcutExtensions43), DGTweeningShortcutExtensions43Wrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.ShortcutExtensions46), DGTweeningShortcutExtensions46Wrap.__Register);
                    translator.DelayWrapLoader(typeof(DG.Tweening.ShortcutExtensions50), DGTweeningShortcutExtensions50Wrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.AssetbundleManager), ApplicationManagerAssetbundleManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.AudioClipManager), ToolAudioClipManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.AudioClipManager.AudioClipData), ToolAudioClipManagerAudioClipDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CacheManager), ApplicationManagerCacheManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.AssetbundleData), ApplicationManagerAssetbundleDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.HotFixDataManager), ApplicationManagerHotFixDataManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.HotFixDataManager.HotFixAssetbundleResourceData), ApplicationManagerHotFixDataManagerHotFixAssetbundleResourceDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.UserDataManager), ApplicationManagerUserDataManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.UserDataManager.WechatUserInfo), ApplicationManagerUserDataManagerWechatUserInfoWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.UserDataManager.UserInfo), ApplicationManagerUserDataManagerUserInfoWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.DownloadManager), ApplicationManagerDownloadManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.HotFixHelper), ToolHotFixHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.HttpWrapper), ApplicationManagerHttpWrapperWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.HttpWrapper.HttpMsg), ApplicationManagerHttpWrapperHttpMsgWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.HttpWrapper.HttpMsg.JsonDataWrap), ApplicationManagerHttpWrapperHttpMsgJsonDataWrapWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.HttpWrapper.HttpArgsData), ApplicationManagerHttpWrapperHttpArgsDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.IAPPurchaseManager), ApplicationManagerIAPPurchaseManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.LeLinkManager), ApplicationManagerLeLinkManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.LeLinkManager.LeLinkDeviceInfo), ApplicationManagerLeLinkManagerLeLinkDeviceInfoWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.LeLinkManager.ProjectionPlayer), ApplicationManagerLeLinkManagerProjectionPlayerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.LeLinkManager.ProjectionPlayer.ProjectionPlayerState), ApplicationManagerLeLinkManagerProjectionPlayerProjectionPlayerStateWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.LoginUserManager), ApplicationManagerLoginUserManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.LogManager), ApplicationManagerLogManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.LuaData), ApplicationManagerLuaDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.LuaManager), ApplicationManagerLuaManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.MainPagesHotfixManager), ApplicationManagerMainPagesHotfixManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.MessageManager), ApplicationManagerMessageManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.MobPushManager), ApplicationManagerMobPushManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.PoolManager), ApplicationManagerPoolManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.ResourceLoadManager), ApplicationManagerResourceLoadManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.ScenesManager), ApplicationManagerScenesManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.ShareSDKManager), ApplicationManagerShareSDKManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.StringBuilderManager), ApplicationManagerStringBuilderManagerWrap.__Register);
        }
        static void wrapInit2(LuaEnv luaenv, ObjectTranslator translator)
        {
                    translator.DelayWrapLoader(typeof(ApplicationManager.TextureManager), ApplicationManagerTextureManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager), ApplicationManagerCourseDataManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager.HomeCourseListData), ApplicationManagerCourseDataManagerHomeCourseListDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager.HomeCourseListData.HomeCourseData), ApplicationManagerCourseDataManagerHomeCourseListDataHomeCourseDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager.MyCoursePackageListData), ApplicationManagerCourseDataManagerMyCoursePackageListDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager.MyCoursePackageListData.MyCoursePackageData), ApplicationManagerCourseDataManagerMyCoursePackageListDataMyCoursePackageDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager.VideoCoursePackageInfo), ApplicationManagerCourseDataManagerVideoCoursePackageInfoWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager.TouchCourseDatas), ApplicationManagerCourseDataManagerTouchCourseDatasWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager.TouchCourseDatas.CourseData), ApplicationManagerCourseDataManagerTouchCourseDatasCourseDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager.VideoCourseDatas), ApplicationManagerCourseDataManagerVideoCourseDatasWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData), ApplicationManagerCourseDataManagerVideoCourseDatasCourseDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager.CourseModule), ApplicationManagerCourseDataManagerCourseModuleWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseManager), LogicCourseManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.TouchCourseModule), LogicTouchCourseModuleWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.WechatManager), ApplicationManagerWechatManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.WechatManager.WechatShareScene), ApplicationManagerWechatManagerWechatShareSceneWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.WechatManager.WechatShareContent), ApplicationManagerWechatManagerWechatShareContentWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.GameConstant), CoreGameConstantWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.BundleManager), CoreBundleManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.SingleCoroutine), CoreSingleCoroutineWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.FastCoroutine), CoreFastCoroutineWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.ThreadNode), CoreThreadNodeWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.ThreadPoolNode), CoreThreadPoolNodeWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.FastThread), CoreFastThreadWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.MyCoroutine), CoreMyCoroutineWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.Notification), CoreNotificationWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.NotificationEx), CoreNotificationExWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.ResourceLoader), CoreResourceLoaderWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.AssetType), CoreAssetTypeWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.AssetState), CoreAssetStateWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.AssetLoadType), CoreAssetLoadTypeWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.ResourceManager), CoreResourceManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.ResourceManager.AssetBundleNode), CoreResourceManagerAssetBundleNodeWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.UIFormInjection), LogicUIFormInjectionWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.WWWHttpCore), CoreWWWHttpCoreWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseEnterCoures), LogicBaseEnterCouresWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript), LogicBaseUILuaScriptWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript1), LogicBaseUILuaScript1Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript10), LogicBaseUILuaScript10Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript11), LogicBaseUILuaScript11Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript12), LogicBaseUILuaScript12Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript13), LogicBaseUILuaScript13Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript14), LogicBaseUILuaScript14Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript2), LogicBaseUILuaScript2Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript3), LogicBaseUILuaScript3Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript4), LogicBaseUILuaScript4Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript5), LogicBaseUILuaScript5Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript6), LogicBaseUILuaScript6Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript7), LogicBaseUILuaScript7Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript8), LogicBaseUILuaScript8Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUILuaScript9), LogicBaseUILuaScript9Wrap.__Register);
        }
        static void wrapInit3(LuaEnv luaenv, ObjectTranslator translator)
        {
                    translator.DelayWrapLoader(typeof(Logic.MonoBaseScript), LogicMonoBaseScriptWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.MonoBaseScript1), LogicMonoBaseScript1Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.MonoBaseScript2), LogicMonoBaseScript2Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.MonoBaseScript3), LogicMonoBaseScript3Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.MonoBaseScript4), LogicMonoBaseScript4Wrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.AVProMediaPlayerBase), CoreAVProMediaPlayerBaseWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.AVProMediaPlayerBase.PlayerErrorCode), CoreAVProMediaPlayerBasePlayerErrorCodeWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUIContent), LogicBaseUIContentWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUIItem), LogicBaseUIItemWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseUIProcessBar), LogicBaseUIProcessBarWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.SelectionTableListContent), LogicSelectionTableListContentWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.VideoPlayerPanel), LogicVideoPlayerPanelWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.WebViewState), LogicWebViewStateWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.WebViewPage), LogicWebViewPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.HotFixLoadingPage), LogicHotFixLoadingPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.LauncherPage), LogicLauncherPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.LoginPage), LogicLoginPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.SMSNoteEnsurePage), LogicSMSNoteEnsurePageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.SMSNumberPage), LogicSMSNumberPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.SMSRegisterPage), LogicSMSRegisterPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.SMSRegisterPageNew), LogicSMSRegisterPageNewWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.SMSWeChatEnterPage), LogicSMSWeChatEnterPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.Splish), LogicSplishWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.SplishAniPage), LogicSplishAniPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.SplishPage), LogicSplishPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.TrialLoginPage), LogicTrialLoginPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.TrialRegistPage), LogicTrialRegistPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseListPage), LogicCourseListPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.HomeIAPPurchase), LogicHomeIAPPurchaseWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.HomePage), LogicHomePageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.ProcessLoadingPage), LogicProcessLoadingPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.SpecialCoursePage), LogicSpecialCoursePageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.VideoCourseListPage), LogicVideoCourseListPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.AncientPoetryMap), LogicAncientPoetryMapWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.BaseMapCommon), LogicBaseMapCommonWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.ChineseEXMap), LogicChineseEXMapWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.ChineseMainThreePage), LogicChineseMainThreePageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.CourseItem), CoreCourseItemWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseMap), LogicCourseMapWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.ScienceMap), LogicScienceMapWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseLoadingPage), LogicCourseLoadingPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseVideoPage), LogicCourseVideoPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseVideoSpeedControler), LogicCourseVideoSpeedControlerWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseCompetitionPage), LogicCourseCompetitionPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.QuizData), LogicQuizDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseRankingPage), LogicCourseRankingPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseResultPage), LogicCourseResultPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseVideoInteraction), LogicCourseVideoInteractionWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.EditBirthdayPanel), LogicEditBirthdayPanelWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.EditNickPanel), LogicEditNickPanelWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.EditSexPanel), LogicEditSexPanelWrap.__Register);
        }
        static void wrapInit4(LuaEnv luaenv, ObjectTranslator translator)
        {
                    translator.DelayWrapLoader(typeof(Logic.UserBasicInfoPage), LogicUserBasicInfoPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.UserCenterPage), LogicUserCenterPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.WeChatLoginPage), LogicWeChatLoginPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.ProjectionListPanel), LogicProjectionListPanelWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.ProjectionPlayerPanel), LogicProjectionPlayerPanelWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.VerticalVideoPlayerPage), LogicVerticalVideoPlayerPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.VideoListPanel), LogicVideoListPanelWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.HomePopWindow), LogicHomePopWindowWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.EditUserIconPanel), LogicEditUserIconPanelWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.ApplicationHelper), ToolApplicationHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.AssestBundleHelper), ToolAssestBundleHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.CheckPadScale), ToolCheckPadScaleWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.ChildScrollRect), ToolChildScrollRectWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.CodeHelper), ToolCodeHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.Md5Helper), ToolMd5HelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.hmacSHA1Helper), ToolhmacSHA1HelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.CycleScrollRect), ToolCycleScrollRectWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.CycleScrollRect.CycleScrollRectDragEvent), ToolCycleScrollRectCycleScrollRectDragEventWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.DateHelper), ToolDateHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.DeviceHelper), ToolDeviceHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.DeviceHelper.ADDRESSFAM), ToolDeviceHelperADDRESSFAMWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.FileHelper), ToolFileHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.IAPServer), ToolIAPServerWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.IAPServer.UnityChannelPurchaseError), ToolIAPServerUnityChannelPurchaseErrorWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.IAPServer.UnityChannelPurchaseInfo), ToolIAPServerUnityChannelPurchaseInfoWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.LocListHelper), ToolLocListHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.LogHelper), ToolLogHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.Loggers), ToolLoggersWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.Loggers.TARGET_BUILD), ToolLoggersTARGET_BUILDWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.Loggers.LOG_LEVEL), ToolLoggersLOG_LEVELWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.Loggers.TIME_TYPE), ToolLoggersTIME_TYPEWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.NetworkHelper), ToolNetworkHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.OneStepDragScrollRect), ToolOneStepDragScrollRectWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.ParentScrollRect), ToolParentScrollRectWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.PhonePermmissionHelper), ToolPhonePermmissionHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.PlayerPrefsHelper), ToolPlayerPrefsHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.PluginAndroidWrap), ToolPluginAndroidWrapWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.PluginIOSWrap), ToolPluginIOSWrapWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.PluginWrap), ToolPluginWrapWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.QiniuWrapper), ToolQiniuWrapperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.QiniuWrapper.Bucket), ToolQiniuWrapperBucketWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.SceneHelper), ToolSceneHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.SocketHelper), ToolSocketHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.SpritesImage), LogicSpritesImageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.StepScrollRect), ToolStepScrollRectWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.StepScrollRect.CircleScrollDragEvent), ToolStepScrollRectCircleScrollDragEventWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.TextureHelper), ToolTextureHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.UISpriteAnimation), ToolUISpriteAnimationWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.WebCamTextureHelper), ToolWebCamTextureHelperWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonType), LitJsonJsonTypeWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.IJsonWrapper), LitJsonIJsonWrapperWrap.__Register);
        }
        static void wrapInit5(LuaEnv luaenv, ObjectTranslator translator)
        {
                    translator.DelayWrapLoader(typeof(LitJson.JsonIgnoreWhen), LitJsonJsonIgnoreWhenWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonIgnore), LitJsonJsonIgnoreWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonIgnoreMember), LitJsonJsonIgnoreMemberWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonInclude), LitJsonJsonIncludeWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonAlias), LitJsonJsonAliasWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonData), LitJsonJsonDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonException), LitJsonJsonExceptionWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonMapper), LitJsonJsonMapperWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonMockWrapper), LitJsonJsonMockWrapperWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonToken), LitJsonJsonTokenWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonReader), LitJsonJsonReaderWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonWriter), LitJsonJsonWriterWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonWriterRaw), LitJsonJsonWriterRawWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.UnityTypeBindings), LitJsonUnityTypeBindingsWrap.__Register);
        }
        static void Init(XLua.LuaEnv luaenv, ObjectTranslator translator)
        {
            wrapInit0(luaenv, translator);
            wrapInit1(luaenv, translator);
            wrapInit2(luaenv, translator);
            wrapInit3(luaenv, translator);
            wrapInit4(luaenv, translator);
            wrapInit5(luaenv, translator);
            translator.AddInterfaceBridgeCreator(typeof(CSCallLua.ItfD), CSCallLuaItfDBridge.__Create);
            translator.AddInterfaceBridgeCreator(typeof(System.Collections.IEnumerator), SystemCollectionsIEnumeratorBridge.__Create);
        }
    }
}
