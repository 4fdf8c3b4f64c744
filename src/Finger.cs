/// <summary>
/// Screen position of a touch, as MenuCamera passes it around.
/// </summary>
public class Finger
{
	public float x, y;
}
