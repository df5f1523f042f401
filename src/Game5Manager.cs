/*
 * Runs a colour round around a model with petals named p1 to p6 and six buttons named 1 to 6.
 * Start and StartOver pick a folder number and a picture in it, show its blank version on
 * modelPicture and the coloured one on rightPicture, then spin the model a full turn before
 * unlocking input. A button press turns the model so the matching petal reaches the reference
 * spot. CheckColor then compares the button with the folder number: a match cross-fades to the
 * coloured picture and starts the next round, while a miss briefly tints the picture with the
 * button's colour and reports Failure.
 */
using UnityEngine;
using System.Collections;

public class Game5Manager : MonoBehaviour {
	public soundEffectLoader[] sfl;
	public ModelsManager _modelManager;
	
	//empty texture
	Texture emptyTex;
	
	//model holder
	public Transform model;
	
	//renderers
	public Renderer modelPicture;
	
	//renderers
	public Renderer rightPicture;
	
	//textures
	public Texture blankedPic, coloredPic;
	
	//model holders
	Transform upperGameObject;	
	/// <summary>
	/// iTween parameter table, rebuilt before each rotation.
	/// </summary>
	Hashtable rotateModel;
	
	//square colors
	int choise;
	/// <summary>
	/// choise is the folder (1 to 6) and also the correct button number; range is the picture index
	/// inside that folder.
	/// </summary>
	int range;
	
	/// <summary>
	/// modelPicture's colour once the round is ready; buttons and the picture are tweened back to
	/// it as the neutral colour.
	/// </summary>
	Color startColor;
	
	//origin Z
	float zFirst;
	
	//inits
	void Start () {
		emptyTex = modelPicture.material.mainTexture;
		
		choise = Random.Range(1,7);
		// CheckPicsRangeInFolder returns one past the last existing picture, and Random.Range
		// excludes its upper bound. So pictures 1 to 4 give a bound of 5 and a range of 1 to 4.
		range = Random.Range(1,CheckPicsRangeInFolder(choise.ToString()));
		
		// The count's probe leaves coloredPic null, so both textures are loaded here. The blank
		// version uses the same index with a leading 0, so range 3 loads 3 and 03.
		coloredPic = (Texture)Resources.Load("pics/game5/"+choise.ToString()+"/"+range);
		blankedPic = (Texture)Resources.Load("pics/game5/"+choise.ToString()+"/0"+range);
		
		modelPicture.material.mainTexture = blankedPic;
		rightPicture.material.mainTexture = coloredPic;
		
		sfl[0].LoadClip("game5/instructions");
		sfl[0].Play();
		
		ButtonsGUIManager.SceneButton += ButtonAction;
		ButtonsGUIManager.canReadTouches = false;
		
		StartCoroutine("StartGame");
	}
	
	//take care of the pictures under the correct categoriy
	int CheckPicsRangeInFolder (string folderName){
		int i = 1;
		coloredPic = (Texture)Resources.Load("pics/game5/"+choise+"/"+i);
		while(coloredPic != null){
			i++;
			coloredPic = (Texture)Resources.Load("pics/game5/"+choise+"/"+i);
		}
		return i;
	}
	
	//bring the model into the screen
	IEnumerator StartGame () {
		zFirst = model.eulerAngles.z;
		rotateModel = new Hashtable();
		rotateModel.Add("time", 2f);
        rotateModel.Add("z", 360f);
        rotateModel.Add("easetype", iTween.EaseType.linear);
        rotateModel.Add("looptype", iTween.LoopType.none);
		
		yield return new WaitForSeconds(0.3f);
		iTween.RotateAdd(model.gameObject,rotateModel);
		yield return new WaitForSeconds(2f);
		upperGameObject = GameObject.Find("p6").transform;
		startColor = modelPicture.GetComponent<Renderer>().material.color;
		
		ButtonsGUIManager.canReadTouches = true;
	}
	
