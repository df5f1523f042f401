/*
 * Runs a matching round on three wheels: wheel 2 shows the current level's second image, and
 * wheels 1 and 3 each carry that level's image on one face and other levels' images on the rest.
 * Start, and later StartOver, picks the level and distinct wrong images, textures the faces, locks
 * input and runs StartGame. StartGame spins the outer wheels for a second, leaves them at a random
 * angle outside the accepted window, then unlocks touches. RotateAround reports each stopped wheel
 * to CheckCombo, which judges its angle. Once both outer wheels pass, StartOver plays the level
 * clip, advances the shared level counter and rebuilds the round.
 */
using UnityEngine;
using System.Collections;

public class Game3Manager : MonoBehaviour {
	public soundEffectLoader[] sfl;
	public ModelsManager _modelManager;
	
	/// <summary>
	/// Read only by MakeSnap, which picks the wheel child whose position is closest to this one.
	/// </summary>
	public Transform cam;
	
	//wheels Tranforms
	public Transform wheel1Transform;
	public Transform wheel2Transform;
	public Transform wheel3Transform;
	
	//wheels childs Transforms
	public Transform[] wheel1Childs;
	public Transform wheel2Child;
	/// <summary>
	/// Laid out opposite to wheel 1: face 3 gets the level's image and faces 0 to 2 get wrong ones.
	/// </summary>
	public Transform[] wheel3Childs;
	
	//success bool checkers
	private bool success1;
	/// <summary>
	/// success2 mirrors success1 for wheel 3. CheckCombo sets each one when its wheel stops in the
	/// accepted window, and Update then holds that wheel at 90 degrees.
	/// </summary>
	private bool success2;
	
	//spin wheels bool triggers
	private bool spinWheel2;
	private bool spinWheels1n3;
	
	//random number of order
	public int ran1;
	/// <summary>
	/// Together with ran1, sets the start angle of wheels 1 and 3 to 90 times a value from 2 to 4.
	/// The int Random.Range excludes its upper bound, so the angle is 180, 270 or 360 degrees and
	/// never the 90 that CheckCombo looks for.
	/// </summary>
	public int ran2;
	
	//textures
	private Texture wheel1RightTex;
	private Texture wheel2RightTex;
	private Texture wheel3RightTex;
	
	//wrong textures
	private Texture[] wheel1WrongTex;
	private Texture[] wheel3WrongTex;
	
	//level
	private int choise;
	
	//temp random holder
	private int[] wrongRandom;
	
	//inits
	void Awake(){
		choise = 0;
		// Allocated before Start because MakeRandomsNotEqual fills it in place; six slots give
		// three wrong images per outer wheel.
		wrongRandom = new int[6];
		ran1 = ran2 = 0;
	}
	
	/// <summary>
	/// MakeRandomsNotEqual must run first, because it sets choise and wrongRandom, which the
	/// texture paths below read.
	/// </summary>
	void Start(){
		//make the wrong answers
		MakeRandomsNotEqual();
		
		//load the textures
		wheel1RightTex = (Texture)Resources.Load("pics/game3/"+choise+"/1");
		wheel2RightTex = (Texture)Resources.Load("pics/game3/"+choise+"/2");
		wheel3RightTex = (Texture)Resources.Load("pics/game3/"+choise+"/3");
		
		//assigns textures to wheels children
		wheel1Childs[0].GetComponent<Renderer>().material.mainTexture = wheel1RightTex;
		wheel2Child.GetComponent<Renderer>().material.mainTexture = wheel2RightTex;
		wheel3Childs[3].GetComponent<Renderer>().material.mainTexture = wheel3RightTex;
		
		//assigns the wrong textures
		wheel1WrongTex = new Texture[3];
		wheel3WrongTex = new Texture[3];
		
		for(int i = 0; i < wheel1WrongTex.Length; i++){
			// Slots 0 to 2 of wrongRandom feed wheel 1 and slots 3 to 5 feed wheel 3, so all six
			// wrong images across both wheels differ.
			wheel1WrongTex[i] = (Texture)Resources.Load("pics/game3/"+wrongRandom[i]+"/1");
			wheel3WrongTex[i] = (Texture)Resources.Load("pics/game3/"+wrongRandom[i+3]+"/3");
		}
		
		for(int i = 1; i < 4; i++){
			// i runs from 1 to 3 so wheel 1's face 0 keeps the correct texture; wrong texture i-1
			// lands on face i.
			wheel1Childs[i].GetComponent<Renderer>().material.mainTexture = wheel1WrongTex[i-1];
		}
		
		for(int i = 0; i < 3; i++){
			wheel3Childs[i].GetComponent<Renderer>().material.mainTexture = wheel3WrongTex[i];
		}
		
		//start the user trial
		success1 = false;
		success2 = false;
		spinWheel2 = false;
		spinWheels1n3 = false;
		// Both wheels report through the same handler, which tells them apart by the name passed
		// in.
		wheel1Transform.GetComponent<RotateAround>().OnRotationStops +=CheckCombo;
		wheel3Transform.GetComponent<RotateAround>().OnRotationStops +=CheckCombo;
		
		ButtonsGUIManager.SceneButton += ButtonAction;
		// Both touch gates stay closed until StartGame finishes the opening spin.
		ButtonsGUIManager.canReadTouches = false;
		RotateAround.canReadTouch = false;
		
		StartCoroutine("StartGame");
		
		sfl[0].LoadClip("game3/instructions");
		sfl[0].Play();
	}
	
