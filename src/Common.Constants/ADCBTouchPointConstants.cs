/*
 * Numbers two transaction types: redemption 1 and reversal 2.
 */
namespace Common.Constants
{
    public static class ADCBTouchPointConstants
    {
        public enum TrasnactionType
        {
            Redemption = 1,
            Reversal = 2
        }
    }
}
