/*
 * Declares a setup call that takes an asset name and an integer version and returns a string.
 */
namespace GetContactList.Portable
{
	public interface IDatabase
	{
		string Setup(string assetName, int version);
	}
}