	/// <summary>
	/// Copies the current level into choise and rolls the two start multipliers. It then fills
	/// wrongRandom with six distinct level numbers from 1 to 20, none equal to choise, by
	/// re-rolling each slot until it clashes with neither choise nor an earlier slot.
	/// </summary>
	void MakeRandomsNotEqual () {
		choise = staticsManager.game3Levels;
		ran1 = Random.Range(2,5);
		ran2 = Random.Range(2,5);
		
		//make the wrong random
		for(int i = 0; i < wrongRandom.Length; i++){
			bool taken;
			do{
				// Example: choise 5 with earlier slots 3 and 9. A roll of 5 or 9 sets taken and
				// loops again, while a roll of 12 is kept.
				wrongRandom[i] = Random.Range(1,21);
				taken = wrongRandom[i] == choise;
				for(int j = 0; j < i; j++){
					if(wrongRandom[i] == wrongRandom[j])
						taken = true;
				}
			} while(taken);
		}
	}

	// Update is called once per frame
	void Update () {
		// Wheels turn at 1000 degrees per second, scaled by frame time. The success branches below
		// re-apply 90 degrees every frame while their flag is set.
		if(spinWheel2){
			wheel2Transform.Rotate(Vector3.right * Time.deltaTime * 1000);
		}
		if(spinWheels1n3){
			wheel1Transform.Rotate(Vector3.right * Time.deltaTime * 1000);
			wheel3Transform.Rotate(Vector3.right * Time.deltaTime * 1000);
		}
		if(success1){
			wheel1Transform.localEulerAngles = new Vector3(90, 0, 0);
		}
		if(success2){
			wheel3Transform.localEulerAngles = new Vector3(90, 0, 0);
		}
	}
	
	/// <summary>
	/// Spins wheels 1 and 3 through Update for one second, then stops them at 90 times ran1 and 90
	/// times ran2. It sets wheel 2 to 185 degrees and only then opens both touch gates.
	/// </summary>
	IEnumerator StartGame(){
		spinWheels1n3 = true;
		yield return new WaitForSeconds(1);
		spinWheel2 = false;
		wheel2Transform.localEulerAngles = new Vector3(185, 0, 0);
		spinWheels1n3 = false;
		wheel1Transform.localEulerAngles = new Vector3(90 * ran1, 0, 0);
		wheel3Transform.localEulerAngles = new Vector3(90 * ran2, 0, 0);
		RotateAround.canReadTouch = true;
		ButtonsGUIManager.canReadTouches = true;
	}
	
	/// <summary>
	/// Only the button named zepplin is handled here; the coroutine it starts comes from
	/// ModelsManager.
	/// </summary>
	void ButtonAction(GUIButton btn){
		string name = btn.gameObject.name;
		if(name.CompareTo("zepplin")==0)
			StartCoroutine(_modelManager.OnZepplinPress());
	}
	
	/// <summary>
	/// A wheel passes when its local x angle is between 70 and 110 inclusive. For example, 95
	/// passes, while 120 plays one of incorrect clips 1 to 5 and calls Failure. A pass disables
	/// that wheel's RotateAround so it cannot be turned again, and reopens RotateAround touches so
	/// the other wheel can still be turned.
	/// </summary>
	void CheckCombo (string name){
		print("combo checked by " + name);
		if(name==wheel1Transform.name){
			if(wheel1Transform.localEulerAngles.x <=110 && wheel1Transform.localEulerAngles.x >= 70){
				// The upper bound is exclusive, so correct clips run 1 to 11.
				sfl[1].LoadClip("feedback/correct/"+Random.Range(1,12).ToString());
				sfl[1].Play();
				success1 = true;
				wheel1Transform.GetComponent<RotateAround>().enabled = false;
				RotateAround.canReadTouch = true;
			}
			else{
				sfl[1].LoadClip("feedback/incorrect/"+Random.Range(1,6).ToString());
				sfl[1].Play();
				_modelManager.Failure();
			}
		}
		if(name==wheel3Transform.name){
			if(wheel3Transform.localEulerAngles.x <=110 && wheel3Transform.localEulerAngles.x >= 70){
				sfl[1].LoadClip("feedback/correct/"+Random.Range(1,12).ToString());
				sfl[1].Play();
				success2 = true;
				wheel3Transform.GetComponent<RotateAround>().enabled = false;
				RotateAround.canReadTouch = true;
			}
			else{
				sfl[1].LoadClip("feedback/incorrect/"+Random.Range(1,6).ToString());
				sfl[1].Play();
				_modelManager.Failure();
			}
		}
		// Checked after either wheel's result, so the round ends on whichever wheel passes second.
		if(success1 && success2){
			_modelManager.Success();
			StartCoroutine("StartOver");
		}
	}
	
