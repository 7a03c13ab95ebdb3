/*
 * Shows a list of data items as pooled prefab cells in a grid content and snaps scrolling to whole
 * cells. InputItemData copies the data and update callback, picks a starting index and calls Init.
 * Init sizes the grid, fills cells through SetItems, places the content at that index and reports
 * the selected item. OnDrag moves the content along one axis within its range, and OnDrop or
 * OnEndDrag tweens it to the nearest cell and reports the item there through OnDropAction. The
 * data copy, the active and pooled cell lists and the cell and content sizes set by Init are
 * shared by all of these.
 */
namespace Tool
{
    using System;
    using System.Collections.Generic;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.Events;
    using UnityEngine.Serialization;
    using UnityEngine.UI;

    public class StepScrollRect : MonoBehaviour, IDragHandler, IEventSystemHandler, IDropHandler, IEndDragHandler
    {
        /// <summary>
        /// Picks the scroll axis: true uses the y of positions, cell size and drag delta, false
        /// uses x.
        /// </summary>
        public bool VerticalMove = true;
        /// <summary>
        /// Number of active cells, set by SetItems; Init multiplies it by cellSize to get
        /// contentSize.
        /// </summary>
        [SerializeField, FormerlySerializedAs("dragEvent")]
        private int ItemCount;
        /// <summary>
        /// Prefab cloned under curContent for new cells; its rect size becomes the grid cell size
        /// the first time Init finds the grid.
        /// </summary>
        public RectTransform ItemPre;
        public RectTransform curContent;
        /// <summary>
        /// Index chosen by the last OnDrop, clamped to 0 through the last item.
        /// </summary>
        public int CurIndex;
        /// <summary>
        /// Index Init places the content at; InputItemData sets it and Init clamps it to the last
        /// item.
        /// </summary>
        public int GoalIndex;
        /// <summary>
        /// Size of one cell along the scroll axis; snapping and drag limits are multiples of it.
        /// </summary>
        private float cellSize;
        /// <summary>
        /// Cell size times item count; the content moves between 0 and contentSize minus cellSize,
        /// which is the last cell's position.
        /// </summary>
        private float contentSize;
        /// <summary>
        /// Sum of the drag deltas applied since the last drop; OnDrop sets it back to zero.
        /// </summary>
        private float deltaPos;
        /// <summary>
        /// A copy of the caller's list, so later changes to that list do not change what is shown.
        /// </summary>
        private List<object> itemDatalist;
        private GridLayoutGroup grid;
        private Action<GameObject, object> ItemUpdateAction;
        /// <summary>
        /// Cells in use, in the same order as the data they show.
        /// </summary>
        private List<RectTransform> itemsList = new List<RectTransform>();
        /// <summary>
        /// Hidden cells kept for reuse; SetItems takes from here before instantiating the prefab.
        /// </summary>
        private Stack<RectTransform> itemsPool = new Stack<RectTransform>();
        /// <summary>
        /// Receives the selected item, or null when there is no data; Clear removes it.
        /// </summary>
        public Action<object> OnDropAction;

        /// <summary>
        /// Stores the data and callback and rebuilds the view, or clears everything when data is
        /// null or empty. With curitemData the view starts on that item; if the list lacks it,
        /// IndexOf gives -1 and the last item is used, e.g. five items give GoalIndex 4.
        /// </summary>
        public void InputItemData(List<object> data, Action<GameObject, object> updateMethod, object curitemData = null)
        {
            if ((data != null) && (data.Count > 0))
            {
                if (curitemData != null)
                {
                    this.GoalIndex = data.IndexOf(curitemData);
                    if (this.GoalIndex < 0)
                    {
                        this.GoalIndex = data.Count - 1;
                    }
                }
                else
                {
                    this.GoalIndex = 0;
                }
                this.itemDatalist = new List<object>(data);
                this.ItemUpdateAction = updateMethod;
                this.Init();
            }
            else
            {
                // The listener hears of the empty selection before Clear runs, because Clear sets
                // the callback to null.
                if (this.OnDropAction != null)
                {
                    this.OnDropAction(null);
                }
                this.Clear();
            }
        }

