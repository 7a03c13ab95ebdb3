/*
 * Shares one StringBuilder across the app so that joins and formats reuse a single buffer. Each
 * Append method clears the buffer first and returns a new string, so results from earlier calls
 * stay valid. The buffer's own contents last only until the next call.
 */
namespace ApplicationManager
{
    using Core;
    using System.Runtime.CompilerServices;
    using System.Text;
    using XLua;

    [Hotfix]
    public class StringBuilderManager : Singleton<StringBuilderManager>
    {
        public StringBuilder stringBuilder = new StringBuilder();

        public StringBuilder GetStringBuilder()
        {
            if (this.stringBuilder != null)
            {
                this.stringBuilder.Clear();
            }
            else
            {
                this.stringBuilder = new StringBuilder();
            }
            return this.stringBuilder;
        }

        /// <summary>
        /// Every piece, including the last, is followed by a line terminator.
        /// </summary>
        public string AppendStringLine(params string[] strings)
        {
            this.GetStringBuilder();
            for (int i = 0; i < strings.Length; i++)
            {
                this.stringBuilder.AppendLine(strings[i]);
            }
            return this.stringBuilder.ToString();
        }

        public string AppendStrings(params string[] strings)
        {
            this.GetStringBuilder();
            for (int i = 0; i < strings.Length; i++)
            {
                this.stringBuilder.Append(strings[i]);
            }
            return this.stringBuilder.ToString();
        }

        public string AppendStringsFormat(string format, params string[] strings)
        {
            this.GetStringBuilder().AppendFormat(format, strings);
            return this.stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the text currently in the buffer and then clears it. It returns null only if
        /// stringBuilder has been set to null.
        /// </summary>
        public string _ToString()
        {
            if (this.stringBuilder != null)
            {
                string str = this.stringBuilder.ToString();
                this.stringBuilder.Clear();
                return str;
            }
            return null;
        }
    }
}
