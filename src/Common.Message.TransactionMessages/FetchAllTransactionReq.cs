/*
 * Request to fetch all transactions for a single BankId. As a non-nullable long, BankId serializes
 * as 0 when it is left unset.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Transform;


namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchAllTransactionReq : TransformRequestBase
    {
        #region Constructors

        public FetchAllTransactionReq()
        {

        }

        #endregion

        #region Properties

        [DataMember]
        public long BankId { get; set; }

        #endregion
    }
}
