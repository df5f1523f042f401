// Small replacement for NGUI's UISprite, written for this game's callers: a plain holder of the sprite's name, atlas, depth and color.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public UIAtlas atlas;
	public string spriteName;
	public int depth;
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// Nothing is drawn here, so the sprite keeps the size (scale) the scene gave it.
	public void MakePixelPerfect()
	{
	}
}
