/*
 * Runs a picture-matching round in which three spinning pins and three flip covers frame three
 * picture buttons, and only the slot chosen by whereToPress holds the texture that coverPic3
 * shows. Start sets the covers to 270 degrees, subscribes ButtonAction to
 * ButtonsGUIManager.SceneButton and runs StartGame, which loads five textures for the current
 * level, places them, spins the pins and opens cover1 and cover2. A correct press flips cover3 and
 * starts StartOver, which plays feedback, closes all covers, advances staticsManager.game2Levels
 * and rebuilds the round the same way. The cover hashtable is shared between these methods, so its
 * x value decides whether a RotateAdd opens or closes a cover.
 */
using UnityEngine;
using System.Collections;

public class Game2Manager : MonoBehaviour {
	
	public soundEffectLoader[] sfl;
	
	public ModelsManager _modelManager;
	/// <summary>
	/// The pins only spin. The covers flip 180 degrees on x: cover1 and cover2 during setup, and
	/// cover3 only after a correct press.
	/// </summary>
	public GameObject pin1, pin2, pin3, cover1, cover2, cover3;
	/// <summary>
	/// pic1 to pic3 are the buttons, and ButtonAction matches their GameObject names.
	/// </summary>
	public Renderer pic1, pic2, pic3, coverPic1, coverPic2, coverPic3;
	//other var
	private Texture choise1, choise2, choise3, choise4, choise5;
	/// <summary>
	/// Kept as fields so ButtonAction can reuse cover for cover3; StartGame and StartOver rebuild
	/// both with new values.
	/// </summary>
	private Hashtable pin;
	private Hashtable cover;
	
	/// <summary>
	/// Keeps cover3 from flipping twice in one round; StartOver resets it just before all the
	/// covers close.
	/// </summary>
	private bool isCover3Closed;
	
	/// <summary>
	/// 1 to 3, picking which of textures 1 to 3 is the answer; textures 4 and 5 are always the two
	/// wrong options.
	/// </summary>
	private int whichPicWeTake;
	
	/// <summary>
	/// 1 to 3, picking which picture button holds the answer.
	/// </summary>
	private int whereToPress;
	
	/// <summary>
	/// The level number as text, used as the folder and clip name for the current level.
	/// </summary>
	private string cat;
	
	void Start () 
	{
		// All three covers start at x 270; cover1 and cover2 each get -180 during StartGame.
		cover1.transform.localEulerAngles = new Vector3(270,0,0);
		cover2.transform.localEulerAngles = new Vector3(270,0,0);
		cover3.transform.localEulerAngles = new Vector3(270,0,0);
		
		isCover3Closed = true;
		
		ButtonsGUIManager.SceneButton += ButtonAction;
		ButtonsGUIManager.canReadTouches = false;
		StartCoroutine("StartGame");
	}
	
