/*
 * Request to save a group's name and auto-settlement day count under a bank.
 */
using Framework.Definitions.Transform;
using System;

namespace Common.Message.GroupCategoryCodeMessages
{
    [Serializable]
    public class SaveGroupReq : TransformRequestBase
    {

        public long GroupId { get; set; }

        public string GroupName { get; set; }

        public long BankId { get; set; }

        public int AutoSettlementDays { get; set; }
    }
}
