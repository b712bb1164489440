// Stand-in for the Team Utility input library: its InputConfiguration class, which the game names only as a
// type (src/TeamUtility/IO/IInputLoader.cs); none of its members is used.
namespace TeamUtility.IO
{
	public class InputConfiguration
	{
	}
}