	IEnumerator StartGame()
	{
		whereToPress = Random.Range(1,4);
		whichPicWeTake = Random.Range(1,4);
		
		// The level comes from shared static state, so the first level depends on whatever
		// staticsManager.game2Levels holds when the scene starts.
		cat = staticsManager.game2Levels.ToString();
		
		sfl[0].LoadClip("game2/instructions/" + cat);
		sfl[0].Play();
		
		choise1 = (Texture)Resources.Load("pics/game2/" + cat + "/" + "1");
		choise2 = (Texture)Resources.Load("pics/game2/" + cat + "/" + "2");
		choise3 = (Texture)Resources.Load("pics/game2/" + cat + "/" + "3");
		choise4 = (Texture)Resources.Load("pics/game2/" + cat + "/" + "4");
		choise5 = (Texture)Resources.Load("pics/game2/" + cat + "/" + "5");
		
		// The answer slot gets the texture chosen by whichPicWeTake, and the other two slots get
		// choise4 then choise5 from left to right. For example, whereToPress 2 and whichPicWeTake
		// 3 give pic1 choise4, pic2 choise3 and pic3 choise5.
		switch (whereToPress)
		{
		case 1:
			switch (whichPicWeTake)
			{
			case 1: pic1.material.mainTexture = choise1; pic2.material.mainTexture = choise4; pic3.material.mainTexture = choise5; break;
			case 2:	pic1.material.mainTexture = choise2; pic2.material.mainTexture = choise4; pic3.material.mainTexture = choise5;break;
			case 3:	pic1.material.mainTexture = choise3; pic2.material.mainTexture = choise4; pic3.material.mainTexture = choise5; break;
			} break;
		case 2:
			switch (whichPicWeTake)
			{
			case 1: pic1.material.mainTexture = choise4; pic2.material.mainTexture = choise1; pic3.material.mainTexture = choise5; break;
			case 2:	pic1.material.mainTexture = choise4; pic2.material.mainTexture = choise2; pic3.material.mainTexture = choise5; break;
			case 3:	pic1.material.mainTexture = choise4; pic2.material.mainTexture = choise3; pic3.material.mainTexture = choise5; break;
			} break;
		case 3:
			switch (whichPicWeTake)
			{
			case 1: pic1.material.mainTexture = choise4; pic2.material.mainTexture = choise5; pic3.material.mainTexture = choise1; break;
			case 2:	pic1.material.mainTexture = choise4; pic2.material.mainTexture = choise5; pic3.material.mainTexture = choise2; break;
			case 3:	pic1.material.mainTexture = choise4; pic2.material.mainTexture = choise5; pic3.material.mainTexture = choise3; break;
			} break;
		}
		
		yield return new WaitForSeconds(1);
		
		// coverPic3 always gets the answer texture; coverPic1 and coverPic2 get the other two of
		// textures 1 to 3.
		switch (whichPicWeTake)
		{
		case 1: coverPic1.material.mainTexture = choise3; coverPic2.material.mainTexture = choise2; coverPic3.material.mainTexture = choise1; break;
		case 2:	coverPic1.material.mainTexture = choise1; coverPic2.material.mainTexture = choise3; coverPic3.material.mainTexture = choise2; break;
		case 3:	coverPic1.material.mainTexture = choise1; coverPic2.material.mainTexture = choise2; coverPic3.material.mainTexture = choise3; break;
		}
		
		// 1080 degrees over 3 seconds is three full turns at 360 degrees per second.
		pin = new Hashtable();
		pin.Add("time", 3.0f);
		pin.Add("z", 1080.0f);
		pin.Add("easetype", iTween.EaseType.linear);
		pin.Add("looptype", iTween.LoopType.none);
		
		// -180 on x opens a cover; StartOver uses +180 to close it.
		cover = new Hashtable();
		cover.Add("time", 1.0f);
		cover.Add("x", -180.0f);
		cover.Add("easetype", iTween.EaseType.linear);
		cover.Add("looptype", iTween.LoopType.none);
		
		iTween.RotateAdd(pin1, pin);
		iTween.RotateAdd(pin2, pin);
		iTween.RotateAdd(pin3, pin);
		
		yield return new WaitForSeconds(1);
		
		// cover1 flips 1 second after the pins start and cover2 1 second later, so touches come on
		// about 2 seconds in while the pins are still turning.
		iTween.RotateAdd(cover1, cover);
		
		yield return new WaitForSeconds(1);
		
		iTween.RotateAdd(cover2, cover);
		
		ButtonsGUIManager.canReadTouches = true;
	}
	
