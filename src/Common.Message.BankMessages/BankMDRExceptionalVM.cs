/*
 * Extends BankMDRExceptional with a ChanelId value and adds no data-contract attributes of its
 * own.
 */
using Common.DbPropertyLayer;
using Newtonsoft.Json;

namespace Common.Message.BankMessages
{
    public class BankMDRExceptionalVM : BankMDRExceptional
    {
        public int ChanelId { get; set; }
    }
}
