// Stand-in for Unity's RawImage (UnityEngine.UI): a texture shown as it is.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        [field: SerializeField] public Texture texture { get; set; }
    }
}
