// Stand-in for Unity's Graphic and MaskableGraphic (UnityEngine.UI): color, material and the mesh of a UI element.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        static Material defaultMaterial;
        [SerializeField] Material m_Material;
        [field: SerializeField] public Color color { get; set; } = Color.white;

        /// The material set on it, else the shared default UI material.
        public Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial ??= new Material(Shader.Find("UI/Default")) { name = "Default UI Material" }; }
            set { m_Material = value; }
        }

        public RectTransform rectTransform => transform as RectTransform;

        /// Unity rebuilds a dirty graphic's mesh before drawing; nothing is drawn here, so it rebuilds at once.
        public virtual void SetAllDirty()
        {
            OnPopulateMesh(new VertexHelper());
        }

        /// One quad over the rect.
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform.rect;
            vh.Clear();
            vh.AddVert(new UIVertex { position = new Vector3(r.xMin, r.yMin), uv0 = new Vector2(0, 0) });
            vh.AddVert(new UIVertex { position = new Vector3(r.xMin, r.yMax), uv0 = new Vector2(0, 1) });
            vh.AddVert(new UIVertex { position = new Vector3(r.xMax, r.yMax), uv0 = new Vector2(1, 1) });
            vh.AddVert(new UIVertex { position = new Vector3(r.xMax, r.yMin), uv0 = new Vector2(1, 0) });
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
