/*
 * Touch measurement units: Percent, the default 0, or Pixels.
 */
namespace InControl
{
	public enum TouchUnitType
	{
		Percent,
		Pixels
	}
}
