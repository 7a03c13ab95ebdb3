/*
 * Shows load progress as a whole percent on one text label.
 */
using UnityEngine.UI;

namespace Logic
{
    /// <summary>
    /// 加载进度页
    /// </summary>
    public class ProcessLoadingPage : BaseUIForm
    {
        public Text ProcessText;

        public void UpdateProcess(float process)
        {
            // The value is truncated, not rounded: 0.456 becomes 45.6, which is cast to 45 and
            // shown as "45%".
            ProcessText.text = string.Format("{0}%", (int)(process * 100));
        }
    }
}