	/// <summary>
	/// Button n maps to the petal named p plus n. AddRotation closes canReadTouches at once, so one
	/// press is handled at a time.
	/// </summary>
	void ButtonAction(GUIButton btn){
		string name = btn.gameObject.name;
			if(name.CompareTo("1")==0 && ButtonsGUIManager.canReadTouches){
				Transform t = GameObject.Find("p"+name).transform;
				StartCoroutine(AddRotation(t, 1));
			}
			else if(name.CompareTo("2")==0 && ButtonsGUIManager.canReadTouches){
				Transform t = GameObject.Find("p"+name).transform;
				StartCoroutine(AddRotation(t, 2));
			}
			else if(name.CompareTo("3")==0 && ButtonsGUIManager.canReadTouches){
				Transform t = GameObject.Find("p"+name).transform;
				StartCoroutine(AddRotation(t, 3));
			}
			else if(name.CompareTo("4")==0 && ButtonsGUIManager.canReadTouches){
				Transform t = GameObject.Find("p"+name).transform;
				StartCoroutine(AddRotation(t, 4));
			}
			else if(name.CompareTo("5")==0 && ButtonsGUIManager.canReadTouches){
				Transform t = GameObject.Find("p"+name).transform;
				StartCoroutine(AddRotation(t, 5));
			}
			else if(name.CompareTo("6")==0 && ButtonsGUIManager.canReadTouches){
				Transform t = GameObject.Find("p"+name).transform;
				StartCoroutine(AddRotation(t, 6));
			}
			else if(name.CompareTo("zepplin")==0)
				StartCoroutine(_modelManager.OnZepplinPress());
	}

	//rotate to model to align chosen petal with upperGameObject transform
	IEnumerator AddRotation(Transform t, int chosenNum){
		
		ButtonsGUIManager.canReadTouches = false;
		
		// Both petals are taken relative to the model's centre and turned into its local space, so
		// their angles are measured in the model's own x-y plane.
		Vector3 origin = new Vector3(model.position.x, model.position.y, model.position.z);
		Vector3 vec1 = new Vector3(t.position.x, t.position.y, t.position.z);
		Vector3 vec2 = new Vector3(upperGameObject.position.x, upperGameObject.position.y, upperGameObject.position.z);
		
		vec1 -= origin;
		vec2 -= origin;
		
		vec1 = model.InverseTransformDirection(vec1);
		vec2 = model.InverseTransformDirection(vec2);
		
		 // Compute the angle.
         float angle1 = Mathf.Atan2(vec1.y,vec1.x) * Mathf.Rad2Deg;
         float angle2 = Mathf.Atan2(vec2.y,vec2.x) * Mathf.Rad2Deg;
         // The difference is the turn that carries the chosen petal onto the reference direction,
         // with negatives wrapped to 0 to 360. For example, chosen at 150 degrees and reference at
         // 90 gives -60, which becomes 300.
         float z = angle2 - angle1;
		
		 if (z < 0f) {
             z += 360;
         }
		
		rotateModel = new Hashtable();
		rotateModel.Add("time", 1f);
        rotateModel.Add("z", z);
        rotateModel.Add("easetype", iTween.EaseType.linear);
        rotateModel.Add("looptype", iTween.LoopType.none);
		
		// Turns the model by z over 1 s. The wait below matches that turn and is skipped when the
		// chosen petal is already the reference.
		iTween.RotateAdd(model.gameObject, rotateModel);
		
		if(upperGameObject!=t)
			yield return new WaitForSeconds(1);
		else
			yield return new WaitForSeconds(0);

		// The chosen petal becomes the reference for the next press.
		upperGameObject = t;
		
		StartCoroutine(CheckColor(chosenNum));
	}
	
	/// <summary>
	/// A button equal to choise reports Success after 2 s and starts StartOver, which reopens input
	/// at its end. Any other button reports Failure, plays one of incorrect clips 1 to 5 and
	/// reopens input straight away.
	/// </summary>
	IEnumerator CheckColor (int chosenNum){
		if(chosenNum == this.choise){
			StartCoroutine(ChangeThePic(chosenNum));
			yield return new WaitForSeconds(2);
			_modelManager.Success();
			StartCoroutine(StartOver(chosenNum));
		}
		else{
			StartCoroutine(ColorThePic(chosenNum));
			yield return new WaitForSeconds(2);
			_modelManager.Failure();
			sfl[1].LoadClip("feedback/incorrect/"+Random.Range(1,6).ToString());
			sfl[1].Play();
			ButtonsGUIManager.canReadTouches = true;
		}
	}
	
