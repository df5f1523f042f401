/// <summary>
/// Four ordered machine stages, First through Final, valued 0 to 3.
/// </summary>
public enum Machine1State
{
	First = 0,
	Second = 1,
	Third = 2,
	Final = 3
}