	void ButtonAction(GUIButton btn) 
	{
		string name = btn.gameObject.name;
		
		// Picture presses are ignored while canReadTouches is off. The three branches have the
		// same shape and differ only in which whereToPress value counts as correct.
		if (name.CompareTo("pic1") == 0 && ButtonsGUIManager.canReadTouches)
		{
			if (whereToPress == 1) 
			{
				if (isCover3Closed)
				{
					// cover still holds x -180 from StartGame or StartOver here, so this opens
					// cover3.
					iTween.RotateAdd(cover3, cover);
					isCover3Closed = false;
				}
				
				_modelManager.Success();
				
				// StartOver runs at once up to its first yield and turns touches off, which blocks
				// a second press during the reward sequence.
				StartCoroutine("StartOver");
			}	
			else
			{
				// On a wrong press a random incorrect clip 1 to 5 plays, and the round stays open
				// for another try.
				sfl[1].LoadClip("feedback/incorrect/" + Random.Range(1,6).ToString());
				sfl[1].Play();
				_modelManager.Failure();
			}
			
		}
		else if (name.CompareTo("pic2") == 0 && ButtonsGUIManager.canReadTouches)
		{
			if (whereToPress == 2)
			{
				if (isCover3Closed)
				{
					iTween.RotateAdd(cover3, cover);
					isCover3Closed = false;
				}
				
				_modelManager.Success();
				
				StartCoroutine("StartOver");
			}
			else
			{
				sfl[1].LoadClip("feedback/incorrect/" + Random.Range(1,6).ToString());
				sfl[1].Play();
				_modelManager.Failure();
			}
			
		}
		else if (name.CompareTo("pic3") == 0 && ButtonsGUIManager.canReadTouches)
		{
			if (whereToPress == 3)
			{
				if (isCover3Closed)
				{
					iTween.RotateAdd(cover3, cover);
					isCover3Closed = false;
				}
				
				_modelManager.Success();
				
				StartCoroutine("StartOver");
			}
			else
			{
				sfl[1].LoadClip("feedback/incorrect/" + Random.Range(1,6).ToString());
				sfl[1].Play();
				_modelManager.Failure();
			}
			
		}
		else if (name.CompareTo("zepplin") == 0)
		{
			// Not gated by canReadTouches, so it responds during setup as well.
			StartCoroutine(_modelManager.OnZepplinPress());
		}
	}
	
