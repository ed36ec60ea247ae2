/*
 * Response carrying the BankDashboard. Dashboard stays null unless a handler assigns it.
 */
using System;
using Framework.Definitions.Transform;

namespace Common.Message.DasboardMessages
{
    [Serializable]
    public class FetchBankDashboardRes : TransformResponseBase
    {
        public BankDashboard Dashboard { get; set; }
    }
}
