/*
 * Runs a repeating three-choice picture round: the ball shows one target texture, and the player
 * must press the picture button that shows the same texture. Start subscribes ButtonAction to the
 * static ButtonsGUIManager.SceneButton event and runs StartGame, which builds the first round.
 * ButtonAction sends wrong picks to CheckPieces, which opens one more piece per miss, and right
 * picks to OpenAllPieces, which opens the rest and starts StartOver. StartOver plays feedback,
 * closes the pieces, rewinds and replays the model animation and builds the next round.
 * ButtonsGUIManager.canReadTouches is the shared gate that blocks picture presses while a round is
 * being set up or torn down.
 */
using UnityEngine;
using System.Collections;

public class Game1Manager : MonoBehaviour {
	
	/// <summary>
	/// Index 0 plays the opening sound once per scene. Index 1 is reloaded with each feedback or
	/// answer clip, and StartOver uses its Play return value as the wait length.
	/// </summary>
	public soundEffectLoader[] sfl;
	
	public ModelsManager _modelManager;
	public Animation model;
	
	/// <summary>
	/// ball shows the target texture and pic1 to pic3 show the three options; ButtonAction compares
	/// against the GameObject names of the pictures.
	/// </summary>
	public Renderer ball, pic1, pic2, pic3;
	/// <summary>
	/// A piece opens by adding 35 degrees to its z rotation and closes by subtracting 35; piece1
	/// opens on its own at the start of each round.
	/// </summary>
	public GameObject piece1, piece2, piece3, piece4;
	
	/// <summary>
	/// Each flag turns false when its piece opens, so OpenAllPieces and CheckPieces never add a
	/// second 35 degree turn to the same piece in one round.
	/// </summary>
	private bool isPiece2Closed;
	private bool isPiece3Closed;
	private bool isPiece4Closed;
	
	private Texture choise1, choise2, choise3;
	/// <summary>
	/// choise is 1 to 3 and says which option is the target. The three numbers come from the
	/// disjoint ranges 1 to 9, 10 to 18 and 19 to 25, so the options never share a texture.
	/// </summary>
	private int choise1Num, choise2Num, choise3Num, choise;
	/// <summary>
	/// Counts wrong picks in the current round; only the values 1 and 2 open a piece.
	/// </summary>
	private int counter;
	
	/// <summary>
	/// Holds the point where the model animation was stopped, so StartOver can play it backwards
	/// from there.
	/// </summary>
	private float modelAnimationTime;
	
	void Awake ()
	{
		modelAnimationTime = 0.0f;
		model["Take 001"].speed = 5.0f;
		
	}
	
	void Start () 
	{
		// Touches stay off until StartGame has filled in all the textures.
		ButtonsGUIManager.SceneButton += ButtonAction;
		ButtonsGUIManager.canReadTouches = false;
		StartCoroutine("StartGame");
	}
	
	IEnumerator StartGame()
	{
		sfl[0].Play();
		counter = 0;
		isPiece2Closed = true;
		isPiece3Closed = true;
		isPiece4Closed = true;
		
		yield return new WaitForSeconds(3);
		// The time is read before Stop, because Stop rewinds the animation state.
		modelAnimationTime = model["Take 001"].time;
		model.Stop();
		iTween.RotateTo (piece1, new Vector3 (piece1.transform.eulerAngles.x, piece1.transform.eulerAngles.y, piece1.transform.eulerAngles.z + 35), 1);
		
		// Random.Range with ints excludes the upper bound, so this gives 1, 2 or 3.
		choise = Random.Range(1,4);
		choise1Num = Random.Range(1,10); choise2Num = Random.Range(10,19); choise3Num = Random.Range(19,26);
		choise1 = (Texture)Resources.Load("pics/game1/correct/"+ choise1Num.ToString());
		choise2 = (Texture)Resources.Load("pics/game1/correct/"+ choise2Num.ToString());
		choise3 = (Texture)Resources.Load("pics/game1/correct/"+ choise3Num.ToString());
		
		switch (choise)
		{
		case 1: ball.material.mainTexture = choise1; break;
		case 2:	ball.material.mainTexture = choise2; break;
		case 3:	ball.material.mainTexture = choise3; break;
		}
		
		yield return new WaitForSeconds(.3f);
		pic1.material.mainTexture = choise1;
		pic2.material.mainTexture = choise2;
		pic3.material.mainTexture = choise3;
		
		ButtonsGUIManager.canReadTouches = true;
	}
	
	void OpenAllPieces()
	{
		_modelManager.Success();
		// Only pieces that are still closed turn. After one earlier miss piece2 is already open,
		// so only piece3 and piece4 turn here.
		if (isPiece2Closed)
		{
			iTween.RotateTo (piece2, new Vector3 (piece2.transform.eulerAngles.x, piece2.transform.eulerAngles.y, piece2.transform.eulerAngles.z + 35), 1);
			isPiece2Closed = false;
		}
		
		if (isPiece3Closed)
		{
			iTween.RotateTo (piece3, new Vector3 (piece3.transform.eulerAngles.x, piece3.transform.eulerAngles.y, piece3.transform.eulerAngles.z + 35), 1);
			isPiece3Closed = false;
		}
		
		if (isPiece4Closed)
		{
			iTween.RotateTo (piece4, new Vector3 (piece4.transform.eulerAngles.x, piece4.transform.eulerAngles.y, piece4.transform.eulerAngles.z + 35), 1);
			isPiece4Closed = false;
		}
		
		// StartCoroutine runs StartOver up to its first yield at once, so touches are off before
		// another press can be handled.
		StartCoroutine("StartOver");
	}
	
