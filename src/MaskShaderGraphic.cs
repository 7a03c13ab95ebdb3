/*
 * Extends Image so each generated vertex also carries uv1: on each axis it is 0 where uv0 lies on
 * the sprite's lower outer UV edge and 1 anywhere beyond it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Sprites;

public class MaskShaderGraphic:Image{
	Vector4 outerUV;
	protected override void OnPopulateMesh(VertexHelper vh)
	{
		base.OnPopulateMesh(vh);
		outerUV = DataUtility.GetOuterUV(sprite);

		UIVertex vert = new UIVertex();
		for (int i = 0; i < vh.currentVertCount; i++)
		{
			vh.PopulateUIVertex(ref vert, i);
			vert.uv1 = Caluv1(vert.uv0);
			vh.SetUIVertex(vert,i);
		}
	}
	private Vector2 Caluv1(Vector2 uv0)
	{
		uv0.x = uv0.x - outerUV.x  > 0?1:0;
		uv0.y = uv0.y - outerUV.y  > 0?1:0;
		return uv0;
	}
}
