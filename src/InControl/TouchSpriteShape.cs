/*
 * Two sprite shapes: Oval, the default 0, and Rectangle.
 */
namespace InControl
{
	public enum TouchSpriteShape
	{
		Oval,
		Rectangle
	}
}
