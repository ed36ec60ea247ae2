/*
 * An enum with no named values. A cast still yields values of its int base type.
 */
namespace Common.Constants
{
    public enum TxnIcon
    {
    }
}
