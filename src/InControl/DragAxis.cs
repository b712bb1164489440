/*
 * Chooses which axes a drag follows: Both, Horizontal or Vertical.
 */
namespace InControl
{
	public enum DragAxis
	{
		Both,
		Horizontal,
		Vertical
	}
}
