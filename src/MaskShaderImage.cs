/*
 * Computes the sprite's rectangle as fractions of its texture's size and writes them to four float
 * properties of the image's material; if there is no sprite, nothing is written.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaskShaderImage : MonoBehaviour
{
	public Image image;

	private float widthRate;
	private float heightRate;
	private float xOffsetRate;
	private float yOffsetRate;
	private Sprite sprite;

	void Start ()
	{
		SetRate ();
		
	}

	public void SetRate()
	{
		if(image == null)
		{
			image = GetComponent<Image>();
		}
		if(image.sprite == null)
		{
			return;
		}

		sprite = image.sprite;

		widthRate = sprite.rect.width * 1.0f/ sprite.texture.width;
		heightRate = sprite.rect.height * 1.0f / sprite.texture.height;

		xOffsetRate = sprite.rect.x * 1.0f / sprite.texture.width;

		// The y offset is measured from the texture's top edge: texture height 1024, rect y 100
		// and height 200 give (1024-300)/1024 ≈ 0.707.
		yOffsetRate = (sprite.texture.height - (sprite.rect.y + sprite.rect.height)) * 1.0f/sprite.texture.height;

		image.material.SetFloat ("_WidthRate", widthRate);
		image.material.SetFloat ("_HeightRate", heightRate);
		image.material.SetFloat ("_XOffset", xOffsetRate);
		image.material.SetFloat ("_YOffset", yOffsetRate);
	}
}