	/// <summary>
	/// Waits 1.8 s and plays the clip for the level just finished, since choise still holds it. It
	/// then waits the seconds Play returns, plus one more.
	/// </summary>
	IEnumerator StartOver(){
		yield return new WaitForSeconds(1.8f);
		sfl[1].LoadClip("game3/"+choise);
		yield return new WaitForSeconds(sfl[1].Play());
		yield return new WaitForSeconds(1);
		// The counter must advance before MakeRandomsNotEqual, which copies it into choise for the
		// new textures.
		staticsManager.game3Levels++;
		MakeRandomsNotEqual();
		
		// Resets each wheel's RotateAround before the component is re-enabled further down.
		wheel1Transform.GetComponent<RotateAround>().StartOver();
		wheel3Transform.GetComponent<RotateAround>().StartOver();
		
		//load the textures
		wheel1RightTex = (Texture)Resources.Load("pics/game3/"+choise+"/1");
		wheel2RightTex = (Texture)Resources.Load("pics/game3/"+choise+"/2");
		wheel3RightTex = (Texture)Resources.Load("pics/game3/"+choise+"/3");
		
		//assigns textures to wheels children
		wheel1Childs[0].GetComponent<Renderer>().material.mainTexture = wheel1RightTex;
		wheel2Child.GetComponent<Renderer>().material.mainTexture = wheel2RightTex;
		wheel3Childs[3].GetComponent<Renderer>().material.mainTexture = wheel3RightTex;
		
		//assigns the wrong textures
		wheel1WrongTex = new Texture[3];
		wheel3WrongTex = new Texture[3];
		
		for(int i = 0; i < wheel1WrongTex.Length; i++){
			wheel1WrongTex[i] = (Texture)Resources.Load("pics/game3/"+wrongRandom[i]+"/1");
			wheel3WrongTex[i] = (Texture)Resources.Load("pics/game3/"+wrongRandom[i+3]+"/3");
		}
		
		for(int i = 1; i < 4; i++){
			wheel1Childs[i].GetComponent<Renderer>().material.mainTexture = wheel1WrongTex[i-1];
		}
		
		for(int i = 0; i < 3; i++){
			wheel3Childs[i].GetComponent<Renderer>().material.mainTexture = wheel3WrongTex[i];
		}
		
		//start the user trial
		success1 = false;
		success2 = false;
		spinWheel2 = false;
		spinWheels1n3 = false;
		// The gates close again here; the StartGame started below reopens them after the spin.
		ButtonsGUIManager.canReadTouches = false;
		RotateAround.canReadTouch = false;
		wheel1Transform.GetComponent<RotateAround>().enabled = true;
		wheel3Transform.GetComponent<RotateAround>().enabled = true;
		
		StartCoroutine("StartGame");
	}
	// Snap the wheel to the child nearest the camera
	void MakeSnap(Transform t){
		string chosen = string.Empty;
		float nearest = 1000;
		
		if(t==wheel1Transform){
			foreach(Transform child in wheel1Childs){
				if(Vector3.Distance(cam.position, child.position)<nearest){
					chosen = child.name;
					nearest = Vector3.Distance(cam.position, child.position);
				}
			}
			if(chosen.Contains("12")){
				wheel1Transform.localEulerAngles = new Vector3(0,0,0);
			}
			else if(chosen.Contains("13")){
				wheel1Transform.localEulerAngles = new Vector3(270,0,0);
			}
			else if(chosen.Contains("14")){
				wheel1Transform.localEulerAngles = new Vector3(0,180,180);
			}
		}
		else if(t==wheel3Transform){
			foreach(Transform child in wheel3Childs){
				if(Vector3.Distance(cam.position, child.position)<nearest){
					chosen = child.name;
					nearest = Vector3.Distance(cam.position, child.position);
				}
			}
			if(chosen.Contains("19")){
				wheel3Transform.localEulerAngles = new Vector3(0,0,0);
			}
			else if(chosen.Contains("21")){
				wheel3Transform.localEulerAngles = new Vector3(270,0,0);
			}
			else if(chosen.Contains("20")){
				wheel3Transform.localEulerAngles = new Vector3(0,180,180);
			}
		}
	}
}
