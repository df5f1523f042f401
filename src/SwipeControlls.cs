/*
 * Declares swipe directions and an event delegate with an empty argument type.
 */
using UnityEngine;

public enum SwipeDirection
{
	NONE = 0,
	RIGHT = 1,
	LEFT = 2
};

public delegate void SwipeEventHandler(object sender, SwipeEventArgs args);

public class SwipeEventArgs : System.EventArgs
{
}
