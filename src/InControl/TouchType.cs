/*
 * Kinds of touch input: Direct, Indirect, Stylus or Mouse.
 */
namespace InControl
{
	public enum TouchType
	{
		Direct,
		Indirect,
		Stylus,
		Mouse
	}
}
