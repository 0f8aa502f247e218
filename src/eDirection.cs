/// <summary>
/// Facing directions in quarter turns clockwise from forwards (0 degrees).
/// </summary>
public enum eDirection
{
	DIRECTION_FORWARDS,
	DIRECTION_RIGHT,
	DIRECTION_BACKWARDS,
	DIRECTION_LEFT,
}
