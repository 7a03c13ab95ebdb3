/*
 * Makes a grid of UI children inside a masked viewport scroll endlessly on one axis. Init must run
 * first, because until then the cached sizes are zero and dragging does nothing. Drag deltas move
 * the content. Each full cell of movement moves an end child to the other end and shifts the
 * content back one cell, so the same children keep cycling. A mouse release tweens the content
 * back to zero and records the middle child as the centre item. The buttons replay synthetic drags
 * through a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Serialization;
namespace Tool
{
    public class CycleScrollRect : MonoBehaviour, IDragHandler, IDropHandler
    {
        /// <summary>
        /// Raised once each time the built-up drag passes a cell and the children rotate.
        /// </summary>
        [Serializable]
        //拖拽函数定义
        public class CycleScrollRectDragEvent : UnityEvent { }//可以显示在Inspector面板上  
        public bool VerticalMove = true;//是否垂直移动
        public RectTransform curContent;//列表内的内容
        public Button LastBtn;//上一个按钮
        public Button NextBtn;//下一个按钮
        public GameObject CurCenterItem;//当前剧中的
        private GridLayoutGroup grid;//框架
        private float parentSize;//窗口大小
        private float contentSize;//内容大小
        /// <summary>
        /// Drag distance since the last rotation; it is reset to zero after each rotation, so any
        /// overshoot past the cell is dropped.
        /// </summary>
        private float deltaPos;//位置
        private float cellSize;//显示大小
        [FormerlySerializedAs("dragEvent")]
        [SerializeField]
        private CycleScrollRectDragEvent Drag = new CycleScrollRectDragEvent();//拖拽
        public int BtnScrollItemCount = 1;//按钮一次滑动Item的数量
        /// <summary>
        /// True while a button coroutine runs, so OnDrop does not snap the content back partway
        /// through.
        /// </summary>
        bool Scrolling = false;//是否正在滚动
        //初始化
        public void Init()
        {
            if (curContent == null)
            {
                curContent = transform.Find("Viewport/Content").GetComponent<RectTransform>();
            }
            grid = curContent.GetComponent<GridLayoutGroup>();
            //居中对齐时把内容锚定到中间
            if (grid != null && grid.childAlignment == TextAnchor.MiddleCenter)
            {
                // Stretches the content across the width and centres it vertically with a zero
                // offset, which is the rest point OnDrop tweens back to.
                curContent.anchorMin = new Vector2(0, 0.5f);
                curContent.anchorMax = new Vector2(1, 0.5f);
                curContent.pivot = new Vector2(0.5f, 0.5f);
                curContent.anchoredPosition = Vector2.zero;
            }
            //判定是上下移动还是左右移动
            if (VerticalMove)
            {
                // The sizes come from the first Mask and the first GridLayoutGroup found on this
                // object or its children.
                parentSize = GetComponentInChildren<Mask>().rectTransform.rect.height;
                cellSize = GetComponentInChildren<GridLayoutGroup>().cellSize.y;
                contentSize = curContent.rect.height;
            }
            else
            {
                parentSize = GetComponentInChildren<Mask>().rectTransform.rect.width;
                cellSize = GetComponentInChildren<GridLayoutGroup>().cellSize.x;
                contentSize = curContent.rect.width;
            }
            if (LastBtn != null)
            {
                LastBtn.onClick.AddListener(LastPage);
            }
            if (NextBtn != null)
            {
                NextBtn.onClick.AddListener(NextPage);
            }
        }
        void Update()
        {
            // Any left-button release, even one without a drag on this list, snaps the content
            // back and refreshes the centre item.
            if (Input.GetMouseButtonUp(0))
            {
                OnDrop(null);
            }
        }

        public void OnDrag(PointerEventData data)
        {
            //内容超出窗口时才移动
            if (curContent != null && contentSize > parentSize)
            {
                float deltaMove = VerticalMove ? data.delta.y : data.delta.x;
                Vector2 deltaVector = VerticalMove ? new Vector2(0, deltaMove) : new Vector2(deltaMove, 0);
                curContent.anchoredPosition = curContent.anchoredPosition + deltaVector;
                deltaPos += deltaMove;
                // Example: with cellSize 100, drags of -30, -40 and -35 add up to -105, so the
                // children rotate once and the extra 5 is lost.
                if (Mathf.Abs(deltaPos) >= cellSize)
                {
                    Drag.Invoke();
                    CircleItems(deltaPos);
                    deltaPos = 0;
                }
            }
        }

        /// <summary>
        /// The grid places children by sibling order, so moving an end child to the other end moves
        /// every item by one cell. The one-cell position change in the opposite direction cancels
        /// that move and keeps the view still. A negative direction means the content moved down or
        /// left, and the end coming into view is refilled from the other end.
        /// </summary>
        private void CircleItems(float dir)
        {
            //小于0表示从下往上
            if (dir < 0)
            {
                if (VerticalMove)
                {
                    curContent.GetChild(curContent.childCount-1).SetAsFirstSibling();
                    curContent.anchoredPosition = curContent.anchoredPosition + new Vector2(0, (cellSize));
                }
                else
                {
                    curContent.GetChild(0).SetAsLastSibling();
                    curContent.anchoredPosition = curContent.anchoredPosition + new Vector2((cellSize), 0);
                }
            }
            else//从上往下
            {
                if (VerticalMove)
                {
                    curContent.GetChild(0).SetAsLastSibling();
                    curContent.anchoredPosition = curContent.anchoredPosition - new Vector2(0, (cellSize));
                }
                else
                {
                    curContent.GetChild(curContent.childCount-1).SetAsFirstSibling();
                    curContent.anchoredPosition = curContent.anchoredPosition - new Vector2((cellSize), 0);
                }
            }
        }
        /// <summary>
        /// 拖拽结束
        /// </summary>
        /// <param name="data"></param>
        public void OnDrop(PointerEventData data)
        {
            // Skipped while the buttons are scrolling, so the synthetic drags are not undone.
            if (!Scrolling)
            {
                DOTween.To(() => curContent.anchoredPosition, x => curContent.anchoredPosition = x, Vector2.zero, 0.1f);
            }
            // Integer division picks the middle child: 5 children give index 2, and 4 give index
            // 1.
            CurCenterItem = curContent.GetChild((curContent.childCount - 1) / 2).gameObject;
        }
        /// <summary>
        /// Wraps curIndex + Step into 0..circleLength-1, where curIndex is in range. Example: index
        /// 1, step -7, length 5 gives -7 % 5 = -2, then -1, which wraps to 4.
        /// </summary>
        int GetAfterChangeIndex(int curIndex, int Step, int circleLength)
        {
            if (Mathf.Abs(Step) >= circleLength)
            {
                Step = Step % circleLength;
            }
            int temp = curIndex + Step;
            if (temp < 0)
            {
                temp = circleLength + temp;
            }
            else if (temp >= circleLength)
            {
                temp = temp - circleLength;
            }
            return temp;
        }

        /// <summary>
        /// Feeds synthetic deltas through OnDrag, so rotation and the Drag event work as they do
        /// for a real drag. Each step moves cellSize / duration * 0.1. With cellSize 100 and
        /// duration 0.2 that is 50, so one cell takes two steps, with 0.01 s waits between steps.
        /// </summary>
        IEnumerator DeltaMove(int dir, float duration, int times)
        {
            Scrolling = true;
            PointerEventData p = new PointerEventData(null);
            float deltaMove = cellSize / duration * 0.1f * dir;//每次推动量
            for (int i = 0; i < times; i++)
            {
                float deltaMoveAmount = 0;
                while (Mathf.Abs(deltaMoveAmount) < cellSize)//未移动满一个格子时继续
                {
                    deltaMoveAmount += deltaMove;
                    p.delta = VerticalMove ? new Vector2(0, deltaMove) : new Vector2(deltaMove, 0);
                    //分步把格子移动过去
                    OnDrag(p);
                    yield return new WaitForSeconds(0.01f);
                }
                yield return new WaitForSeconds(0.01f);
            }
            Scrolling = false;
        }

        public void LastPage()
        {
            // Scrolls BtnScrollItemCount cells with positive deltas when the content is larger
            // than the viewport. NextPage does the same with negative deltas.
            if ((VerticalMove ? curContent.rect.height : curContent.rect.width) > parentSize)
                StartCoroutine(DeltaMove(1, 0.2f, BtnScrollItemCount));
        }

        public void NextPage()
        {
            if ((VerticalMove ? curContent.rect.height : curContent.rect.width) > parentSize)
                StartCoroutine(DeltaMove(-1, 0.2f, BtnScrollItemCount));
        }
    }

}
