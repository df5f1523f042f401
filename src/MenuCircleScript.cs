/*
 * Every frame, sorts the menu transforms by squared distance to the main camera, nearest first,
 * and gives nearer entries higher sprite depths so they draw on top.
 */
using UnityEngine;
using System;

public class MenuCircleScript : MonoBehaviour 
{
	private const float MAX_DISTANCE_OF_TRANSFORM_FROM_MAIN_CAMERA = 16.3f;
	public Transform[] transformsToSort = new Transform[6];
	public Transform closestMachineTransform;
	public float rotationSpeed = 1f;
	void Start () 
	{
		FixDepthAndAlpha();
		closestMachineTransform = transformsToSort[0];
	}
	
	void Update () 
	{
		FixDepthAndAlpha();
	}
	
	void FixDepthAndAlpha()
	{
		float[] distancesArray = new float[transformsToSort.Length];
		
		for(int i = 0; i < transformsToSort.Length ; i++)
		{
			distancesArray[i] = (transformsToSort[i].position - Camera.main.transform.position).sqrMagnitude;
		}
		
		// Sorting with keys reorders transformsToSort itself, so its order changes each frame;
		// Start reads element 0 as the closest only after the first sort.
		Array.Sort(distancesArray, transformsToSort);
		
		for(int i = 0; i < transformsToSort.Length; i++)
		{
			UISprite tempBackgroundSprite = transformsToSort[i].FindChild("Background").GetComponent<UISprite>();
			// The nearest entry gets background depth 0 and stage depth -1, the next gets -1 and
			// -2, and so on.
			tempBackgroundSprite.depth = -i;
			UISprite tempStageSprite = transformsToSort[i].FindChild("Stage").GetComponent<UISprite>();
			tempStageSprite.depth = -i - 1;
		}
	}
	private void RotateCircle()
	{
		transform.RotateAroundLocal(Vector3.up, Time.deltaTime * rotationSpeed);
	}
}
