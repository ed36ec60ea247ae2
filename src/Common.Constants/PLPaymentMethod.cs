/*
 * Declares an enum with no members; only a cast can produce one of its values.
 */
namespace Common.Constants
{
    public enum PLPaymentMethod
    {
    }
}
