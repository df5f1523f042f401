/*
 * Turns this object in response to mouse or touch drags and taps, with the behaviour chosen by the
 * loaded scene's name. Update claims a drag only when the pressed object has the same name as this
 * one, rotates it while the pointer is held, and on release either keeps the reached angle,
 * dispatches Game6 button taps, or in Game3 spins the wheel and starts StopRotation to snap it to
 * a random unused quarter turn. Once the object is at rest after a release, OnRotationStops fires
 * once with the hit name. The static canReadTouch gates input for every instance.
 */
using UnityEngine;
using System.Collections;

public class RotateAround : MonoBehaviour {
	public Camera cam;
	public Camera ortho;
	public bool rotateOnTap;
	public bool countOnTap;

	/// <summary>
	/// Degrees per second along direction in the Rotate call at the end of Update. It is zeroed on
	/// each press, and also whenever the pointer is not held, unless a tap spin is running.
	/// </summary>
	public float speed;
	public float friction;
	public RotateTo RotateToDirection;
	public int counterOfRotationOnTap;
	public int eventCounter;

	[HideInInspector] public Vector3 direction;
	public GameObject machineOrigin;
	public Game3Manager _game3Manager;
	private Game6Manager g6;

	private string hitName;
	private Vector3 startPos;
	private float time;
	private bool stillHolding;
	private bool doOnRotationStopsEvent;
	private bool isTapped;
	private int countTapRandom;
	private bool wasButtonDownClicked;

	private float zChanged;
	private float zLast;

	private float xChanged;
	private float xLast;

	private float yLast;

	private float takeTime;

	/// <summary>
	/// Unused wheel positions from 1 to 4 for StopRotation. Each snap removes the position it lands
	/// on.
	/// </summary>
	private ArrayList wheelPos;

	/// <summary>
	/// Shared by every instance. Start sets it false, so all input is ignored until other code
	/// enables it.
	/// </summary>
	public static bool canReadTouch;

	public delegate void OnRotationStopsHandler(string name);
	public event RotateAround.OnRotationStopsHandler OnRotationStops;

	public enum RotateTo
	{
		RightAndLeft = 1,
		UpAndDown = 2,
		BackAndForward = 3
	}

	private void Awake()
	{
		// Drops any subscribers before Start runs, so handlers added before Awake are lost.
		OnRotationStops = null;
	}
	// Use this for initialization
	void Start () {
		canReadTouch = false;
		g6 = GameObject.Find("sceneManager").GetComponent<Game6Manager>();

		direction = Vector3.zero;
		speed = 0;
		time = 0;
		counterOfRotationOnTap = 0;
		eventCounter = 0;
		stillHolding = false;
		doOnRotationStopsEvent = false; 
		isTapped = false;
		countTapRandom = 3;
		wasButtonDownClicked = false;

		zChanged = 0;
		xChanged = 0;
		zLast = 0;
		xLast = 0;
		yLast = 0;

		takeTime = 0;

		wheelPos = new ArrayList(4);
		for(int i = 1 ; i <= wheelPos.Capacity ; i++)
		{
			wheelPos.Add(i);
		}
		int initialPos = 0;

		if(transform.name.Contains("01"))
		{
			initialPos = _game3Manager.ran1;
		}
		else if(transform.name.Contains("03"))
		{
			initialPos = _game3Manager.ran2;
		}

		// Capacity stays 4 after the adds and the removal, so i runs from 1 to 4. Example: ran1 =
		// 2 on an object whose name contains 01 leaves [1, 3, 4]. A value outside 1 to 4 removes
		// nothing.
		for(int i = 1 ; i <= wheelPos.Capacity ; i++)
		{
			if(i == initialPos)
			{
				wheelPos.Remove(initialPos);
			}
		}
	}

