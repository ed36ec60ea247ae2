/*
 * Response contract for a request-to-pay. It returns the transaction id and system reference as
 * 64-bit integers, plus receiver account, name and scheme, date, QR payload, merchant name and
 * reference, validity and a MoMoPay reference.
 */
using Framework.Definitions.DataContract;
using Framework.Definitions.DataManager;
using Common.Message.LoginManagement;
using Framework.Definitions.ExceptionHandling;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class RequestToPayRes : PayLinkResponseBase
    {
        [DataMember] public Int64 TxnId { get; set; }
        [DataMember] public string ReceiverAccountNumber { get; set; }
        [DataMember] public string ReceiverName { get; set; }
        [DataMember] public string ReceiverScheme { get; set; }
        /// <summary>
        /// SystemReference is 64-bit here but 32-bit in RequestToPayReq. Copying it back into a
        /// request needs a cast, and values above int.MaxValue do not fit.
        /// </summary>
        [DataMember] public Int64 SystemReference { get; set; }
        [DataMember] public string TxnDate { get; set; }
        [DataMember] public string ISOQR { get; set; }
        [DataMember] public string MName { get; set; }
        [DataMember] public string MerchantReference { get; set; }
        [DataMember] public string Validity { get; set; }
        [DataMember] public string MoMoPayR2PRef { get; set; }
    }
}
