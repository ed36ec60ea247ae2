using Common.Constants;
using Common.Message.Framework.core;

namespace Framework.Core
{
    /// <summary>
    /// Whether a merchant and its terminal may take a transaction of a channel: the merchant's terminals are active and
    /// it is not deleted, and for mVisa both take mVisa payments and the terminal's are not suspended.
    /// </summary>
    public class CheckActivityMerchantAndTerminal : SOLRANEXOperationBase<CheckActivityMerchantAndTerminalReq, CheckActivityMerchantAndTerminalRes>
    {
        protected override void Execute(CheckActivityMerchantAndTerminalReq requestParameter, CheckActivityMerchantAndTerminalRes responseParameter)
        {
            var merchant = requestParameter.CurrentMerchant;
            var terminal = requestParameter.CurrentTerminal;
            bool isValid = merchant != null && terminal != null && merchant.IsTerminalsActive && !merchant.IsDeleted;
            if (requestParameter.CheckForChannel == TransactionChannel.mVisa || requestParameter.CheckForChannel == TransactionChannel.mVisainapp)
                isValid = isValid && merchant.IsmVisa && terminal.IsMVisa && !terminal.SuspendmVisa;
            responseParameter.IsValid = isValid;
        }
    }
}
