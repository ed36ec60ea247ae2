/*
 * Request that names a single bank by its long BankId so that bank's dashboard can be fetched.
 */
using System;
using Framework.Definitions.Transform;

namespace Common.Message.DasboardMessages
{
    [Serializable]
    public class FetchBankDashboardReq : TransformRequestBase
    {
        public long BankId { get; set; }
    }
}