	/// <summary>
	/// Rebuilds the unused positions exactly as Start does, using the current ran1 and ran2 values.
	/// </summary>
	public void StartOver()
	{
		wheelPos = new ArrayList(4);
		for(int i = 1 ; i <= wheelPos.Capacity ; i++)
		{
			wheelPos.Add(i);
		}
		int initialPos = 0;
		
		if(transform.name.Contains("01"))
		{
			initialPos = _game3Manager.ran1;
		}
		else if(transform.name.Contains("03"))
		{
			initialPos = _game3Manager.ran2;
		}
		
		for(int i = 1 ; i <= wheelPos.Capacity ; i++)
		{
			if(i == initialPos)
			{
				wheelPos.Remove(initialPos);
			}
		}
	}
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0) && canReadTouch)
		{
			RaycastHit hit;
			//us the camera to raycast forward from the point clicked on the screen to detect the hit object
			if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
			{
				//check that the hit object has the same name as this game object, if so continue
				if(hit.transform.name == transform.name)
				{
					isTapped = false;

					takeTime = Time.time;

					stillHolding = true;
					startPos = Input.mousePosition;  //save the point clicked
					time = Time.time;
					
					hitName = hit.transform.name;
					wasButtonDownClicked = true;

					speed = 0;
					// Cancels a pending tap snap so the new press takes control of the wheel.
					StopCoroutine("StopRotation");
				}
			}
		}
		else if(Input.GetMouseButton(0) && stillHolding && hitName != null && canReadTouch && hitName == transform.name)
		{
			if(Application.loadedLevelName == "Game6")
			{
				Vector3 ballpos = machineOrigin.transform.position;
				Vector3 position1 = ortho.ScreenToWorldPoint(startPos);
				Vector3 position2 = ortho.ScreenToWorldPoint(Input.mousePosition);
				position1 -= ballpos;
				position2 -= ballpos;
				
				position1 = machineOrigin.transform.InverseTransformDirection(position1);
				position2 = machineOrigin.transform.InverseTransformDirection(position2);
				// These are the angles of the press point and the current point around
				// machineOrigin, measured in its local plane. Their difference, moved into the 0
				// to 360 range, is added to zLast. Example: press at 90° and pointer now at 0°
				// gives 90, so z becomes zLast + 90.
				float angle1 = Mathf.Atan2(position1.y, position1.x) * Mathf.Rad2Deg;
				float angle2 = Mathf.Atan2(position2.y, position2.x) * Mathf.Rad2Deg;
				
				float angle = angle1 - angle2;
				if (angle < 0) angle += 360;
				
				if (angle != zChanged) {
					transform.localEulerAngles = new Vector3(0, 0, angle + zLast);
					zChanged = angle;       
				}
			}
			else if(Application.loadedLevelName == "Game3")
			{
				Vector3 ballpos = machineOrigin.transform.position;
				Vector3 position1 = ortho.ScreenToWorldPoint(startPos);
				Vector3 position2 = ortho.ScreenToWorldPoint(Input.mousePosition);
				
				// This is the vertical drag in ortho world units since the previous frame, because
				// startPos is reset after each turn. A 2-unit drag turns the object by a fifth of
				// that, 0.4.
				float angle = position1.y - position2.y;
				
				if (angle != xChanged) {
					transform.RotateAroundLocal(Vector3.right, angle / 5);
					startPos = Input.mousePosition;
					xChanged = angle;
				}
			}
			else
			{
				// check if you are rotating left or right on the x axis
				if(RotateToDirection == RotateTo.UpAndDown)
				{
					// Compares the distances of the press point and the current point from the
					// screen's lower-left origin. The chosen sign therefore follows which point is
					// farther from that corner, not the drag axis.
					if( Vector3.Magnitude(startPos) > Vector3.Magnitude(Input.mousePosition) )
					{
						direction = Vector3.right;
					}
					else
					{
						direction = Vector3.left;
					}
				}
				// check if you are rotating up or down on the y axis
				else if(RotateToDirection == RotateTo.RightAndLeft)
				{
					if( Vector3.Magnitude(startPos) > Vector3.Magnitude(Input.mousePosition) )
					{
						direction = Vector3.up;
					}
					else
					{
						direction = Vector3.down;
					}
				}
				// check if you are rotating toward the camera or away from it over the z axis
				else if(RotateToDirection == RotateTo.BackAndForward)
				{
					if( Vector3.Magnitude(startPos) > Vector3.Magnitude(Input.mousePosition) )
					{
						direction = Vector3.forward;
					}
					else
					{
						direction = Vector3.back;
					}
				}
				//calculate speed
				speed = Vector3.Magnitude(Input.mousePosition - startPos) / (Time.time - time);
				
				//ensure speed not greater than 1000 - you can allow faster speeds by changing the maximum
				if(speed > 1000)
				{
					speed = 1000;
				}
			}
		}
		else if(Input.GetMouseButtonUp(0) && wasButtonDownClicked && canReadTouch && hitName == transform.name)
		{
			if(Application.loadedLevelName == "Game6")
			{
				// Stores the reached angle as the base for the next drag, because the drag sets z
				// absolutely from zLast.
				zLast = transform.localEulerAngles.z;
			}
			else if(Application.loadedLevelName == "Game3")
			{
				xLast = transform.localEulerAngles.x;
				yLast = transform.localEulerAngles.y;
				zLast = transform.localEulerAngles.z;
			}

			stillHolding = false;
			
			wasButtonDownClicked = false;

			//call bool for rotation execution upon rotation stoppage
			doOnRotationStopsEvent = true;

			// A tap is a release within 0.1 s of the press.
			if(rotateOnTap && (Time.time - takeTime) < .1f )
			{
				if(Application.loadedLevelName == "Game6")
				{
					RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition));

					foreach( RaycastHit hitt in hits)
					{
						if(hitt.transform != null)
						{
							switch(hitt.transform.name)
							{
							case "p1":
								g6.ButtonAction(GameObject.Find("p1").GetComponent<GUIButton>());
								break;
							case "p2":
								g6.ButtonAction(GameObject.Find("p2").GetComponent<GUIButton>());
								break;
							case "p3":
								g6.ButtonAction(GameObject.Find("p3").GetComponent<GUIButton>());
								break;
							case "p4":
								g6.ButtonAction(GameObject.Find("p4").GetComponent<GUIButton>());
								break;
							case "p5":
								g6.ButtonAction(GameObject.Find("p5").GetComponent<GUIButton>());
								break;
							case "p6":
								g6.ButtonAction(GameObject.Find("p6").GetComponent<GUIButton>());
								break;
							}
						}
					}

					
					// Keeps a Game6 tap from raising OnRotationStops.
					doOnRotationStopsEvent = false;
				}
				if(Application.loadedLevelName == "Game3")
				{
					// Keeps the stop check below from zeroing speed, so the wheel spins at 1000
					// until StopRotation runs.
					isTapped = true;

					// start all objects with a counter on how many taps they have done
					if(RotateToDirection == RotateTo.UpAndDown)
					{
						direction = Vector3.right;
					}
					else if(RotateToDirection == RotateTo.RightAndLeft)
					{
						direction = Vector3.up;
					}
					else if(RotateToDirection == RotateTo.BackAndForward)
					{
						direction = Vector3.forward;
					}
					//calculate speed
					speed = 1000;
					
					if(countOnTap)
					{
						counterOfRotationOnTap += 1;
					}

					StartCoroutine("StopRotation");
				}
			}

		}

		//if holding swipe, stop slowing rotation
		if(!stillHolding)
		{
			if(!isTapped)
				speed = 0;

			//if flat and ready, start rotation stop event
			if(speed == 0 && OnRotationStops != null && doOnRotationStopsEvent && hitName == transform.name)
			{
				print ("event called by " + hitName);
				OnRotationStops(hitName);

				//count rotation stoppage
				eventCounter += 1;
				
				doOnRotationStopsEvent = false;
				hitName = null;
			}
		}

		// start rotation
		transform.Rotate(direction * Time.deltaTime * speed );
	}

	private IEnumerator StopRotation()
	{
		yield return new WaitForSeconds(1);

		// The integer Random.Range excludes its upper bound, so any remaining index can be picked,
		// and on an empty list the lookup throws. Example: from [1, 3, 4], index 1 gives answer 3,
		// leaves [1, 4] and sets x to 270.
		int turn1 = Random.Range(0, wheelPos.Count);
		print(transform.name + "->" + turn1);

		int answer = (int)wheelPos[turn1];

		wheelPos.RemoveAt(turn1);

		speed = 0;

		transform.localEulerAngles = new Vector3(90 * answer, 0, 0);
	}

	/// <summary>
	/// Records the current z as the Game6 base, so the next drag adds to this angle instead of
	/// jumping back.
	/// </summary>
	public void SaveLastZ()
	{
		zLast = transform.localEulerAngles.z;
	}

	public void SaveLastY()
	{
		yLast = transform.localEulerAngles.y;
	}
}
