using System.Collections.Generic;
using System.Linq;
using Logic;
using UIFrame;
using UnityEngine;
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
        steps.InputItemData(new List<object> { "a", "b", "c", "d", "e" }, (go, item) => go.name = (string)item, "b");
        Assert.Equal("b", dropped);
        Assert.Equal(new[] { "a", "b", "c", "d", "e" }, Enumerable.Range(0, 5).Select(i => steps.curContent.GetChild(i).name));
        Player.Drag("LauncherPage/dragScroll", 0, 130);
        Assert.Equal("c", dropped);
        Player.RunUntil(() => false, 0.3f);
        Assert.Equal(200, steps.curContent.anchoredPosition.y);
        Player.Drag("LauncherPage/dragScroll", 0, 250);
        Assert.Equal(2, steps.CurIndex);
        Player.Drag("LauncherPage/dragScroll", 0, -90);
        Assert.Equal("b", dropped);
    }
}
