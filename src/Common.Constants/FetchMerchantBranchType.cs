/*
 * Declares an enum with no named members, so its default value 0 has no name.
 */
namespace Common.Constants
{
    public enum FetchMerchantBranchType
    {
    }
}
