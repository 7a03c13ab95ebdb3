/*
 * Drives a drag-and-drop experiment screen with six balls, six readouts and six result slots.
 * Awake runs Init, which looks up children by path, sizes the six ball colliders and records the
 * start positions of the pulley and marking. It then registers four notification handlers and
 * shows tip 1. OtherCollision posts ChangeBallShow when a ball is dropped on Tensimeter. That
 * shows the ball, tweens the pulley and marking, and then calls ShowResult for the matching
 * readout. A result dropped on its matching slot posts ShowResultImage, which reveals the slot,
 * resets the balls and counts; the sixth count starts the timed ending.
 */
using Core;
using DG.Tweening;
using System.Collections;
using Tool;
using UnityEngine;
using UnityEngine.UI;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class Experimentwork : MonoBehaviour
{
     /// <summary>
     /// These fields are public, but Init overwrites each one by path lookup, so values assigned in
     /// the inspector are replaced at Awake.
     /// </summary>
     public Transform tip1, tip2, tip3, tip4, tip5;
     public Transform Tensimeter, wallPulley, marking, ball1, ball2, ball3, ball4, ball5, ball6, resultShow;
     public Transform res1, res2, res3, res4, res5, res6, resultPanel;
     public Transform resImage1, resImage2, resImage3, resImage4, resImage5, resImage6;
     public BoxCollider2D ballCollision1, ballCollision2, ballCollision3, ballCollision4, ballCollision5, ballCollision6;
     public Transform text;
     /// <summary>
     /// Captured in Init before any tween runs, so ChangeBall can put both objects back after each
     /// reading.
     /// </summary>
     private Vector2 _markingOldPos, _wallPulleyOldPos;
     /// <summary>
     /// Each ShowResultImage call adds one, so a repeated name also counts. The call that brings it
     /// to six starts the closing sequence.
     /// </summary>
     private int ballAllNum;
    private void Awake()
    {
        Init();
    }
    public void Init()
    {
        tip1 = transform.Find("other/tip1");
        tip2 = transform.Find("other/tip2");
        tip3 = transform.Find("other/tip3");
        tip4 = transform.Find("other/tip4");
        tip5 = transform.Find("other/tip5");
        Tensimeter = transform.Find("Tensimeter");
        // Later lookups run on the results of earlier ones (the balls under wallPulley, the
        // readouts under resultShow). A wrong path leaves a null here, and the next Find or
        // GetComponent throws.
        wallPulley = Tensimeter.Find("bg3");
        marking = Tensimeter.Find("bg2");
        ball1 = wallPulley.Find("ball1");
        ball2 = wallPulley.Find("ball2");
        ball3 = wallPulley.Find("ball3");
        ball4 = wallPulley.Find("ball4");
        ball5 = wallPulley.Find("ball5");
        ball6 = wallPulley.Find("ball6");
        resultShow = Tensimeter.Find("ResultShow");
        resImage1 = resultShow.Find("one");
        resImage2 = resultShow.Find("two");
        resImage3 = resultShow.Find("three");
        resImage4 = resultShow.Find("four");
        resImage5 = resultShow.Find("five");
        resImage6 = resultShow.Find("six");

        resultPanel = transform.Find("ResultPanel");
        res1 = resultPanel.Find("one");
        res2 = resultPanel.Find("two");
        res3 = resultPanel.Find("three");
        res4 = resultPanel.Find("four");
        res5 = resultPanel.Find("five");
        res6 = resultPanel.Find("six");
        // Each ball collider gets its own fixed size. OtherCollision on Tensimeter recognises
        // these objects by their names, bal1 to bal6.
        ballCollision1 = transform.Find("Ball/b1/bal1").GetComponent<BoxCollider2D>();
        ballCollision1.size = new Vector2(40f, 73f);
        ballCollision2 = transform.Find("Ball/b2/bal2").GetComponent<BoxCollider2D>();
        ballCollision2.size = new Vector2(40f, 73f);
        ballCollision3 = transform.Find("Ball/b3/bal3").GetComponent<BoxCollider2D>();
        ballCollision3.size = new Vector2(45f, 77f);
        ballCollision4 = transform.Find("Ball/b4/bal4").GetComponent<BoxCollider2D>();
        ballCollision4.size = new Vector2(58f, 91f);
        ballCollision5 = transform.Find("Ball/b5/bal5").GetComponent<BoxCollider2D>();
        ballCollision5.size = new Vector2(63f, 96f);
        ballCollision6 = transform.Find("Ball/b6/bal6").GetComponent<BoxCollider2D>();
        ballCollision6.size = new Vector2(73f, 98f);
        text = transform.Find("Text");
        _markingOldPos = marking.localPosition;
        _wallPulleyOldPos = wallPulley.localPosition;
        // OnDestroy removes each handler using the same method group, so the registrations made
        // here are matched there.
        Singleton<Notification>.getSingleton().AddObserver((int)NotiEvent.ChangeTips, ChangeTips);
        Singleton<Notification>.getSingleton().AddObserver((int)NotiEvent.ChangeBallShow, ChangeBallShow);
        Singleton<Notification>.getSingleton().AddObserver((int)NotiEvent.ShowResultImage, ShowResultImage);
        Singleton<Notification>.getSingleton().AddObserver((int)NotiEvent.ShowResult, ShowResult);
        // Start with only the first tip visible.
        ChangeTips(1);
    }
     public void OnDestroy()
    {
        Singleton<Notification>.getSingleton().RemoveObserver((int)NotiEvent.ChangeTips, ChangeTips);
        Singleton<Notification>.getSingleton().RemoveObserver((int)NotiEvent.ChangeBallShow, ChangeBallShow);
        Singleton<Notification>.getSingleton().RemoveObserver((int)NotiEvent.ShowResultImage, ShowResultImage);
        Singleton<Notification>.getSingleton().RemoveObserver((int)NotiEvent.ShowResult, ShowResult);
    }
    void Update()
    {
        // Pressing A jumps straight to ExperimentComplete, which only logs.
        if (Input.GetKeyDown(KeyCode.A))
        {
            ExperimentComplete();
        }
    }

    #region 试验进程显示
    /// <summary>
    /// 试验进程显示
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    public void ChangeTips(object o)
    {
        // Unboxes the payload, so the notification must carry a boxed int; any other type throws
        // InvalidCastException. Values outside 1 to 5 leave every tip hidden. In the shown code,
        // tip 1 comes from Init, tip 2 from the lali drop, tip 3 from a mismatched result drop,
        // tip 4 after a reading and tip 5 after a result image.
        int type= (int)o;
        tip1.gameObject.SetActive(false);
        tip2.gameObject.SetActive(false);
        tip3.gameObject.SetActive(false);
        tip4.gameObject.SetActive(false);
        tip5.gameObject.SetActive(false);
        switch (type)
        {
            case 1:
                tip1.gameObject.SetActive(true);
                break;
            case 2:
                tip2.gameObject.SetActive(true);
                break;
            case 3:
                tip3.gameObject.SetActive(true);
                break;
            case 4:
                tip4.gameObject.SetActive(true);
                break;
            case 5:
                tip5.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    #endregion

    #region 砝码
    /// <summary>
    /// 砝码显示
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    public void ChangeBallShow(object o)
    {
        // The payload is the dropped ball's name, posted by OtherCollision. An unrecognised name
        // hides all balls and starts no tween.
        string ballName = (string)o;
        ball1.gameObject.SetActive(false);
        ball2.gameObject.SetActive(false);
        ball3.gameObject.SetActive(false);
        ball4.gameObject.SetActive(false);
        ball5.gameObject.SetActive(false);
        ball6.gameObject.SetActive(false);
        switch (ballName)
        {
            case "bal1":
                ball1.gameObject.SetActive(true);
                // The pulley and marking tween together over 2 seconds to per-ball Y targets. Only
                // the marking tween's completion calls ShowResult, which maps bal1 to bal6 onto
                // one to six.
                wallPulley.DOLocalMoveY(-108, 2);
                marking.DOLocalMoveY(-31.55f, 2).OnComplete(()=> { ShowResult("one"); });
                break;
            case "bal2":
                ball2.gameObject.SetActive(true);
                wallPulley.DOLocalMoveY(-120, 2);
                marking.DOLocalMoveY(-44f, 2).OnComplete(() => { ShowResult("two"); });
                break;
            case "bal3":
                ball3.gameObject.SetActive(true);
                wallPulley.DOLocalMoveY(-133, 2);
                marking.DOLocalMoveY(-56.25f, 2).OnComplete(() => { ShowResult("three"); });
                break;
            case "bal4":
                ball4.gameObject.SetActive(true);
                wallPulley.DOLocalMoveY(-144, 2);
                marking.DOLocalMoveY(-67.74f, 2).OnComplete(() => { ShowResult("four"); });
                break;
            case "bal5":
                ball5.gameObject.SetActive(true);
                wallPulley.DOLocalMoveY(-156.7f, 2);
                marking.DOLocalMoveY(-80.15f, 2).OnComplete(() => { ShowResult("five"); });
                break;
            case "bal6":
                ball6.gameObject.SetActive(true);
                wallPulley.DOLocalMoveY(-169.5f, 2);
                marking.DOLocalMoveY(-92.85f, 2).OnComplete(() => { ShowResult("six"); });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 显示结果
    /// </summary>
    public void ShowResult(object o)
    {
        // Reached from the tween callbacks and also as a notification handler. An unknown name
        // hides every readout image but still moves on to tip 4.
        string name = (string)o;
        resImage1.gameObject.SetActive(false);
        resImage2.gameObject.SetActive(false);
        resImage3.gameObject.SetActive(false);
        resImage4.gameObject.SetActive(false);
        resImage5.gameObject.SetActive(false);
        resImage6.gameObject.SetActive(false);
        switch (name)
        {
            case "one":
                resImage1.gameObject.SetActive(true);
                break;
            case "two":
                resImage2.gameObject.SetActive(true);
                break;
            case "three":
                resImage3.gameObject.SetActive(true);
                break;
            case "four":
                resImage4.gameObject.SetActive(true);
                break;
            case "five":
                resImage5.gameObject.SetActive(true);
                break;
            case "six":
                resImage6.gameObject.SetActive(true);
                break;

        }
        ChangeTips(4);
    }
    #endregion

    #region 通过结果加载图片后后将砝码还原
    /// <summary>
    /// 将移动的砝码还原
    /// </summary>
    public void ChangeBall()
    {
        ball1.gameObject.SetActive(false);
        ball2.gameObject.SetActive(false);
        ball3.gameObject.SetActive(false);
        ball4.gameObject.SetActive(false);
        ball5.gameObject.SetActive(false);
        ball6.gameObject.SetActive(false);
        // Direct assignment restores the positions saved in Init, ready for the next ball.
        wallPulley.localPosition = _wallPulleyOldPos;
        marking.localPosition = _markingOldPos;
    }

    /// <summary>
    /// 显示结果图片
    /// </summary>
    public void ShowResultImage(object o)
    {
        // The payload is the result object's name. OtherCollision posts it only when that name
        // equals the slot's own name. The slot's first child is switched on and stays on.
        string name = (string)o;
        LogHelper.Log(name);
        switch (name)
        {
            case "one":
                res1.GetChild(0).gameObject.SetActive(true);
                break;
            case "two":
                res2.GetChild(0).gameObject.SetActive(true);
                break;
            case "three":
                res3.GetChild(0).gameObject.SetActive(true);
                break;
            case "four":
                res4.GetChild(0).gameObject.SetActive(true);
                break;
            case "five":
                res5.GetChild(0).gameObject.SetActive(true);
                break;
            case "six":
                res6.GetChild(0).gameObject.SetActive(true);
                break;
        }
        ChangeBall();
        ChangeTips(5);
        // OtherCollision on Tensimeter destroys itself after accepting a ball, so it is usually
        // missing here. Adding it back lets the next ball drop be detected.
        if (Tensimeter.GetComponent<OtherCollision>() != null)
        {
            Tensimeter.GetComponent<OtherCollision>().enabled = true;
        }
        else
        {
            Tensimeter.gameObject.AddComponent<OtherCollision>();
        }
        // For example, when this reaches 6 the text slides to local X 10 over 1 second, and
        // ExperimentOver then starts.
        ballAllNum += 1;
        if (ballAllNum >= 6)
        {
            // StartCoroutine with a string finds the method by name at runtime, so renaming
            // ExperimentOver breaks this without a compile error.
            text.DOLocalMoveX(10, 1).OnComplete(()=> { StartCoroutine("ExperimentOver"); });
        }
    }
    #endregion

    #region 试验结束
    /// <summary>
    /// Only logs; both the A key and the end of ExperimentOver arrive here.
    /// </summary>
    private void ExperimentComplete()
    {
        Debug.Log("结束");
    }

    IEnumerator ExperimentOver()
    {
        Debug.Log("3s后关闭界面");
        // WaitForSeconds counts scaled time, so a time scale of zero stalls this step.
        yield return new WaitForSeconds(3f);
        ExperimentComplete();
    }
    #endregion
}