	IEnumerator StartOver()
	{
		ButtonsGUIManager.canReadTouches = false;
		
		sfl[1].LoadClip("feedback/correct/" + Random.Range(1,12).ToString());
		// Waits as long as Play reports. The next clip names the answer object of this level; for
		// example, level 3 with whichPicWeTake 2 loads game2/objects/3/2.
		yield return new WaitForSeconds(sfl[1].Play());
		
		sfl[1].LoadClip("game2/objects/" + cat + "/" + whichPicWeTake);
		yield return new WaitForSeconds(sfl[1].Play());
		
		//-------------------- kato pyrvo wyrtin pin da kryi i posle cover
		isCover3Closed = true;
		
		// 2160 degrees over 6 seconds keeps the same 360 degrees per second as the first spin, and
		// the pins keep turning through most of the rebuild below.
		pin = new Hashtable();
		pin.Add("time", 6.0f);
		pin.Add("z", 2160.0f);
		pin.Add("easetype", iTween.EaseType.linear);
		pin.Add("looptype", iTween.LoopType.none);
		
		// +180 undoes the -180 opening flip. All three covers are open at this point, so all three
		// close.
		cover = new Hashtable();
		cover.Add("time", 1.0f);
		cover.Add("x", 180.0f);
		cover.Add("easetype", iTween.EaseType.linear);
		cover.Add("looptype", iTween.LoopType.none);

		iTween.RotateAdd(pin1, pin);
		iTween.RotateAdd(pin2, pin);
		iTween.RotateAdd(pin3, pin);
		
		yield return new WaitForSeconds(1);
		
		// The covers start closing 1 second after the pins and finish about when the textures are
		// swapped below.
		iTween.RotateAdd(cover1, cover);
		iTween.RotateAdd(cover2, cover);
		iTween.RotateAdd(cover3, cover);
		
		yield return new WaitForSeconds(1);
		
		//-------------------- novo novo novo
		whereToPress = Random.Range(1,4);
		whichPicWeTake = Random.Range(1,4);
		
		// Each correct round moves to the next level, so the next round loads textures and
		// instructions from the next numbered folder.
		staticsManager.game2Levels++;
		cat = staticsManager.game2Levels.ToString();
		
		sfl[0].LoadClip("game2/instructions/" + cat);
		sfl[0].Play();
		
		choise1 = (Texture)Resources.Load("pics/game2/" + cat + "/" + "1");
		choise2 = (Texture)Resources.Load("pics/game2/" + cat + "/" + "2");
		choise3 = (Texture)Resources.Load("pics/game2/" + cat + "/" + "3");
		choise4 = (Texture)Resources.Load("pics/game2/" + cat + "/" + "4");
		choise5 = (Texture)Resources.Load("pics/game2/" + cat + "/" + "5");
		
		// Uses the same placement rule as StartGame.
		switch (whereToPress)
		{
		case 1:
			switch (whichPicWeTake)
			{
			case 1: pic1.material.mainTexture = choise1; pic2.material.mainTexture = choise4; pic3.material.mainTexture = choise5; break;
			case 2:	pic1.material.mainTexture = choise2; pic2.material.mainTexture = choise4; pic3.material.mainTexture = choise5;break;
			case 3:	pic1.material.mainTexture = choise3; pic2.material.mainTexture = choise4; pic3.material.mainTexture = choise5; break;
			} break;
		case 2:
			switch (whichPicWeTake)
			{
			case 1: pic1.material.mainTexture = choise4; pic2.material.mainTexture = choise1; pic3.material.mainTexture = choise5; break;
			case 2:	pic1.material.mainTexture = choise4; pic2.material.mainTexture = choise2; pic3.material.mainTexture = choise5; break;
			case 3:	pic1.material.mainTexture = choise4; pic2.material.mainTexture = choise3; pic3.material.mainTexture = choise5; break;
			} break;
		case 3:
			switch (whichPicWeTake)
			{
			case 1: pic1.material.mainTexture = choise4; pic2.material.mainTexture = choise5; pic3.material.mainTexture = choise1; break;
			case 2:	pic1.material.mainTexture = choise4; pic2.material.mainTexture = choise5; pic3.material.mainTexture = choise2; break;
			case 3:	pic1.material.mainTexture = choise4; pic2.material.mainTexture = choise5; pic3.material.mainTexture = choise3; break;
			} break;
		}
		
		yield return new WaitForSeconds(1);
		
		switch (whichPicWeTake)
		{
		case 1: coverPic1.material.mainTexture = choise3; coverPic2.material.mainTexture = choise2; coverPic3.material.mainTexture = choise1; break;
		case 2:	coverPic1.material.mainTexture = choise1; coverPic2.material.mainTexture = choise3; coverPic3.material.mainTexture = choise2; break;
		case 3:	coverPic1.material.mainTexture = choise1; coverPic2.material.mainTexture = choise2; coverPic3.material.mainTexture = choise3; break;
		}

		// Reset to -180 so the openings below, and the cover3 flip in ButtonAction, open a cover
		// rather than close it.
		cover = new Hashtable();
		cover.Add("time", 1.0f);
		cover.Add("x", -180.0f);
		cover.Add("easetype", iTween.EaseType.linear);
		cover.Add("looptype", iTween.LoopType.none);
		
		yield return new WaitForSeconds(1);
		
		// Counting from the start of the pin spin, cover1 opens at about 4 seconds and cover2 at
		// about 5, so touches return while the 6 second spin is still finishing.
		iTween.RotateAdd(cover1, cover);
		
		yield return new WaitForSeconds(1);
		
		iTween.RotateAdd(cover2, cover);
		
		ButtonsGUIManager.canReadTouches = true;
	}
}
