/*
 * Lists screen size categories from ExtraSmall to ExtraLarge, with NotSet as the last member.
 */
namespace GetContactList.Portable
{
	public enum eScreenSizes
	{
		/// <summary>
		/// Numbering starts at 1, so the sizes run from 1 to 5 and NotSet is 6, and the default
		/// value 0 matches no member.
		/// </summary>
		ExtraSmall=1,
		Small,
		Medium,
		Large,
		ExtraLarge,
		NotSet,
	}
}
