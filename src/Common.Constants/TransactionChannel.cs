/*
 * Two channels, mVisa as 1 and mVisainapp as 2. The default value, 0, names neither.
 */
namespace Common.Constants
{
    public enum TransactionChannel
    {
        mVisa = 1,
        mVisainapp = 2
    }
}
