// Stand-in for Unity's InputField (UnityEngine.UI): text kept within its limit and content type, with change and end-edit events.
using System.Text;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public enum ContentType
        {
            Standard = 0,
            IntegerNumber = 2,
        }

        [SerializeField] string m_Text = "";

        [field: SerializeField] public int characterLimit { get; set; }
        [field: SerializeField] public ContentType contentType { get; set; }
        public UnityEvent<string> onValueChanged { get; set; } = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit { get; set; } = new UnityEvent<string>();

        /// Setting it drops what the content type refuses, cuts it to characterLimit and fires onValueChanged when it changes.
        public string text
        {
            get { return m_Text; }
            set
            {
                var sb = new StringBuilder();
                foreach (char c in value ?? "")
                {
                    if (contentType != ContentType.IntegerNumber || char.IsAsciiDigit(c) || (c == '-' && sb.Length == 0))
                    {
                        sb.Append(c);
                    }
                }
                if (characterLimit > 0 && sb.Length > characterLimit)
                {
                    sb.Length = characterLimit;
                }
                string s = sb.ToString();
                if (s != m_Text)
                {
                    m_Text = s;
                    onValueChanged.Invoke(s);
                }
            }
        }
    }
}
