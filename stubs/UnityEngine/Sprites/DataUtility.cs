// Stand-in for Unity's sprite DataUtility (UnityEngine.Sprites): a sprite's UV rectangle in its texture.
namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        public static Vector4 GetOuterUV(Sprite sprite)
        {
            Texture2D t = sprite?.texture;
            if (t is null || t.width == 0 || t.height == 0)
            {
                return new Vector4(0, 0, 1, 1);
            }
            Rect r = sprite.rect;
            return new Vector4(r.xMin / t.width, r.yMin / t.height, r.xMax / t.width, r.yMax / t.height);
        }
    }
}
