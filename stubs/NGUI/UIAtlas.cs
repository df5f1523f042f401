// Small replacement for NGUI's UIAtlas, written for this game's callers: the names of the sprites it holds (filled by the scene).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();

	// A new list of the sprite names, in order.
	public List<string> GetListOfSprites()
	{
		return new List<string>(spriteNames);
	}
}
