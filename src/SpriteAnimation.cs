/*
 * Steps the UISprite on the same object through the atlas sprites whose names begin with Prefix,
 * in ordinal order. Play sets the direction and looping and shows that direction's first frame at
 * once; it leaves isPlaying false when nothing matches. Update then spends elapsed time in whole
 * 1/FPS steps. At either end, NextFrame turns back once for PlayAndThenReverse, wraps when
 * looping, or otherwise stops.
 */
using System.Collections.Generic;
using UnityEngine;

// Steps the UISprite on its object through the atlas sprites whose names start with Prefix.
public class SpriteAnimation : MonoBehaviour {

	public string Prefix = "";
	public int FPS = 30;

	public bool isPlaying { get; private set; }

	private List<string> _spriteNames;
	private int _frame;
	private int _step = 1;
	private bool _loop;
	private bool _thenReverse;
	private float _timer;

	public void RebuildSpriteList()
	{
		_spriteNames = new List<string>();
		UIAtlas atlas = GetComponent<UISprite>().atlas;
		if(atlas == null)
			return;
		foreach(string spriteName in atlas.GetListOfSprites())
		{
			if(spriteName.StartsWith(Prefix))
				_spriteNames.Add(spriteName);
		}
		// Ordinal order plays numbered frames in sequence only when the numbers share a width: "x
		// 10" sorts before "x 2".
		_spriteNames.Sort(string.CompareOrdinal);
	}

	public void Play(bool reverse, bool loop)
	{
		// The list is cached after the first Play, so call RebuildSpriteList after changing Prefix
		// or the atlas.
		if(_spriteNames == null)
			RebuildSpriteList();
		_loop = loop;
		_thenReverse = false;
		_step = reverse ? -1 : 1;
		_timer = 0;
		isPlaying = _spriteNames.Count > 0;
		if(isPlaying)
			ShowFrame(reverse ? _spriteNames.Count - 1 : 0);
	}

	// Forward to the last frame, back to the first, then stops.
	public void PlayAndThenReverse()
	{
		Play(false, false);
		_thenReverse = true;
	}

	public void Stop()
	{
		isPlaying = false;
	}

	void Update()
	{
		if(!isPlaying || FPS <= 0)
			return;
		_timer += Time.deltaTime;
		float frameTime = 1f / FPS;
		while(isPlaying && _timer >= frameTime)
		{
			_timer -= frameTime;
			NextFrame();
		}
	}

	void NextFrame()
	{
		int next = _frame + _step;
		if(next < 0 || next >= _spriteNames.Count)
		{
			if(_thenReverse)
			{
				_thenReverse = false;
				_step = -_step;
				next = _frame + _step;
			}
			else if(_loop)
			{
				next = _step > 0 ? 0 : _spriteNames.Count - 1;
			}
			if(next < 0 || next >= _spriteNames.Count)
			{
				isPlaying = false;
				return;
			}
		}
		ShowFrame(next);
	}

	void ShowFrame(int frame)
	{
		_frame = frame;
		GetComponent<UISprite>().spriteName = _spriteNames[frame];
	}
}
