// Stand-in for Unity's layout components and Mask (UnityEngine.UI): they keep their settings; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        [field: SerializeField] public TextAnchor childAlignment { get; set; }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        [field: SerializeField] public Vector2 cellSize { get; set; } = new Vector2(100, 100);
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour
    {
        public RectTransform rectTransform => transform as RectTransform;
    }
}
