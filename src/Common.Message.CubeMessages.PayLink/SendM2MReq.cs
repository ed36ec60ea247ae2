/*
 * Declares two types. SendM2MReq is a request contract carrying amount, currency, fee, tip and
 * conversion figures for a send to RecieverNumber. FeesField is the class used for its
 * AdditionalDataFields and by ISOQRParseRes.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    [DataContract]
    public class SendM2MReq : PayLinkRequestBase
    {
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        /// <summary>
        /// OrderId, TxnId and the fee, exchange-fee and converted amounts share names and types
        /// with ISOQRParseRes members, so a parse result's values can be copied across one to one.
        /// </summary>
        [DataMember]
        public int TxnId { get; set; }
        [DataMember]
        public bool IsQR { get; set; }
        [DataMember]
        public decimal FeesAmount { get; set; }
        [DataMember]
        public decimal TipAmount { get; set; }
        [DataMember]
        public decimal ExchangeFeesAmount { get; set; }
        [DataMember]
        public decimal ConvertedAmount { get; set; }

        [DataMember]
        public string RecieverNumber { set; get; }

        [DataMember]
        public List<FeesField> AdditionalDataFields { get; set; }
    }


    /// <summary>
    /// FeesField has no [DataContract], so DataContractSerializer serializes all of its public
    /// read/write properties. Adding that attribute would drop every property not marked
    /// [DataMember].
    /// </summary>
    public class FeesField
    {
        public string Name { get; set; }
        public string DataType { get; set; }
        public string SubType { get; set; }
        public string Value { get; set; }
        public bool IsDisabled { get; set; }
        public string PlaceHolder { get; set; }
        public string PlaceHolderAr { get; set; }
        public bool IsDisplay { get; set; }
        public int MaxLength { get; set; }
        public int MinLength { get; set; }
        public int Id { get; set; }
        public bool IsAmount { get; set; }

    }
}
