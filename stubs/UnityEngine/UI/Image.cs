// Stand-in for Unity's Image (UnityEngine.UI): a sprite shown whole or filled.
namespace UnityEngine.UI
{
    /// <summary>
    /// Clamps as Unity does but, unlike Unity, marks nothing for redraw.
    /// </summary>
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled,
        }

        [SerializeField] float m_FillAmount = 1f;

        [field: SerializeField] public Sprite sprite { get; set; }
        [field: SerializeField] public Type type { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }
}
