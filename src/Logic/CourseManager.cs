/*
 * Runs one course session from start to finish as a Unity component that is created on demand and
 * kept across scene loads. InitCourse shows the video and loading pages, posts a course-start
 * request, loads a shared hotfix bundle, then fetches the module list and wraps each module from
 * the saved step onward in a TouchCourseModule. Downloads start on every wrapped module; when all
 * report done, the first module is preloaded, the loading page closes, and OnModuleComplete steps
 * through the modules, finishing the previous one, executing the current one and preloading the
 * next. Progress is saved in PlayerPrefs per product and user, and reported to the server through
 * state codes and a 30-second heartbeat. QuitCourse either re-enters with a next course fetched by
 * RequireNextCourse or tears everything down and returns to the course list.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ApplicationManager;
using static ApplicationManager.HttpWrapper;
using static ApplicationManager.CourseDataManager;
using Logic;
using Core;
using System;
using Tool;

namespace Logic
{
    public class CourseManager : MonoBehaviour
    {
        /// <summary>
        /// Lazily created by GetInstance and set back to null in QuitCourseIe just before the
        /// GameObject is destroyed, so the next GetInstance call builds a fresh manager.
        /// </summary>
        static CourseManager _Instance = null;

        /// <summary>
        /// The course being played; GetCourseCID, GetCoursePID, the speed-control check and the log
        /// prefixes all read it.
        /// </summary>
        TouchCourseDatas.CourseData courseData;
        /// <summary>
        /// Filled by RequireNextCourse when the server answers btn_type "1"; QuitCourse passes it
        /// to InitCourse instead of returning to the list.
        /// </summary>
        TouchCourseDatas.CourseData nextCourseData;

        CourseVideoPage videoPlayer;
        CourseLoadingPage loadingPage;

        /// <summary>
        /// Set to the saved step minus one when modules arrive, then to the step value of each
        /// module as MoveToNextIndex advances; it is the step number sent with state posts, the
        /// heartbeat and the interaction monitors.
        /// </summary>
        int curActionIndex;
        int ModulesCount;

        bool gotoNextCourse = false;

        List<TouchCourseModule> touchModuleList;

        /// <summary>
        /// Free-form key/value store filled through SaveBundle and read through GetBundle; nothing
        /// here clears it between courses.
        /// </summary>
        Dictionary<string, object> courseBundleDic;

        /// <summary>
        /// Holds the heartbeat coroutine so it can be stopped before it is restarted or when the
        /// course is torn down.
        /// </summary>
        Coroutine coroutine;
        /// <summary>
        /// Shared 0.3 second delay reused by every coroutine here.
        /// </summary>
        WaitForSeconds waitSecondes;
        bool postStartSuccess = false;

		#region 资源加载和卸载

		/// <summary>
		/// Counts OnModuleDownloadComplete callbacks. It is reset in HandleDownloadActions, and
		/// preloading starts once it reaches the module count.
		/// </summary>
		int DownloadCompleteCount;
		/// <summary>
		/// Index into touchModuleList of the module that the next OnModuleComplete call will
		/// execute.
		/// </summary>
		int curModuleIndex;

		#endregion

		public CourseManager()
		{
			touchModuleList = new List<TouchCourseModule> ();
			courseBundleDic = new Dictionary<string, object> ();

			// Creates one 0.3 second wait object that is reused instead of allocating a new one
			// for each yield.
			waitSecondes = new WaitForSeconds (0.3f);
		}

		/// <summary>
		/// The GameObject is marked DontDestroyOnLoad, so the manager and its coroutines survive
		/// the scene change that QuitCourse triggers.
		/// </summary>
		public static CourseManager GetInstance() 
		{
			if (_Instance == null) 
			{
			  var go =new GameObject();
			  go.name = "CourseManager";
			  DontDestroyOnLoad(go);
			  _Instance = go.AddComponent<CourseManager> ();
			}
			return _Instance;
		} 

		/// <summary>
		/// 调用这接口进入课程
		/// </summary>
		public void InitCourse(TouchCourseDatas.CourseData course)
        {
            if (course == null)
            {
                SendLog(string.Format("初始化课程 InitCourse; course is null"));
                return;
            }
            SendLog(string.Format("初始化课程 InitCourse; 是否回看:{0} classid ={1}GetCourseCID()", course.status == "1", course.class_id));

            // Stored before the coroutine starts because the later steps take their class and
            // product IDs from this object.
            courseData = course;

            StartCoroutine(WaitSecondToPlayLoading());
        }

        public void InitCourseByID(string pid, string cid)
        {
        }

        /// <summary>
        /// Prefers courseData.class_id unless it is empty or "0", then the saved "CurCourseCID"
        /// preference, and otherwise logs an error and returns "0". Example: class_id "0" with a
        /// saved "57" gives "57".
        /// </summary>
        string GetCourseCID() 
		{
            if (!string.IsNullOrEmpty( courseData.class_id) && courseData.class_id != "0")
            {
                return courseData.class_id;
            }
            else if (!string.IsNullOrEmpty( PlayerPrefs.GetString("CurCourseCID")))
            {
                return PlayerPrefs.GetString("CurCourseCID");
            }
			else
			{
				SendLog("courseData.class_id = " + courseData.class_id + "本地CID =" +  PlayerPrefs.GetString("CurCourseCID"));
				SendLogError("GetCourseCID Error");
				return "0";
			}
		}

		/// <summary>
		/// Uses the same class_id test as GetCourseCID to decide whether courseData.product_id is
		/// returned. Otherwise it falls back to the saved "CurCoursePID", else "0". The result is
		/// also part of the PlayerPrefs progress key.
		/// </summary>
		string GetCoursePID()
		{
			if (!string.IsNullOrEmpty(courseData.class_id) && courseData.class_id != "0")
			{
				return courseData.product_id;
			}
			else if (!string.IsNullOrEmpty(PlayerPrefs.GetString("CurCoursePID")))
			{
				return PlayerPrefs.GetString("CurCoursePID");
			}
			else
			{
				SendLog("courseData.product_id = " + courseData.product_id + "本地PID =" + PlayerPrefs.GetString("CurCoursePID"));
				SendLogError("GetCoursePID Error");
				return "0";
			}
		}


		/// <summary>
		/// Waits 0.3 s, opens the video page and then the loading page, starts the looping loading
		/// sound and begins the request chain.
		/// </summary>
		IEnumerator WaitSecondToPlayLoading()
		{
			yield return waitSecondes;
			videoPlayer = (CourseVideoPage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.CourseVideoPage);
			loadingPage = (CourseLoadingPage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.CourseLoadingPage);

			Core.Singleton<AudioClipManager>.getSingleton().PlayLoop("CourseLoading");
			//异步加载 进度条
			StartCoroutine(InitCourseAsyn());
		}

		IEnumerator InitCourseAsyn() 
		{
			// Clears any next-course request left over from a previous course, so a later
			// QuitCourse returns to the list unless RequireNextCourse is called again.
			gotoNextCourse = false;
			nextCourseData = null;

			yield return waitSecondes;

			////请求当前课程的配置信息
			PostCourseStartState();
		}

        #region Post开始请求课程 Get通用资源 Get课程步骤模块步骤数据 
        void PostCourseStartState()
        {

            postStartSuccess = false;
            CourseStart(GetCourseCID(), GetCoursePID(), PostStartSuccess, PostStartFailed);
		}

		/// <summary>
		/// Requests the hotfix bundle, then restarts the network heartbeat, stopping any earlier
		/// instance first so only one runs.
		/// </summary>
		void PostStartSuccess(HttpMsg msg) 
		{
			postStartSuccess = true;
			GetMainCourseHotfix ();

            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
			coroutine = StartCoroutine(UpdateNetworkState());
		}

		/// <summary>
		/// A failed start request ends in the single-button warning whose confirm button calls
		/// QuitCourse.
		/// </summary>
		void PostStartFailed(string errorMsg)
		{
            SendLog("PostStartFailed msg =" + CheckHttpMsgErrMsg(errorMsg));
            SendLogError("PostStartFailed");

            //服务器有问题了怎么办
            AskToQuitCourse();
        }

        /// <summary>
        /// 提示获取信息失败 确定后退出课程
        /// </summary>
        void AskToQuitCourse()
        {
            Core.Singleton<MessageManager>.getSingleton().ShowMessageWindowSingleBtn(
                PromptWindowType.WARN, string.Empty, "获取信息失败,需退出重试", "确定", true, QuitCourse);
        }

        void GetMainCourseHotfix() 
		{
			LogHelper.LogInfo("开始请求课程通用包数据");
			HotFixDataManager.GetMainCourseHotFix(GotCourseHotfixDone, GotCourseHotfixError, courseData.package_type, courseData.product_type);
		}

		void GotCourseHotfixDone(HttpMsg msg)
		{
			// The bundle is loaded under the name "CourseHotFix", which teardown releases by the
			// same name. Success and failure both continue to RequestCourseModule, so a course
			// without a shared package still loads.
			HotFixHelper.GotHotFixAbByMsg("CourseHotFix", msg, RequestCourseModule, (err) =>
			{
                SendLog("该课程没有通用包或者获取通用课程包失败");
				RequestCourseModule();
			});
		}

		void GotCourseHotfixError(string error)
		{
			// Offers a retry popup that re-runs GetMainCourseHotfix rather than quitting.
			ApplicationHelper.OnRequestFailedPopWindowToRetry(GetMainCourseHotfix);
			LogHelper.LogError("GetMainCourseHotfix 获取通用课程包出错 err={0}",error);
		}

		void RequestCourseModule()
		{
			LogHelper.LogInfo("通用课程包加载成功 开始请求课程模块数据 RequestCourseModule()");
			GetCourseModules(GetCoursePID(), OnModulesReceived, OnModulesReceivedError);
		}

		void OnModulesReceived(HttpMsg msg)
		{
			// Example: with 5 modules and saved step 3, curActionIndex becomes 2 and modules 2 to
			// 4 are wrapped. A saved step of 5 or more resets to 0 and replays all 5. With no
			// saved step, GetCourseCurStep returns 1, giving index 0.
			ModulesCount = msg.result.Count;
			LogHelper.LogInfo("获得课程模块数: {0}",ModulesCount.ToString());

			if (GetCourseCurStep() >= ModulesCount) //模块被删完了
			{
				curActionIndex = 0;
			}
			else
			{
				curActionIndex = GetCourseCurStep() - 1;
			}

			LogHelper.LogInfo("获得课程本地模块记录: {0}",curActionIndex.ToString());

			touchModuleList.Clear();
			// An empty module list still gives curActionIndex 0, so it lands here and only logs
			// the error; loading stops at that point.
			if (curActionIndex < ModulesCount)
			{
				for (int i = curActionIndex; i < ModulesCount; i++)
				{
					CourseModule module = new CourseModule(msg.result[i]);
					touchModuleList.Add(new TouchCourseModule(module));
				}

				HandleDownloadActions();
			}
			else
			{
				LogHelper.LogError("课程模块加载出错 初始步骤越界curActionIndex >= ModulesCount, 初始步骤越界 curActionIndex:{0};ModulesCount:{1}", curActionIndex.ToString(), ModulesCount.ToString());
			}
		}

		void OnModulesReceivedError(string errorMsg)
		{
			int tryErrMsgCode;
			// When the error text is not numeric, the code 800 is shown in the message window; the
			// window is given QuitCourse as its callback.
			if (!Int32.TryParse(errorMsg, out tryErrMsgCode))
			{
				tryErrMsgCode = 800;
			}
			Core.Singleton<MessageManager>.getSingleton().ShowMessageWindow(PromptWindowType.ERROR, string.Empty
				, string.Format("获取课程数据失败,请重试 {0}", tryErrMsgCode), 3.0f, QuitCourse);
			LogHelper.LogError("OnModulesReceivedError 解析模块数据出错 Err={0}: ", CheckHttpMsgErrMsg(errorMsg));
		}


        /// <summary>
        /// Starts a download on every wrapped module. Completion is counted in
        /// OnModuleDownloadComplete rather than tracked per module.
        /// </summary>
        void HandleDownloadActions()
        {
            DownloadCompleteCount = 0;
            for (int i = 0; i < touchModuleList.Count; i++)
            {
                touchModuleList[i].Download(OnModuleDownloadComplete, OnModuleDownloadProcess, OnModuleDownloadError);
            }
        }

		void OnModuleDownloadComplete()
		{
			DownloadCompleteCount++;
			if (DownloadCompleteCount >= touchModuleList.Count)
			{
				PreloadFirstModule();
			}
		}

        void OnModuleDownloadProcess(float value)
        {
            // Averages each module's _DownloadProcess and maps the result onto the first half of
            // the loading bar. Example: two modules at 0.4 and 1.0 average 0.7, and the bar shows
            // 0.35. The value argument is only logged.
            float allCount = touchModuleList.Count;
            float process = 0.0f;
            for (int i = 0; i < allCount; i++)
            {
                process += touchModuleList[i]._DownloadProcess / allCount;
            }

            LogHelper.Log("OnModuleDownloadProcess value = {0}", value.ToString());
			//最后加载页面的占比
            loadingPage.UpdateLoadingProcess(process * 0.5f);
        }

        /// <summary>
        /// Any single module failure leads to the quit prompt, and the completion counter never
        /// reaches the total.
        /// </summary>
        void OnModuleDownloadError(string error)
        {
            AskToQuitCourse();
        }

        /// 先预热第一个模块
        void PreloadFirstModule()
        {
            // The first module's preload is the only one given OnPreloadProcess, which fills the
            // second half of the loading bar.
            curModuleIndex = 0;
            if (curModuleIndex < touchModuleList.Count)
            {
				touchModuleList[curModuleIndex].Preload(PreloadAction, OnFirstModulePreloadDone, OnPreloadProcess, OnPreloadError);
            }
        }

        void OnFirstModulePreloadDone()
        {
			//加载完第一个模块关闭加载页面
			Core.Singleton<AudioClipManager>.getSingleton().StopPlay("CourseLoading");
			// The loading page is closed and the field cleared here. This is safe for
			// OnPreloadProcess because later preloads pass null for progress.
			UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.CourseLoadingPage);
			loadingPage = null;
			StartCourseModule();
        }

        /// 开始课程第一个模块
        /// 加载页面
        void StartCourseModule()
        {
            SendLog("::开始进入课程第一步骤");
            NetworkHelper.ShouldPopWarnWindow = false; //关闭无网络提示框

            // Runs module 0 through the same entry point that modules call when they finish, since
            // curModuleIndex is still 0.
            OnModuleComplete();
        }

        //最后一个模块完成 会回调OnModuleComplete() 进行回到课程列表操作
        public void OnModuleComplete()
        {
            // Each call finishes the previous module, executes the current one, saves its step,
            // preloads the next one and advances. Example with 3 modules: the first three calls
            // run modules 0, 1 and 2. The fourth call posts state 4, clears the saved step and
            // quits, and module 2 is then released by ClearModules.
            SendLog("::OnModuleComplete curModuleIndex =" + curModuleIndex);
            // load module assets ...
            if (curModuleIndex < touchModuleList.Count)
            {
                // release prev module assets ...
                if (curModuleIndex > 0)
                {
                    touchModuleList[curModuleIndex - 1].Finish(ReleaseAction);
                }
                // start cur module ...
                touchModuleList[curModuleIndex].Excute(ExcuteAction);

                // Saving the module's step means a restart resumes at this module, because
                // OnModulesReceived indexes the server list by the saved step minus one.
                RecordCourseCurStep(touchModuleList[curModuleIndex]._CourseModuleData.step);

                // preload next module assets ...
                if (curModuleIndex + 1 < touchModuleList.Count)
                {
                    touchModuleList[curModuleIndex + 1].Preload(PreloadAction, OnPreloadDone,
                        null, OnPreloadError);
                }

                MoveToNextIndex();
            }
            else
            {
                UpdateCourseModuleState(4);
                ClearCourseStep();
                QuitCourse();
            }
        }

        /// <summary>
        /// curActionIndex moves to the next module's step only when one exists; after the last
        /// module it keeps the last executed step.
        /// </summary>
        void MoveToNextIndex()
        {
            curModuleIndex++;
            if (curModuleIndex < touchModuleList.Count)
            {
                curActionIndex = touchModuleList[curModuleIndex]._CourseModuleData.step;
            }
        }

        void OnPreloadDone()
        {

        }

        void OnPreloadProcess(float value)
        {
            // Maps preload progress onto the second half of the bar: 0.6 becomes 0.8.
            if (loadingPage.gameObject.activeSelf)
            {
                loadingPage.UpdateLoadingProcess(value * 0.5f + 0.5f);
            }
        }

        void OnPreloadError(string error)
        {
            AskToQuitCourse();
        }


        void ReleaseAction(CourseModule module)
        {
            // Releasing a module whose step_key contains "Finish" marks the course complete (state
            // 3) and posts the finish request. Video modules also release the shared player.
            if (module.step_key.Contains("Finish"))
            {
                UpdateCourseModuleState(3);
                PostCourseFinishState();
            }
            if (!string.IsNullOrEmpty(module.video_url))
            {
                videoPlayer.Release();
            }
        }

        void PreloadAction(CourseModule module)
        {
            // Preloading sets the next video URL on the single shared video page.
            if (!string.IsNullOrEmpty(module.video_url))
            {
                videoPlayer.SetVideoUrl(module.video_url);
            }
        }

        void ExcuteAction(CourseModule module)
        {
            if (!string.IsNullOrEmpty(module.video_url))
			{
				videoPlayer.StartPlay ();
                //条件：已经预约上课    条件：回看课程
                videoPlayer.SetSpeedControler(courseData.status == "1"||courseData.class_done == "1");
            }
            // State 1 (in progress) is posted for every executed module, with or without video.
            UpdateCourseModuleState(1);
        }

        /// 完成课程状态
        void PostCourseFinishState()
        {
            SendLog("::PostCourseFinishState");
            CourseFinished(GetCourseCID(), PostFinishSuccess, PostFinishFailed);
        }

        void PostFinishSuccess(HttpMsg msg)
        {
        }

        /// <summary>
        /// Schedules another finish post after 3 seconds, and keeps repeating on each failure until
        /// one succeeds.
        /// </summary>
        void PostFinishFailed(string errorMsg)
        {
            SendLog("PostFinishFailed msg =" + CheckHttpMsgErrMsg(errorMsg));
            SendLogError("PostFinishFailed");
            //稍后再次写入完成状态
            ApplicationHelper.WaitForSecond(3, PostCourseFinishState);
        }

        void ClearCourseStep()
        {
            // Deletes the same PID-plus-user-ID key that RecordCourseCurStep writes, so the next
            // entry starts from step 1.
            string recordKey = GetCoursePID() + GetUserInfo().ID;
            PlayerPrefs.DeleteKey(recordKey); //清除课程执行进度
        }

        /// <summary>
        /// 退出当前课程
        /// </summary>
        public void  QuitCourse()
        {
            // Quitting while modules remain posts state 2. Whether it is the next-course path or
            // the list path depends on RequireNextCourse having stored a course.
            SendLog("::QuitCourse");
			//清除加载页面
			Core.Singleton<AudioClipManager>.getSingleton().StopPlay("CourseLoading");
            // 传 退出状态给服务器
            if (curModuleIndex < touchModuleList.Count)
            {
                UpdateCourseModuleState(2);
            }

            NetworkHelper.ShouldPopWarnWindow = true; //开启无网络提示框

            // Tears down modules, the bundle, the heartbeat and the video page in place, but keeps
            // this GameObject and _Instance alive so InitCourse can rebuild the pages and restart
            // the whole chain.
            if (gotoNextCourse && nextCourseData != null)
            {
                // 释放资源
                Core.Singleton<AssetbundleManager>.getSingleton().ReleaseAssetbundle("CourseHotFix");
                ClearModules();
                
                // 停止mono上的脚本
                if (coroutine != null)
                {
                    StopCoroutine(coroutine);
                }
                coroutine = null;

                DeviceHelper.CleanUnusedAssets();

                //关闭视频播放
				UIManager.GetInstance().CloseAndDestroyUIForms(UIConstant.CourseVideoPage);

                videoPlayer = null;

                if (nextCourseData != null)
                {
                    InitCourse(nextCourseData);
                }
            }
            else
            {
                // Teardown runs as a coroutine while the main page loads. Because the GameObject
                // persists across scenes, the coroutine continues through the scene switch.
                StartCoroutine(QuitCourseIe());
                //还是回退到课程列表
                Core.Singleton<ScenesManager>.getSingleton().EnterMainPage(()=> 
				{
					UIManager.GetInstance().ShowUIForms(UIConstant.CourseListPage);
				}
				, null, null, true);
            }
        }

        /// <summary>
        /// Releases every wrapped module, then empties the list, so curModuleIndex comparisons
        /// against Count treat the course as having no modules.
        /// </summary>
        void ClearModules()
        {
            for (int i = 0; i < touchModuleList.Count; i++)
            {
                touchModuleList[i].Release();
            }
            touchModuleList.Clear();
        }

        /// <summary>
        /// Waits 0.3 s before and after releasing assets, then closes both pages, clears the
        /// singleton and destroys this object, so it must run last.
        /// </summary>
        IEnumerator QuitCourseIe()
        {
            yield return waitSecondes;
			Core.Singleton<AssetbundleManager>.getSingleton().ReleaseAssetbundle("CourseHotFix");

			ClearModules();

            // 停止mono上的脚本
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            coroutine = null;

            // unity 空闲时清理内存
            DeviceHelper.CleanUnusedAssets();

            yield return waitSecondes;
            //关闭课程界面
            UIManager.GetInstance().CloseAndDestroyUIForms(UIConstant.CourseVideoPage);
			UIManager.GetInstance().CloseAndDestroyUIForms(UIConstant.CourseLoadingPage);
			videoPlayer = null;
			loadingPage = null;
			_Instance = null;
			Destroy(gameObject);
        }

        void ResetCourse()
        {
        }

        //state 0 :未开始 1：进行中 2：退出 3：完成 
        void UpdateCourseModuleState(int type)
        {
            if (curActionIndex < touchModuleList.Count)
            {
                CourseRecordPost(GetCourseCID(), GetCoursePID(), type, curActionIndex);
            }
        }

		IEnumerator UpdateNetworkState()
		{
			// Reports the network state once immediately and then every 30 seconds until the
			// coroutine is stopped during teardown.
			WaitForSeconds waitSec = new WaitForSeconds(30.0f);
			while (gameObject != null)
			{
			    if (curActionIndex < touchModuleList.Count)
			    {
			        DeviceHelper.UpdateUserNetworkState(GetCourseCID(), curActionIndex);
			    }
			    yield return waitSec;
			}
		}


		/// <summary>
		/// 记录课程已进行的步骤
		/// </summary>
		void RecordCourseCurStep(int step)
        {
            // The key joins the product ID and user ID as strings, for example "12" and "34"
            // become "1234", so progress is kept per product and user.
            LogHelper.Log("RecordCourseCurStep step ={0}", step.ToString());
            string recordKey = GetCoursePID() + GetUserInfo().ID;
            PlayerPrefs.SetInt(recordKey, step);
        }

        /// <summary>
        /// 根据课程已进行的步骤,获取curIndex
        /// </summary>
        int GetCourseCurStep()
        {
            // Always returns at least 1: a missing key or a stored value of 0 or below both give
            // 1.
            string recordKey = GetCoursePID() + GetUserInfo().ID;
            if (PlayerPrefs.HasKey(recordKey))
            {
                if (PlayerPrefs.GetInt(recordKey) <= 0)
                    return 1;
                else
                    return PlayerPrefs.GetInt(recordKey);
            }
            else
            {
                return 1;
            }
        }


        //=======外部提供接口====
        void OnApplicationPause(bool pause)
        {
            // Rebroadcasts Unity's pause and resume event as a notification carrying the pause
            // flag.
            Core.Singleton<Notification>.getSingleton().Post(GameConstant.COUTSE_ON_APPLICATION_PAUSE, pause); 
        }

        //允许有不同结果的课程 返回课程结果
        public void RequireNextCourse(Action<string> callback = null)
        {
            // For btn_type "1", the next course is built from the response and flagged for
            // QuitCourse; any other value clears the flag. The callback receives btn_type, and on
            // a request error it receives "0" with the flags left unchanged. Call this before
            // QuitCourse for the next-course path to take effect.
            Action<HttpMsg> successCallback = (msg) =>
            {
                //0继续播放当前课程 1播放下一节课程或者老师点评
                SendLog("RequireNextCourse btntype == " + CodeHelper.GetJsonValue(msg.result, "btn_type"));
				if (CodeHelper.GetJsonValue(msg.result, "btn_type") == "1")
                {
					nextCourseData = new TouchCourseDatas.CourseData(msg.result);
					gotoNextCourse = true;
                }
                else
                {
                    gotoNextCourse = false;
                }
                if (callback != null)
                {
                    callback(CodeHelper.GetJsonValue(msg.result, "btn_type"));
                }
            };

            Action<string> errorCallback = (errorMsg) =>
            {
                SendLog( "RequireNextCourse is 0" + CheckHttpMsgErrMsg(errorMsg));

                if (callback != null)
                {
                    callback("0");
                }
            };

			GetNextCourseData(GetCoursePID(),successCallback, errorCallback);
        }
        #endregion;

        /// <summary>
        /// Its ID forms half of the PlayerPrefs progress key.
        /// </summary>
        public UserDataManager.UserInfo GetUserInfo()
        {
            return Core.Singleton<LoginUserManager>.getSingleton().User;
        }

        #region  互动记录提交
        //音视频数据
        public void VideoMonitor(string actionName, string select, int result)
        {
            // Each monitor call sends the current curActionIndex as the step the interaction
            // belongs to.
            MonitorVideoInteract(GetCourseCID(), GetCoursePID(), curActionIndex, actionName, select, result);
        }

        //音视频数据
        //我要表演
        public void LabMonitor(int result)
        {
            MonitorLabInteract(GetCourseCID(), GetCoursePID(), curActionIndex, result);
        }


        //JS接口
        //MonitorMatchInteract（）（配对、堆叠 吃掉、积木battleNum冲关轮数，result是否成功，total总共有几轮，time用时，rank排名）
        public void MatchMonitor(int selectCount, int result, int total, int time, int rank)
        {
            MonitorMatchInteract(GetCourseCID(), GetCoursePID(), curActionIndex, selectCount, result, total, time, rank);
        }

        #endregion

        #region  

        /// <summary>
        /// Adds a new key or overwrites an existing one, so each key holds only the latest value.
        /// </summary>
        public void SaveBundle(string key, object param)
        {
            if (courseBundleDic.ContainsKey(key))
            {
                courseBundleDic[key] = param;
            }
            else
            {
                courseBundleDic.Add(key, param);
            }
        }

        /// <summary>
        /// Returns null for an unknown key, and also for a key saved with null.
        /// </summary>
        public object GetBundle(string key)
        {
            if (courseBundleDic.ContainsKey(key))
            {
                return courseBundleDic[key];
            }
            return null;
        }

        public void GetCourseResult(Action<object> callback)
        {
            // On success the callback receives the three results joined by commas, for example
            // "1,-1,0". On failure it is logged and the callback receives null.
            CourseClassHow(GetCourseCID(), GetCoursePID(), (msg) =>
            {
                string law = msg.result["law"].ToString();  //规律是否掌握 
                string creative = msg.result["creative"].ToString();//creative没传入，默认值-1
                string hand = msg.result["hand"].ToString(); //动手能力是否掌握
                callback(string.Format("{0},{1},{2}", law, creative, hand));
            },(errorMsg) =>
	        {
	            SendLog("CourseClassHow msg =" + CheckHttpMsgErrMsg(errorMsg));
	            SendLogError("CourseClassHowError");
	            callback(null);
            });
        }

        string CheckHttpMsgErrMsg(string errorMsg) 
		{
			// Turns server codes 810 to 812 into short text and returns any other string
			// unchanged.
			switch (errorMsg)
			{
				case "810":
					errorMsg = "No uid";
					break;
				case "811":
					errorMsg = "No cid";
					break;
				case "812":
					errorMsg = "No pid";
					break;
				default:
					break;
			}
			return errorMsg;
		}

		void SendLog(object log)
		{
			// Prefixes the product name and curActionIndex when a course is set; before InitCourse
			// only the message is logged.
			if (courseData != null)
			{
				LogHelper.Log(string.Format("CurrentCourse:{0}CurActionIndex:{1}; Msg:{2}", courseData.product_name, curActionIndex, log), "[CourseManager]");
			}
			else 
			{
				LogHelper.Log(string.Format("CurrentCourse:{0}", log), "[CourseManager]");
			}
		}

		void SendLogError(object log)
		{
			if (courseData != null)
			{
				LogHelper.LogError(string.Format("CurrentCourse:{0}CurActionIndex:{1};\n Msg:{2}", courseData.product_name, curActionIndex, log), "[CourseManager]");
			}
			else
			{
				LogHelper.LogError(string.Format("CurrentCourse has error:{0}", log), "[CourseManager]");
			}
		}
        #endregion

    }

}
