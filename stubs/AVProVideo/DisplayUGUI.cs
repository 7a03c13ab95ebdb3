// Stand-in for AVPro Video 1.x's DisplayUGUI (RenderHeads.Media.AVProVideo): the uGUI graphic that shows a MediaPlayer.
using UnityEngine.UI;

namespace RenderHeads.Media.AVProVideo
{
    public class DisplayUGUI : MaskableGraphic
    {
        public MediaPlayer _mediaPlayer;
    }
}
