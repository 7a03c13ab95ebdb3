// Stand-in for Unity's Text (UnityEngine.UI): a label.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        [field: SerializeField] public float lineSpacing { get; set; } = 1f;
    }
}