	//change only the original picture color
	IEnumerator ColorThePic (int numOfColor){
		// The button object is named by the pressed digit. The picture takes the button's colour
		// while the button goes neutral. After 2 s both 1 s tweens are done, so the picture's
		// current colour is the button's old one; it is handed back to the button before the
		// picture returns to neutral.
		Renderer renderer = GameObject.Find(numOfColor.ToString()).GetComponent<Renderer>();
		
		iTween.ColorTo(modelPicture.gameObject, renderer.material.color, 1);
		iTween.ColorTo(renderer.gameObject, startColor, 1);
		
		yield return new WaitForSeconds(2);
		iTween.ColorTo(renderer.gameObject, modelPicture.material.color, 1);
		iTween.ColorTo(modelPicture.gameObject, startColor, 1);
	}
	
	//change both pics to colored
	IEnumerator ChangeThePic (int numOfColor){
		// The button colour is saved so it can be restored after 6 s. Meanwhile the blank picture
		// fades out and the coloured one fades in over 1 s.
		Renderer renderer = GameObject.Find(numOfColor.ToString()).GetComponent<Renderer>();
		Color tempColor = renderer.material.color;
		
		iTween.ColorTo(renderer.gameObject, startColor, 1);
		iTween.FadeTo(modelPicture.gameObject, 0, 1);
		iTween.FadeTo(rightPicture.gameObject, 1, 1);
		
		yield return new WaitForSeconds(6);
		iTween.ColorTo(renderer.gameObject, tempColor, 1);
	}
	
	//start over the model
	IEnumerator StartOver (int numOfColor){
		// Plays a correct clip, the folder's clip and the picture's own clip back to back, each
		// waited for by the seconds Play returns, then pauses 4 s more.
		sfl[1].LoadClip("feedback/correct/"+Random.Range(1,12));
		yield return new WaitForSeconds(sfl[1].Play());
		
		sfl[1].LoadClip("game5/"+this.choise);
		yield return new WaitForSeconds(sfl[1].Play());
		
		sfl[1].LoadClip("game5/"+this.choise+"/"+this.range);
		yield return new WaitForSeconds(sfl[1].Play());
		yield return new WaitForSeconds(4);
		
		//clean up
		modelPicture.material.SetColor("_Color",new Color(1,1,1,1));
		rightPicture.material.SetColor("_Color",new Color(1,1,1,0));
		
		choise = Random.Range(1,7);
		range = Random.Range(1,CheckPicsRangeInFolder(choise.ToString()));
		
		coloredPic = (Texture)Resources.Load("pics/game5/"+choise.ToString()+"/"+range);
		blankedPic = (Texture)Resources.Load("pics/game5/"+choise.ToString()+"/0"+range);
		
		modelPicture.material.mainTexture = blankedPic;
		rightPicture.material.mainTexture = coloredPic;
		
		// Re-read after that reset, so the neutral colour is opaque white rather than the faded
		// state.
		startColor = modelPicture.GetComponent<Renderer>().material.color;
		
		rotateModel = new Hashtable();
		rotateModel.Add("time", 2f);
        rotateModel.Add("z", 360f);
        rotateModel.Add("easetype", iTween.EaseType.linear);
        rotateModel.Add("looptype", iTween.LoopType.none);
		
		yield return new WaitForSeconds(0.3f);
		// Same full-turn spin as StartGame; upperGameObject is kept, and input reopens after the 2
		// s wait.
		iTween.RotateAdd(model.gameObject,rotateModel);
		yield return new WaitForSeconds(2f);

		ButtonsGUIManager.canReadTouches = true;
	}
}
