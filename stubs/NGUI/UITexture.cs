// Small replacement for NGUI's UITexture, written for this game's callers: the material that shows the texture.
using UnityEngine;

public class UITexture : MonoBehaviour
{
	public Material material;

	// Nothing is drawn here, so there is nothing to rebuild.
	public void MarkAsChanged()
	{
	}
}
