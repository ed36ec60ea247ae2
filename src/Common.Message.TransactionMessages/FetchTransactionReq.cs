/*
 * Request to fetch a single transaction by its numeric TransactionId, which defaults to 0 if the
 * caller never sets it.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchTransactionReq : TransformRequestBase
    {
        #region Constructors

        public FetchTransactionReq()
        {

        }

        #endregion

        #region Properties
        [DataMember]
        public long TransactionId { get; set; }
        #endregion

    }
}
