/*
 * Reply to a capture request. On top of the base response type it adds only ExternalTxnId, which
 * stays null unless a value is set.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class CaptureTransactionRes : TransformResponseBase
    {
        #region Constructors

        public CaptureTransactionRes()
        {

        }

        #endregion
         
        #region Properties

        [DataMember]
        public string ExternalTxnId { get; set; }

        #endregion

    }
}
