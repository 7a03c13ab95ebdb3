/*
 * Drives pooled, list-style UI plus a progress bar, a tab/list selector and a video panel.
 * BaseUIContent clones a template BaseUIItem under its Content node and tracks the active items by
 * index, reusing them from a queue after RecycleItems. Callers fill each item through the
 * BaseUIItem setters, which look up missing components lazily; Release undoes listeners, poster
 * and title before an item is hidden or pooled. SelectionTableListContent drives two BaseUIContent
 * instances as a tab row and a dependent list. VideoPlayerPanel plays a VideoClip, counts playing
 * time in a coroutine, and runs a one-shot finish callback that each reset clears.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tool;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Logic
{
    /// <summary>
    /// Manages a growable set of items under Content. Items in currentItemList are addressed by
    /// their position, and RecycleItems moves them all into itemPool for reuse.
    /// </summary>
    public class BaseUIContent : MonoBehaviour
    {
        /// <summary>
        /// Template that is cloned under Content whenever the pool has no spare item.
        /// </summary>
        public BaseUIItem itemPre;
        public Transform Content;
        private RectTransform _rectTransform;
        /// <summary>
        /// Caches Content's RectTransform on first read. ContentAutoFit looks it up directly
        /// instead of using this cache.
        /// </summary>
        public RectTransform RectTran
        {
            get
            {
                if (_rectTransform == null)
                {
                    _rectTransform = Content.GetComponent<RectTransform>();
                }
                return _rectTransform;
            }
        }
        /// <summary>
        /// Holds inactive items left by RecycleItems. They stay in the hierarchy and are
        /// re-parented under Content when dequeued.
        /// </summary>
        private Queue<BaseUIItem> itemPool = new Queue<BaseUIItem>();
        public List<BaseUIItem> currentItemList = new List<BaseUIItem>();
        public bool AutoFit;

        /// <summary>
        /// 尝试从列表中获取UIItem，没有则新增并设置位置
        /// </summary>
        /// <param name="index"> 容器节点列表位置标记 </param>
        /// <returns></returns>
        public BaseUIItem GetAndSetItem(int index)
        {
            BaseUIItem item = null;
            // An index inside the current list returns that item unchanged. Any other index takes
            // an item from the pool or a new clone and appends it. The callers shown count indices
            // upward from 0, so the appended item lands at list position index.
            if (currentItemList != null && currentItemList.Count > index)
            {
                item = currentItemList[index];
            }
            else
            {
                if (itemPool.Count > 0)
                {
                    item = itemPool.Dequeue();
                    // Moving it to the last sibling puts the reused item after the existing ones
                    // in hierarchy and layout order.
                    item.transform.SetParent(Content);
                    item.transform.SetAsLastSibling();
                }
                else
                {
                    item = Instantiate(itemPre, Content);
                    // Resets the clone's scale to one after instantiation.
                    item.transform.localScale = Vector3.one;
                }
                currentItemList.Add(item);
            }
            // Always reactivates the item, including ones that SetContent hid earlier.
            item.gameObject.SetActive(true);
            item.Index = index;
            return item;
        }

        /// <summary>
        /// Walks the larger of the current and requested counts. With 5 current items and 3
        /// requested, items 0–2 are passed to the action, while 3 and 4 are released and hidden but
        /// stay in currentItemList rather than the pool. A later call for 5 reactivates them
        /// without cloning. With 2 current and 4 requested, items 2 and 3 come from the pool or new
        /// clones.
        /// </summary>
        public void SetContent(int itemCount,Action<BaseUIItem> tableSetAction)
        {
            int length = Mathf.Max(currentItemList.Count, itemCount);
            for (int i = 0; i < length; i++)
            {
                if (i >= itemCount)
                {
                    // Release clears listeners, poster and title before the surplus item is
                    // hidden.
                    BaseUIItem item = GetAndSetItem(i);
                    item.Release();
                    item.gameObject.SetActive(false);
                }
                else
                {
                    BaseUIItem Item = GetAndSetItem(i);
                    // With no action, items are only activated and indexed.
                    if (tableSetAction == null)
                        continue;
                    tableSetAction.Invoke(Item);
                }
            }
        }

        /// <summary>
        /// Releases, hides and enqueues every active item, then empties the list. The next
        /// GetAndSetItem(0) therefore dequeues instead of returning an old entry.
        /// </summary>
        public void RecycleItems()
        {
            for (int i = 0; i < currentItemList.Count; i++)
            {
                currentItemList[i].Release();
                currentItemList[i].gameObject.SetActive(false);
                itemPool.Enqueue(currentItemList[i]);
            }
            currentItemList.Clear();
        }

        void Update()
        {
            if (AutoFit)
            {
                // Runs every frame while AutoFit is set.
                ContentAutoFit();
            }
        }

        public void ContentAutoFit()
        {
            // Copies Content's sizeDelta onto this object's own RectTransform, so this rect
            // follows the content's size.
            GetComponent<RectTransform>().sizeDelta = Content.GetComponent<RectTransform>().sizeDelta;
        }

        void OnDestroy()
        {
            // Only the collections are cleared here; the item objects are not destroyed.
            itemPool.Clear();
            currentItemList.Clear();
        }
    }

    /// <summary>
    /// One pooled cell whose references are assigned in the inspector or found lazily by the
    /// setters. State that Release does not reset, such as title colour, Title_Light and icon,
    /// carries over when the item is reused.
    /// </summary>
    public class BaseUIItem : MonoBehaviour
    {
        public int Index = 0;
        public int index_Data = 0;
        public RawImage Poster;
        public Image CompleteIcon;
        public Image icon;
        public SpritesImage spritesImage;//组Icon
        public Button ClickBtn;
        public Text Title;
        public Text Title_Light;
        public Toggle SelectTog;
        public List<UnityEngine.Object> UIComponentList = new List<UnityEngine.Object>();

        public void Init()
        {

        }

        /// <summary>
        /// 添加toggle监听
        /// </summary>
        /// <param name="selectAction"></param>
        /// <returns></returns>
        public bool AddTogOnValueChangeListener(UnityEngine.Events.UnityAction<bool> selectAction)
        {
            if (selectAction == null)
            {
                LogHelper.Log("BaseUIItem name =" + transform.name + "onValueChanged null");
                return false;
            }
            if (SelectTog == null)
                SelectTog = transform.GetComponent<Toggle>();
            if (SelectTog != null)
            {
                SelectTog.isOn = false;
                SelectTog.onValueChanged.AddListener(selectAction);
                return true;
            }
            LogHelper.Log("BaseUIItem name =" + transform.name + "SelectTog is null");
            return false;
        }

        /// <summary>
        /// 添加Btn监听
        /// </summary>
        /// <param name="clickAction"></param>
        /// <returns></returns>
        public bool AddBtnListener(Action clickAction)
        {
            if (clickAction == null)
            {
                LogHelper.Log("BaseUIItem name =" + transform.name + "AddBtnListener null");
                return false;
            }
            if (ClickBtn == null)
                ClickBtn = transform.GetComponentInChildren<Button>();
            if (ClickBtn != null)
            {
                ClickBtn.interactable = true;
                ApplicationHelper.AddBtnListener(ClickBtn, clickAction);
                return true;
            }
            LogHelper.Log("BaseUIItem name =" + transform.name + "ClickBtn is null");
            return false;
        }

        /// <summary>
        /// 设置头像
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public bool SetPoster(string url,Texture2D texture2 = null)
        {
            if (Poster == null)
            {
                Poster = transform.GetComponentInChildren<RawImage>();
            }
            if (Poster != null)
            {
                return Tool.ApplicationHelper.SetRawImgUrl(Poster, url , texture2);
            }
            LogHelper.Log("BaseUIItem name =" + transform.name + "Poster is null");
            return false;
        }

        

        /// <summary>
        /// 设置图标
        /// </summary>
        /// <param name="sprite"></param>
        public void SetIcon(Sprite sprite)
        {
            if (icon != null)
            {
                Tool.ApplicationHelper.SetSprite(icon, sprite);
            }
            else
            {
                LogHelper.Log("BaseUIItem name =" + transform.name + "icon is null");
            }
        }

        /// <summary>
        /// 设置Title
        /// </summary>
        /// <param name="titleString"></param>
        /// <param name="ColorCode"></param>
        /// <returns></returns>
        public bool SetTitle(string titleString, string ColorCode = null)
        {
            if (Title != null)
            {
                if (!string.IsNullOrEmpty(titleString))
                {
                    Title.text = titleString;
                    if (!string.IsNullOrEmpty(ColorCode))
                    {
                        Title.color = TextureHelper.HexToColor(ColorCode);
                    }
                    return true;
                }
                Title.text = string.Empty;
                LogHelper.Log("BaseUIItem name =" + transform.name + "SetTitle null");
            }
            return false;
        }

        /// <summary>
        /// 设置名字
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public bool SetTitle_Light(string title)
        {
            // The fallback takes the second entry returned by GetComponentsInChildren<Text>, whose
            // order starts with this object itself.
            if (Title_Light == null)
                Title_Light = transform.GetComponentsInChildren<Text>()[1];
            // Only null counts as missing here. An empty string is assigned and returns true,
            // unlike SetTitle.
            if (title != null)
            {
                if (Title_Light != null)
                {
                    Title_Light.text = title;
                    return true;
                }
                LogHelper.Log("BaseUIItem name =" + transform.name + "Title is null");
            }
            else
            {
                Title_Light.text = string.Empty;
                LogHelper.Log("BaseUIItem name =" + transform.name + "SetTitle null");
            }
            return false;
        }

        /// <summary>
        /// 清理
        /// </summary>
        public void Release()
        {
            if (Poster != null)
            {
                Poster.texture = null;
            }
            if (Title != null)
            {
                Title.text = null;
            }
            if (ClickBtn != null)
                ClickBtn.onClick.RemoveAllListeners();
            if (SelectTog != null)
                SelectTog.onValueChanged.RemoveAllListeners();
        }

        void OnDestroy()
        {
            if (ClickBtn != null)
                ClickBtn.onClick.RemoveAllListeners();
            if (SelectTog != null)
                SelectTog.onValueChanged.RemoveAllListeners();
            if (Poster != null)
                Poster.texture = null;
        }
    }

    /// <summary>
    /// Shows progress by sliding the fill image horizontally with DOTween rather than scaling it.
    /// </summary>
    public class BaseUIProcessBar : MonoBehaviour
    {
        public Image ProcessImg;
        public RectTransform ProcessHandle;

        private RectTransform ProcessRect;
        private float Length;
        private float lastProcess = 0f;

        void Start()
        {
            Init();
        }

        public void Init()
        {
            // Init anchors the image at the parent's left middle, puts its pivot on its right
            // edge, and gives it the parent's size. An anchored x of 0 puts its right edge on the
            // parent's left edge, and an x of Length makes it cover the parent exactly.
            ProcessRect = ProcessImg.transform.parent.GetComponent<RectTransform>();
            // Width is captured once, so a later resize takes effect only after another Init.
            Length = ProcessRect.rect.width;

            ProcessImg.rectTransform.anchorMax = new Vector2(0, 0.5f);
            ProcessImg.rectTransform.anchorMin = new Vector2(0, 0.5f);
            ProcessImg.rectTransform.pivot = new Vector2(1, 0.5f);
            ProcessImg.rectTransform.sizeDelta = ProcessRect.rect.size;
            if (ProcessHandle != null)
            {
                ProcessHandle.anchorMax = new Vector2(0, 0.5f);
                ProcessHandle.anchorMin = new Vector2(0f, 0.5f);
                ProcessHandle.pivot = new Vector2(0.5f, 0.5f);
            }
            ResetProcess();
        }

        /// <summary>
        /// 重置动画
        /// </summary>
        public void ResetProcess()
        {
            lastProcess = 0f;
            // A zero-duration tween jumps the image and handle straight back to the start.
            ProcessImg.rectTransform.DOAnchorPos(new Vector2(0, 0), 0, false);
            if (ProcessHandle != null)
            {
                ProcessHandle.DOAnchorPos(new Vector2(0, 0), 0, false);
            }
        }

        /// <summary>
        /// 设置位置,动画
        /// </summary>
        public void SetProcessValue(float percent,float duration=0.1f)
        {
            // Progress only moves forward: a value not above lastProcess is ignored, so going back
            // needs ResetProcess first. With width 200, a percent of 0.25 tweens both image and
            // handle to x = 50. Values are not clamped.
            if(percent > lastProcess)
            {
                lastProcess = percent;
                ProcessImg.rectTransform.DOAnchorPos(new Vector2(percent * Length, 0), duration, false);
                if (ProcessHandle != null)
                {
                    ProcessHandle.DOAnchorPos(new Vector2(percent * Length, 0), duration, false);
                }
            }
        }
    }

    /// <summary>
    /// Couples a tab row (TableContent) with a list (ListContent) and moves tableSelectionIcon onto
    /// the clicked tab.
    /// </summary>
    public class SelectionTableListContent : MonoBehaviour
    {
        public BaseUIContent TableContent;
        public RectTransform tableSelectionIcon;
        public BaseUIContent ListContent;
        public BaseUIItem CurSelectedTableItem;
        public BaseUIForm CureSelectedListItem;//暂时不用

        /// <summary>
        /// Tabs are recycled first, so every item starts with listeners cleared by Release. Each
        /// tab must end up with ClickBtn set, possibly by tableSetAction. The click handler only
        /// moves the marker and empties ListContent; anything else must be attached by
        /// tableSetAction.
        /// </summary>
        public void SetTable(int itemCount, Action<BaseUIItem> tableSetAction, bool autoInvoke = true)
        {
            TableContent.RecycleItems();
            for (int i = 0; i < itemCount; i++)
            {
                var tableItem = TableContent.GetAndSetItem(i);
                tableSetAction?.Invoke(tableItem);
                tableItem.ClickBtn.onClick.AddListener(() =>
                {
                    if (tableSelectionIcon != null)
                    {
                        tableSelectionIcon.SetParent(tableItem.transform);
                        tableSelectionIcon.SetAsLastSibling();
                        tableSelectionIcon.anchoredPosition = Vector2.zero; //handle为自动锚点布局，会根据父物体变化
                    }
                    ListContent.RecycleItems();
                });

                // The first tab is clicked as soon as it is built, before any later tabs exist.
                if (autoInvoke && i == 0)
                    tableItem.ClickBtn.onClick.Invoke();
            }
        }

        /// <summary>
        /// Tracks the selected tab. Each click first restyles the previous selection with
        /// NormalAction, then applies SelectedAction to the clicked tab. After auto-selecting tab
        /// 0, a click on tab 2 runs Normal(0) then Selected(2). Re-clicking the same tab runs
        /// Normal then Selected on it. With zero items, CurSelectedTableItem stays null.
        /// </summary>
        public void SetTablePro(int itemCount, Action<BaseUIItem> SelectedAction, Action<BaseUIItem> NormalAction)
        {
            TableContent.RecycleItems();
            CurSelectedTableItem = null;
            for (int i = 0; i < itemCount; i++)
            {
                var tableItem = TableContent.GetAndSetItem(i);
                NormalAction?.Invoke(tableItem);
                tableItem.ClickBtn.onClick.AddListener(() =>
                {
                    if (CurSelectedTableItem != null)
                    {
                        NormalAction?.Invoke(CurSelectedTableItem);
                    }
                    CurSelectedTableItem = tableItem;
                    if (tableSelectionIcon != null)
                    {
                        tableSelectionIcon.SetParent(CurSelectedTableItem.transform);
                        tableSelectionIcon.SetAsLastSibling();
                        tableSelectionIcon.anchoredPosition = Vector2.zero; //handle为自动锚点布局，会根据父物体变化
                    }
                    SelectedAction?.Invoke(CurSelectedTableItem);
                });

                // Unlike SetTable, the first tab is always auto-selected here.
                if (i == 0)
                    tableItem.ClickBtn.onClick.Invoke();
            }
        }


        /// <summary>
        /// Recycles the list before refilling, so every index starts from a released item taken
        /// from the pool.
        /// </summary>
        public void SetList(int itemCount, Action<BaseUIItem> tableSetAction)
        {
            ListContent.RecycleItems();
            for (int i = 0; i < itemCount; i++)
            {
                BaseUIItem listItem = ListContent.GetAndSetItem(i);
                if (tableSetAction == null)
                    continue;
                tableSetAction.Invoke(listItem);
            }
        }

        public void ClearAll()
        {
            ClearTables();
            ClearItemList();
        }

        public void ClearTables()
        {
            TableContent.RecycleItems();
        }

        public void ClearItemList()
        {
            ListContent.RecycleItems();
        }



    }

    //系统播放
    public class VideoPlayerPanel : BaseUIForm
    {
        public UnityEngine.Video.VideoPlayer player;
        public RawImage PlayerImg;
        public Button CloseBtn;

        private Action playFinishCallback;
        private Coroutine coroutine;
        private Action playStartEvent;
        public float PlayingTime;
        /// <summary>
        /// This single WaitForSeconds instance is reused for every step of PlayingUpdate.
        /// </summary>
        private WaitForSeconds seconds = new WaitForSeconds(0.1f);

        /// <summary>
        /// Removing listeners before adding keeps exactly one close handler across repeated
        /// displays. Show then resets the player, which also subscribes OnPlayerStarted.
        /// </summary>
        public override void Display()
        {
            base.Display();

            if (CloseBtn != null)
            {
                CloseBtn.onClick.RemoveAllListeners();
                CloseBtn.onClick.AddListener(ClosePanel);
            }
            Show();
        }

        public override void Hiding()
        {
            base.Hiding();
        }

        public void Show()
        {
            ResetVideoPlayer();
        }

        /// <summary>
        /// The callback runs before ResetVideoPlayer, which would otherwise clear it.
        /// </summary>
        public void ClosePanel()
        {
            playFinishCallback?.Invoke();
            ResetVideoPlayer();
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.VideoPlayerPanel);
        }

        /// <summary>
        /// Loads from the Resources path "VideoClip/" plus the name. The callback is stored before
        /// the clip check, so it stays set even when loading fails.
        /// </summary>
        public void OpenVideoFromResources(string clipName, Action callback,bool loop = false, Action startEvent = null)
        {
            LogHelper.Log("OpenVideoFromResources" + clipName);
            playFinishCallback = null;
            playFinishCallback = callback;
            var clip = Resources.Load<UnityEngine.Video.VideoClip>("VideoClip/" + clipName);
            if (clip != null)
            {
                OpenVideoFile(clip, loop, startEvent);
            }
            else
            {
                LogHelper.LogError("video clip is null");
            }
        }

        /// <summary>
        /// Playback time is only counted if OnPlayerStarted is subscribed, which ResetVideoPlayer
        /// does. The image is faded in instantly, and the stored finish callback is left as it is.
        /// </summary>
        public void OpenVideoFile(UnityEngine.Video.VideoClip clip, bool loop,Action startEvent)
        {
            LogHelper.Log("clipname ==" + clip.name);
            player.isLooping = loop;
            player.source = UnityEngine.Video.VideoSource.VideoClip;
            player.clip = clip;
            playStartEvent = startEvent;
            PlayerImg.DOFade(1, 0);
            player.Play();
        }

        /// <summary>
        /// Stops any running counter so that only one PlayingUpdate runs, then fires the start
        /// event.
        /// </summary>
        void OnPlayerStarted(UnityEngine.Video.VideoPlayer player)
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            coroutine = StartCoroutine(PlayingUpdate());
            playStartEvent?.Invoke();
        }

        public void StopPlayVideo()
        {
            // Clearing the callback first means a manual stop does not report completion.
            playFinishCallback = null;
            playerPlayFinished();
        }

        /// <summary>
        /// Polls isPlaying every 0.1 s and adds 0.1 per step, so PlayingTime counts waits rather
        /// than measuring exact time. When playback ends, it zeroes the counter and runs the finish
        /// path.
        /// </summary>
        IEnumerator PlayingUpdate()
        {
            while (player.isPlaying)
            {
                yield return seconds;
                PlayingTime += 0.1f;
            }
            PlayingTime = 0;
            playerPlayFinished();
        }

        /// <summary>
        /// 视频播放完了
        /// </summary>
        void playerPlayFinished()
        {
            LogHelper.Log("playerPlayFinished" + player.clip.name);
            player.Stop();
            playFinishCallback?.Invoke();
            ResetVideoPlayer();
        }

        /// <summary>
        /// 重置事件
        /// </summary>
        void ResetVideoPlayer()
        {
            player.started -= OnPlayerStarted;
            player.started += OnPlayerStarted;
            playFinishCallback = null;
            player.isLooping = false;
            PlayerImg.DOFade(0, 0);
            player.targetTexture.Release();
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            coroutine = null;
        }
    }
}