        /// <summary>
        /// Matches the cell count to data.Count, then runs the update callback on each cell with
        /// its item and shows it. Needs ItemUpdateAction to be set, as InputItemData does before
        /// calling Init.
        /// </summary>
        public void SetItems(List<object> data)
        {
            int i;
            int addCount;
            RectTransform item;
            if (data.Count < this.itemsList.Count)
            {
                // Walks from the end so RemoveAt never shifts cells still to be visited; e.g. 5
                // cells and 3 items move indices 4 and 3 to the pool.
                for (i = this.itemsList.Count - 1; i > (data.Count - 1); i--)
                {
                    this.itemsPool.Push(this.itemsList[i]);
                    this.itemsList[i].gameObject.SetActive(false);
                    this.itemsList.RemoveAt(i);
                }
            }
            else if (data.Count > this.itemsList.Count)
            {
                addCount = data.Count - this.itemsList.Count;
                for (i = 0; i < addCount; i++)
                {
                    // Reused cells are still inactive children of curContent; the loop below
                    // activates them.
                    if (this.itemsPool.Count > 0)
                    {
                        item = this.itemsPool.Pop();
                        this.itemsList.Add(item);
                        continue;
                    }
                    item = UnityEngine.Object.Instantiate<RectTransform>(this.ItemPre, this.curContent);
                    this.itemsList.Add(item);
                }
            }
            this.ItemCount = data.Count;
            for (i = 0; i < this.ItemCount; i++)
            {
                if (data != null)
                {
                    // The callback runs before SetActive, so a cell appears already filled with
                    // its new item.
                    this.ItemUpdateAction(this.itemsList[i].gameObject, data[i]);
                    this.itemsList[i].gameObject.SetActive(true);
                }
            }
        }

        public void Clear()
        {
            if (this.itemDatalist != null)
            {
                this.itemDatalist.Clear();
            }
            if (this.itemsList != null)
            {
                for (int i = 0; i < this.itemsList.Count; i++)
                {
                    UnityEngine.Object.Destroy(this.itemsList[i].gameObject);
                }
                this.itemsList.Clear();
            }
            this.OnDropAction = null;
        }

        /// <summary>
        /// Sets up the view for itemDatalist and must follow InputItemData, which stores the list
        /// and callback SetItems uses. The content and grid are looked up only on the first call;
        /// later calls just refill cells and reposition.
        /// </summary>
        public void Init()
        {
            if (this.curContent == null)
            {
                this.curContent = base.transform.Find("Viewport/Content").GetComponent<RectTransform>();
            }
            if (this.grid == null)
            {
                this.grid = this.curContent.GetComponent<GridLayoutGroup>();
                if (this.ItemPre != null)
                {
                    this.grid.cellSize = this.ItemPre.rect.size;
                }
                // A centred grid gets content that stretches across the width at mid-height, with
                // its pivot on the top edge, moved onto its anchor.
                if (this.grid.childAlignment == TextAnchor.MiddleCenter)
                {
                    this.curContent.anchorMin = new Vector2(0f, 0.5f);
                    this.curContent.anchorMax = new Vector2(1f, 0.5f);
                    this.curContent.pivot = new Vector2(0.5f, 1f);
                    this.curContent.anchoredPosition = Vector2.zero;
                }
            }
            this.SetItems(this.itemDatalist);
            if (this.VerticalMove)
            {
                this.cellSize = base.GetComponentInChildren<GridLayoutGroup>().cellSize.y;
            }
            else
            {
                this.cellSize = base.GetComponentInChildren<GridLayoutGroup>().cellSize.x;
            }
            // E.g. 6 items with 80-unit cells give a content size of 480, so positions run from 0
            // to 400.
            this.contentSize = this.ItemCount * this.cellSize;
            if ((this.itemDatalist != null) && (this.GoalIndex > (this.itemDatalist.Count - 1)))
            {
                this.GoalIndex = this.itemDatalist.Count - 1;
            }
            // Jumps without animation: GoalIndex 2 with 80-unit cells places the content at 160 on
            // the scroll axis.
            this.curContent.anchoredPosition = this.VerticalMove ? new Vector2(0f, this.cellSize * this.GoalIndex) : new Vector2(this.cellSize * this.GoalIndex, 0f);
            if (this.OnDropAction != null)
            {
                if ((this.itemDatalist != null) && (this.GoalIndex < this.itemDatalist.Count))
                {
                    this.OnDropAction(this.itemDatalist[this.GoalIndex]);
                }
                else
                {
                    this.OnDropAction(null);
                }
            }
        }

