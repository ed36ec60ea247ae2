// Stands in for the PWMS wallet host: the refusals of its wallet actions (DepositEx, ForceAdvice, UnregisterMobile).
namespace Stubs.Pwms
{
    public static class WalletRefusals
    {
        public static PwmsRefusal UnknownMobile(string mobile)
        {
            return new PwmsRefusal(RefusalKind.UnknownMobile, 200,
                "The mobile " + mobile + " has no registered wallet.",
                "الرقم " + mobile + " ليس له محفظة مسجلة.");
        }

        public static PwmsRefusal InsufficientBalance(string mobile)
        {
            return new PwmsRefusal(RefusalKind.InsufficientBalance, 200,
                "The wallet of " + mobile + " has not enough balance.",
                "رصيد محفظة " + mobile + " غير كاف.");
        }

        public static PwmsRefusal UnknownTransaction(string txnId)
        {
            return new PwmsRefusal(RefusalKind.UnknownTransaction, 200,
                "No transaction " + txnId + " here.",
                "لا توجد عملية " + txnId + " هنا.");
        }
    }
}
