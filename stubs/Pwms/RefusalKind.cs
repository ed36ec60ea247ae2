// Stands in for the PWMS wallet host: why it refuses a request; the number is the answer's ResCode (0: success).
namespace Stubs.Pwms
{
    public enum RefusalKind
    {
        InvalidSecureHash = 1,
        InvalidRequest = 2,
        UnknownAction = 3,
        MethodNotAllowed = 4,
        UnknownMobile = 5,
        InsufficientBalance = 6,
        UnknownTransaction = 7,
    }
}