        /// <summary>
        /// Snaps the content to a whole cell and reports the item there; the item is sent as soon
        /// as the tween starts, not when it ends.
        /// </summary>
        public void OnDrop(PointerEventData data)
        {
            if (curContent && this.itemDatalist != null)
            {
                float pos=curContent.anchoredPosition.y;
                RectTransform rctTmpTransfrom = this.curContent;
                if (!this.VerticalMove)
                {
                   pos = rctTmpTransfrom.anchoredPosition.x;
                    
                }
                else
                {
                    pos = rctTmpTransfrom.anchoredPosition.y;
                }
                // Rounds the distance to the nearest cell, capped at contentSize, keeping the
                // sign. With 50-unit cells and 5 items, pos 130 gives 130/50 = 2.6, rounded to 3,
                // so the target is 150.
                float snapPos = Mathf.Sign(pos) * (Mathf.RoundToInt((Mathf.Min(this.contentSize, Mathf.Abs(pos)) / this.cellSize)) * this.cellSize);
                Vector2 endValue = this.VerticalMove ? new Vector2(0f, snapPos) : new Vector2(snapPos, 0f);
                // The index comes from the raw position; in the example above it is 3, below the
                // last index 4, so the snapped target stands.
                this.CurIndex = Mathf.RoundToInt(pos / this.cellSize);
                // Past the last item the index becomes the last one and the target its position,
                // e.g. pos 210 rounds to 4 and goes to 200, contentSize 250 minus one cell.
                if (this.CurIndex >= (this.itemDatalist.Count - 1))
                {
                    this.CurIndex = this.itemDatalist.Count - 1;
                    endValue = this.VerticalMove ? new Vector2(0f, this.contentSize - this.cellSize) : new Vector2(this.contentSize - this.cellSize, 0f);
                }
                else if (this.CurIndex < 0)
                {
                    this.CurIndex = 0;
                    endValue = Vector2.zero;
                }
                // Tweens anchoredPosition to the target over 0.1 seconds with DOTween.
                DOTween.To(() => curContent.anchoredPosition, delegate (Vector2 x) {
                    curContent.anchoredPosition = x;
                }, endValue, 0.1f);
                this.deltaPos = 0f;
                if (((this.OnDropAction != null) && (this.itemDatalist != null)) && (this.GoalIndex < this.itemDatalist.Count))
                {
                    this.OnDropAction(this.itemDatalist[this.CurIndex]);
                }
            }
        }

        /// <summary>
        /// Moves the content by the pointer delta on the scroll axis only if the result stays
        /// within 0 to contentSize minus cellSize. A step leaving that range is dropped whole
        /// rather than clamped: at 190 with a 200 limit, a delta of 20 leaves the content at 190.
        /// </summary>
        public void OnDrag(PointerEventData data)
        {
            if (this.curContent != null)
            {
                float deltaMove = this.VerticalMove ? data.delta.y : data.delta.x;
                RectTransform content = this.curContent;
                float pos = this.VerticalMove ? content.anchoredPosition.y : content.anchoredPosition.x;
                float newPos = pos + deltaMove;
                if ((newPos >= 0f) && (newPos <= (this.contentSize - this.cellSize)))
                {
                    this.curContent.anchoredPosition = this.VerticalMove ? new Vector2(0f, newPos) : new Vector2(newPos, 0f);
                    this.deltaPos += deltaMove;
                }
            }
        }

        /// <summary>
        /// Ending a drag snaps the content the same way a drop does.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            this.OnDrop(eventData);
        }

        /// <summary>
        /// A serializable UnityEvent with no arguments, so it can be shown and set in the Unity
        /// inspector.
        /// </summary>
        [Serializable]
        public class CircleScrollDragEvent : UnityEvent
        {
        }
    }
}
