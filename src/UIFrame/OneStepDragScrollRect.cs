using Tool;

namespace UIFrame
{
    /// <summary>
    /// 拖动一次移动一格的滚动列表
    /// </summary>
    public class OneStepDragScrollRect : StepScrollRect
    {
    }
}
