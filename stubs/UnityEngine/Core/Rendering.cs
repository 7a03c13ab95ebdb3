// Stand-in for Unity's Canvas, CanvasGroup, Camera, TextAnchor and RectTransformUtility (UnityEngine): plain settings; world space is screen pixels.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8,
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class Camera : Behaviour
    {
    }

    /// Screen points and UI world points coincide (a screen-space canvas maps one unit to one pixel).
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => worldPoint;

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }

        /// <summary>
        /// This stub ignores cam and any rotation and always returns true, whereas Unity projects
        /// the point through the camera onto the rect's rotated plane and returns false when it
        /// misses that plane.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 d = (Vector3)screenPoint - rect.position, s = rect.lossyScale;
            localPoint = new Vector2(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y);
            return true;
        }
    }
}
