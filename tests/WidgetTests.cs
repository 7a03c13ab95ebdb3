/*
 * Checks the UI widgets by building them on forms or on bare game objects, then moving them with
 * drags, clicks or direct calls and asserting positions, child order and callbacks. Some widgets
 * come from a module bundle loaded through the hot-fix helper, which has to finish loading before
 * its form is shown.
 */
using System.Collections.Generic;
using System.Linq;
using ApplicationManager;
using Logic;
using Tool;
using UIFrame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The widgets, on the forms and module bundles that carry them, under drag and click.
/// </summary>
public class WidgetTests : ScriptTest
{
    [Fact]
    public void StepScrollSnapsToTheItemItIsDraggedTo()
    {
        Start();
        Await(" LoginPage");
        OneStepDragScrollRect steps = ((LauncherPage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.LauncherPage)).dragScroll;
        object dropped = null;
        steps.OnDropAction = (item) => dropped = item;
        // Passing "b" as the start item fires the drop action straight away, before any drag.
        steps.InputItemData(new List<object> { "a", "b", "c", "d", "e" }, (go, item) => go.name = (string)item, "b");
        Assert.Equal("b", dropped);
        Assert.Equal(new[] { "a", "b", "c", "d", "e" }, Enumerable.Range(0, 5).Select(i => steps.curContent.GetChild(i).name));
        Player.Drag("LauncherPage/dragScroll", 0, 130);
        Assert.Equal("c", dropped);
        Player.RunUntil(() => false, 0.3f);
        // After the snap animation ends, the content rests at y 200 for item "c".
        Assert.Equal(200, steps.curContent.anchoredPosition.y);
        Player.Drag("LauncherPage/dragScroll", 0, 250);
        // A longer drag of 250 still leaves the index at 2.
        Assert.Equal(2, steps.CurIndex);
        Player.Drag("LauncherPage/dragScroll", 0, -90);
        Assert.Equal("b", dropped);
    }

    [Fact]
    public void ListItemClearsItsLightTitleAndAResetProgressBarFollowsSmallerValues()
    {
        BaseUIItem item = new GameObject("Item").AddComponent<BaseUIItem>();
        foreach (string name in new[] { "Title", "Light" })
        {
            new GameObject(name, typeof(Text)).transform.SetParent(item.transform);
        }
        item.transform.Find("Light").GetComponent<Text>().text = "旧";
        // A null title returns false and empties the old Light text.
        Assert.False(item.SetTitle_Light(null));
        Assert.Equal(string.Empty, item.transform.Find("Light").GetComponent<Text>().text);

        GameObject track = new GameObject("Track", typeof(RectTransform));
        BaseUIProcessBar bar = new GameObject("Bar").AddComponent<BaseUIProcessBar>();
        bar.ProcessImg = new GameObject("Fill", typeof(Image)).GetComponent<Image>();
        bar.ProcessImg.transform.SetParent(track.transform);
        Player.Frame();
        bar.SetProcessValue(0.75f);
        // A new RectTransform defaults to 100×100, so the values 0.75 and 0.25 give x positions of
        // 75 and 25 on the track.
        Assert.True(Player.RunUntil(() => bar.ProcessImg.rectTransform.anchoredPosition.x == 75, 1));
        // Calling reset first lets the smaller value move the bar back.
        bar.ResetProcess();
        bar.SetProcessValue(0.25f);
        Assert.True(Player.RunUntil(() => bar.ProcessImg.rectTransform.anchoredPosition.x == 25, 1));
    }

    private static string Order(Transform content)
    {
        // Joins the child names in order, so children A, B and C in that order give "ABC".
        return string.Concat(Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).name));
    }

    [Fact]
    public void ModuleWidgetsCycleScrollAndMask()
    {
        StartAtHome();
        bool loaded = false;
        // The quiz form lives in this module bundle, so the form is shown only after the load
        // callback has run.
        HotFixHelper.RequireHotFix("Course_101_3", () => loaded = true, null);
        Assert.True(Player.RunUntil(() => loaded, 10));
        GameObject quiz = UIManager.GetInstance().ShowAndGetUIForm("StarQuiz").gameObject;

        CycleScrollRect choices = quiz.GetComponentInChildren<CycleScrollRect>();
        choices.curContent.sizeDelta = new Vector2(100, 300);
        // `Init` is called again after each size change so that the layout is rebuilt for that
        // size.
        choices.Init();
        Player.Drag("StarQuiz/Choices", 0, -120);
        Assert.Equal("CAB", Order(choices.curContent));
        Assert.Equal("A", choices.CurCenterItem.name);
        Player.Click("Choices/NextBtn");
        Assert.True(Player.RunUntil(() => Order(choices.curContent) == "BCA", 2));
        Player.Click("Choices/LastBtn");
        Assert.True(Player.RunUntil(() => Order(choices.curContent) == "CAB", 2));
        choices.VerticalMove = false;
        choices.curContent.sizeDelta = new Vector2(300, 300);
        choices.Init();
        choices.NextPage();
        // Switched to horizontal with a 300-wide content, one page forward gives the order "ABC".
        Assert.True(Player.RunUntil(() => Order(choices.curContent) == "ABC", 2));

        ParentScrollRect stars = quiz.GetComponentInChildren<ParentScrollRect>();
        stars.content = (RectTransform)stars.transform.Find("Content");
        int moved = 0;
        LuaManager.AddActionToScrollRect(stars, () => moved++);
        Player.Drag("StarQuiz/Stars", 0, 50);
        // The added action runs once for the single drag, which moves the content by 50.
        Assert.Equal(1, moved);
        Assert.Equal(50, stars.content.anchoredPosition.y);

        MaskShaderImage badge = quiz.GetComponentInChildren<MaskShaderImage>();
        badge.image.sprite = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 32, 16), new Vector2(0, 0));
        badge.SetRate();
        // A point 10 right and 20 above the stars' position becomes the badge's anchored position
        // (10, 20).
        Assert.True(LuaManager.ToUIPointFromScreenPoints(badge.transform, stars.transform.position + new Vector3(10, 20)));
        Assert.Equal(new Vector2(10, 20), ((RectTransform)badge.transform).anchoredPosition);
        quiz.GetComponentInChildren<MaskShaderGraphic>().SetAllDirty();
    }
}
