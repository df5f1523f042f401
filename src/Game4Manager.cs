/*
 * Runs a picture-completion round: three model pieces show a level's large images, the fourth
 * stays blank, and the player presses one of three boxes. StartGame and StartOver load the level's
 * textures and reveal the pieces at 0.2 s steps. They then place the level's c picture at a random
 * slot out of three, with a and b filling the other two. ButtonAction compares the pressed box
 * with that slot and reports Success or Failure to ModelsManager. A correct press locks input and
 * runs StartOver, which plays feedback, advances the shared level counter and builds the next
 * round.
 */
using UnityEngine;
using System.Collections;

public class Game4Manager : MonoBehaviour {
	public soundEffectLoader[] sfl;
	public ModelsManager _modelManager;
	
	//model elements renderers
	public Renderer modelPiece1;
	public Renderer modelPiece2;
	public Renderer modelPiece3;
	public Renderer modelPiece4;
	
	//pictures renderers
	public Renderer pic1;
	public Renderer pic2;
	public Renderer pic3;
	
	//pictures' textures
	Texture choise1, choise2, choise3;
	
	//model textures allert
	Texture big1, big2, big3;
	
	//empty texture
	[HideInInspector]
	public Texture emptyTex;
	
	//store level
	[HideInInspector]
	public int choise;
	
	//store cat
	int cat;
	
	#region Start
	/// <summary>
	/// Touch input stays locked until StartGame has placed the pictures.
	/// </summary>
	void Start () {
		ButtonsGUIManager.SceneButton += ButtonAction;
		ButtonsGUIManager.canReadTouches = false;
		StartCoroutine("StartGame");
	}
	
	IEnumerator StartGame() {
		
		// pic1's starting texture becomes the blank that later clears every piece and picture, so
		// it must be read before pic1 is reassigned below.
		emptyTex = pic1.material.mainTexture;
		
		// Yields 1 to 3, since the upper bound is exclusive; it names the slot that will hold the
		// c picture.
		choise = Random.Range(1,4);
		cat = staticsManager.game4Levels;
		
		sfl[0].LoadClip("game4/instructions");
		sfl[0].Play();
		
		choise1 = (Texture)Resources.Load("pics/game4/"+cat+"/a");
		choise2 = (Texture)Resources.Load("pics/game4/"+cat+"/b");
		choise3 = (Texture)Resources.Load("pics/game4/"+cat+"/c");
		
		big1 = (Texture)Resources.Load("pics/game4/"+cat+"/big/1");
		big2 = (Texture)Resources.Load("pics/game4/"+cat+"/big/2");
		big3 = (Texture)Resources.Load("pics/game4/"+cat+"/big/3");
		
		// Each piece appears 0.2 s after the previous one; piece 4 is cleared to blank as the part
		// to be filled.
		yield return new WaitForSeconds(0.2f);
		modelPiece1.material.mainTexture = big1;
		
		yield return new WaitForSeconds(0.2f);
		modelPiece2.material.mainTexture = big2;
		
		yield return new WaitForSeconds(0.2f);
		modelPiece3.material.mainTexture = big3;
		
		yield return new WaitForSeconds(0.2f);
		modelPiece4.material.mainTexture = emptyTex;
		
		// c goes to the slot numbered by choise, for example choise 2 gives pic1 = a, pic2 = c,
		// pic3 = b.
		switch(choise){
			case 1:
				pic1.material.mainTexture = choise3;
				pic2.material.mainTexture = choise1;
				pic3.material.mainTexture = choise2;
				break;
			case 2:
				pic1.material.mainTexture = choise1;
				pic2.material.mainTexture = choise3;
				pic3.material.mainTexture = choise2;
				break;
			case 3:
				pic1.material.mainTexture = choise1;
				pic2.material.mainTexture = choise2;
				pic3.material.mainTexture = choise3;
				break;
		}
		ButtonsGUIManager.canReadTouches = true;
	}
	#endregion
	
