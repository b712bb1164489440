/*
 * Which axis is locked: None, Horizontal or Vertical; None is the default 0.
 */
namespace InControl
{
	public enum LockAxis
	{
		None,
		Horizontal,
		Vertical
	}
}
