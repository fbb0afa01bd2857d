/*
 * Declares one query that reports, as a bool, whether GPS is enabled.
 */
namespace GetContactList.Portable
{
    public interface ILocation
    {
        bool IsGpsEnable();
    }
}