	/// <summary>
	/// ChamferBox001 to 003 match choise 1 to 3 and count only while canReadTouches is true;
	/// zepplin works regardless of it. A wrong box plays one of incorrect clips 1 to 5, reports
	/// Failure and leaves input open. The right box puts c on piece 4, reports Success and closes
	/// input before StartOver, so further presses are ignored until the next round is ready.
	/// </summary>
	void ButtonAction(GUIButton btn){
		string name = btn.gameObject.name;
			if(name.CompareTo("ChamferBox001")==0&&ButtonsGUIManager.canReadTouches){
				if(choise == 1){
					modelPiece4.material.mainTexture = choise3;
					_modelManager.Success();
					ButtonsGUIManager.canReadTouches = false;
					StartCoroutine("StartOver");
				}
				else{
					sfl[1].LoadClip("feedback/incorrect/"+Random.Range(1,6).ToString());
					sfl[1].Play();
					_modelManager.Failure();
				}
			}
			else if(name.CompareTo("ChamferBox002")==0&&ButtonsGUIManager.canReadTouches){
				if(choise == 2){
					modelPiece4.material.mainTexture = choise3;
					_modelManager.Success();
					ButtonsGUIManager.canReadTouches = false;
					StartCoroutine("StartOver");
				}
				else{
					sfl[1].LoadClip("feedback/incorrect/"+Random.Range(1,6).ToString());
					sfl[1].Play();
					_modelManager.Failure();
				}
			}
			else if(name.CompareTo("ChamferBox003")==0&&ButtonsGUIManager.canReadTouches){
				if(choise == 3){
					modelPiece4.material.mainTexture = choise3;
					_modelManager.Success();
					ButtonsGUIManager.canReadTouches = false;
					StartCoroutine("StartOver");
				}
				else{
					sfl[1].LoadClip("feedback/incorrect/"+Random.Range(1,6).ToString());
					sfl[1].Play();
					_modelManager.Failure();
				}
			}
			else if(name.CompareTo("zepplin")==0)
				StartCoroutine(_modelManager.OnZepplinPress());
	}
	
	#region Start Over
	/// <summary>
	/// Clears the pictures, plays a correct clip (1 to 11) and then the clip for the category just
	/// finished, waiting the seconds each Play returns. Only after that does it blank the model and
	/// roll the next round.
	/// </summary>
	IEnumerator StartOver(){
		//turn off the pics
		pic1.material.mainTexture = emptyTex;
		pic2.material.mainTexture = emptyTex;
		pic3.material.mainTexture = emptyTex;
		
		sfl[1].LoadClip("feedback/correct/"+Random.Range(1,12));
		yield return new WaitForSeconds(sfl[1].Play());
		
		sfl[1].LoadClip("game4/"+cat);
		yield return new WaitForSeconds(sfl[1].Play());
		
		//bring back the blank textures
		modelPiece1.material.mainTexture = emptyTex;
		modelPiece2.material.mainTexture = emptyTex;
		modelPiece3.material.mainTexture = emptyTex;
		modelPiece4.material.mainTexture = emptyTex;
		
		//choose a new answer position
		choise = Random.Range(1,4);
		
		//take new pics
		staticsManager.game4Levels ++;
		// The shared counter has just advanced and is reread into cat, so the textures below come
		// from the next level's folder.
		cat = staticsManager.game4Levels;
		
		//new textures
		choise1 = (Texture)Resources.Load("pics/game4/"+cat+"/a");
		choise2 = (Texture)Resources.Load("pics/game4/"+cat+"/b");
		choise3 = (Texture)Resources.Load("pics/game4/"+cat+"/c");
		
		//new big textures
		big1 = (Texture)Resources.Load("pics/game4/"+cat+"/big/1");
		big2 = (Texture)Resources.Load("pics/game4/"+cat+"/big/2");
		big3 = (Texture)Resources.Load("pics/game4/"+cat+"/big/3");		
		
		//animation ready the new model
		yield return new WaitForSeconds(0.2f);
		// Same reveal and slot placement as StartGame; input reopens only at the end.
		modelPiece1.material.mainTexture = big1;
		
		yield return new WaitForSeconds(0.2f);
		modelPiece2.material.mainTexture = big2;
		
		yield return new WaitForSeconds(0.2f);
		modelPiece3.material.mainTexture = big3;
		
		yield return new WaitForSeconds(0.2f);
		modelPiece4.material.mainTexture = emptyTex;
		
		//switch for the new pics after finish
		switch(choise){
			case 1:
				pic1.material.mainTexture = choise3;
				pic2.material.mainTexture = choise1;
				pic3.material.mainTexture = choise2;
				break;
			case 2:
				pic1.material.mainTexture = choise1;
				pic2.material.mainTexture = choise3;
				pic3.material.mainTexture = choise2;
				break;
			case 3:
				pic1.material.mainTexture = choise1;
				pic2.material.mainTexture = choise2;
				pic3.material.mainTexture = choise3;
				break;
		}
		ButtonsGUIManager.canReadTouches = true;
	}
	#endregion
}