	void ButtonAction(GUIButton btn) 
	{
		string name = btn.gameObject.name;
		
		// Each picture branch also checks canReadTouches. The zepplin branch below does not, so it
		// also works during round setup.
		if (name.CompareTo("pic1") == 0 && ButtonsGUIManager.canReadTouches)
		{
			if (choise == 1) 
				OpenAllPieces();
			else
			{
				counter++;
				// CheckPieces reads the counter that was just incremented, so it must be called
				// after the increment.
				CheckPieces();
				_modelManager.Failure();
			}
			
		}
		else if (name.CompareTo("pic2") == 0 && ButtonsGUIManager.canReadTouches)
		{
			if (choise == 2)
				OpenAllPieces();
			else
			{
				counter++;
				CheckPieces();
				_modelManager.Failure();
			}
			
		}
		else if (name.CompareTo("pic3") == 0 && ButtonsGUIManager.canReadTouches)
		{
			if (choise == 3)
				OpenAllPieces();
			else
			{
				counter++;
				CheckPieces();
				_modelManager.Failure();
			}
			
		}
		
		else if (name.CompareTo("zepplin") == 0)
		{
			StartCoroutine(_modelManager.OnZepplinPress());
		}
	}
	
	void CheckPieces()
	{
		// Picks one of the incorrect clips 1 to 5.
		sfl[1].LoadClip("feedback/incorrect/" + Random.Range(1,6).ToString());
		sfl[1].Play();
		
		// The first miss opens piece2 and the second opens piece3. A third or later miss only
		// plays the sound, and piece4 opens only on a correct pick.
		if (counter == 1 && isPiece2Closed)
		{
			iTween.RotateTo (piece2, new Vector3 (piece2.transform.eulerAngles.x, piece2.transform.eulerAngles.y, piece2.transform.eulerAngles.z + 35), 1);
			isPiece2Closed = false;
		}
		else if (counter == 2 && isPiece3Closed)
		{
			iTween.RotateTo (piece3, new Vector3 (piece3.transform.eulerAngles.x, piece3.transform.eulerAngles.y, piece3.transform.eulerAngles.z + 35), 1);
			isPiece3Closed = false;
		}
		
	}
	
	
	IEnumerator StartOver()
	{
		ButtonsGUIManager.canReadTouches = false;
		
		sfl[1].LoadClip("feedback/correct/" + Random.Range(1,12).ToString());
		// Waits as long as Play reports, then loads the clip named by the target's number. For
		// example, choise 2 with choise2Num 14 loads game1/14.
		yield return new WaitForSeconds(sfl[1].Play());
		
		switch (choise)
		{
		case 1: sfl[1].LoadClip("game1/" + choise1Num); break;
		case 2:	sfl[1].LoadClip("game1/" + choise2Num); break;
		case 3:	sfl[1].LoadClip("game1/" + choise3Num); break;
		}
		
		// One extra second of silence follows the answer clip.
		yield return new WaitForSeconds(sfl[1].Play() + 1);
		
		// Every piece has been opened once this round, so subtracting 35 returns all four to their
		// closed angle.
		iTween.RotateTo (piece1, new Vector3 (piece1.transform.eulerAngles.x, piece1.transform.eulerAngles.y, piece1.transform.eulerAngles.z - 35), 1);
		iTween.RotateTo (piece2, new Vector3 (piece2.transform.eulerAngles.x, piece2.transform.eulerAngles.y, piece2.transform.eulerAngles.z - 35), 1);
		iTween.RotateTo (piece3, new Vector3 (piece3.transform.eulerAngles.x, piece3.transform.eulerAngles.y, piece3.transform.eulerAngles.z - 35), 1);
		iTween.RotateTo (piece4, new Vector3 (piece4.transform.eulerAngles.x, piece4.transform.eulerAngles.y, piece4.transform.eulerAngles.z - 35), 1);
		
		yield return new WaitForSeconds(2);
		
		counter = 0;
		isPiece2Closed = true;
		isPiece3Closed = true;
		isPiece4Closed = true;
		
		// A negative speed starting from the saved time plays the animation backwards for 3
		// seconds. It then runs forward for 3 seconds, and the new stop point is saved for the
		// next round.
		model["Take 001"].speed = -5.0f;
		model["Take 001"].time = modelAnimationTime;
		model.Play();
		yield return new WaitForSeconds(3);
		
		model.Stop();
		model["Take 001"].speed = 5.0f;
		model.Play();
		yield return new WaitForSeconds(3);
		modelAnimationTime = model["Take 001"].time;
		model.Stop();
		iTween.RotateTo (piece1, new Vector3 (piece1.transform.eulerAngles.x, piece1.transform.eulerAngles.y, piece1.transform.eulerAngles.z + 35), 1);
		
		// The rest repeats StartGame's round setup, without the opening sound and its 3 second
		// wait.
		choise = Random.Range(1,4);
		choise1Num = Random.Range(1,10); choise2Num = Random.Range(10,19); choise3Num = Random.Range(19,26);
		choise1 = (Texture)Resources.Load("pics/game1/correct/"+ choise1Num.ToString());
		choise2 = (Texture)Resources.Load("pics/game1/correct/"+ choise2Num.ToString());
		choise3 = (Texture)Resources.Load("pics/game1/correct/"+ choise3Num.ToString());
		
		switch (choise)
		{
		case 1: ball.material.mainTexture = choise1; break;
		case 2:	ball.material.mainTexture = choise2; break;
		case 3:	ball.material.mainTexture = choise3; break;
		}
		
		yield return new WaitForSeconds(.3f);
		pic1.material.mainTexture = choise1;
		pic2.material.mainTexture = choise2;
		pic3.material.mainTexture = choise3;
		
		ButtonsGUIManager.canReadTouches = true;
	}
	
}
