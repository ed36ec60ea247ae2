/*
 * Declares an enum without members; even its default 0 is unnamed.
 */
namespace Common.Constants
{
    public enum FetchSettlementFileType
    {
    }
}
