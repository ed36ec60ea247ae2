/*
 * Numbers nine transaction types from 1 to 9 in alphabetical order; Register 7 and Registration 8
 * are separate values.
 */
namespace Common.Constants
{
    public static class EPGConstants
    {
        public enum TrasnactionType
        {
            Authorization = 1,
            Capture = 2,
            Finalization = 3,
            Payment = 4,
            QueryTransaction = 5,
            Refund = 6,
            Register = 7,
            Registration = 8,
            Reversal = 9
        }
    }
}
