/*
 * A static class that declares no members.
 */
namespace Common.Constants
{
    public static class TransactionSearch
    {
    }
}
