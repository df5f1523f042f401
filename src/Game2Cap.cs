/// <summary>
/// Lists three cap colours, RED, ORANGE and YELLOW, valued 0 to 2.
/// </summary>
public enum Game2Cap
{
	RED = 0,
	ORANGE = 1,
	YELLOW = 2
}
