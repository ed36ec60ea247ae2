/*
 * Data contracts for a tokenization service: requests that look up existing tokens or create one
 * from card data, and the responses that answer them. Every request inherits SecureHash from
 * TokenizationIntegrationRequestBase, and every response inherits Success and Message from
 * TokenizationIntegrationResponseBase. On classes marked [DataContract], the
 * DataContractSerializer writes only the properties marked [DataMember].
 */
namespace Common.Message.IntegrationMessages.Tokenization {
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using global::Framework.Definitions;

    [DataContract]
    public class GetPaymentTokenReq : TokenizationIntegrationRequestBase
    {
        [DataMember]
        public string MessageTypeID { get; set; }

        [DataMember]
        public string DateTimeLocalTrxn { get; set; }

        /// <summary>
        /// The lookup sends several tokens in one request, and the matching response returns a list
        /// of CardTokens.
        /// </summary>
        [DataMember]
        public List<string> Tokens { get; set; }
    }

    [DataContract]
    public class CreatePaymentTokenReq : TokenizationIntegrationRequestBase
    {
        [DataMember]
        public string MessageTypeID { get; set; }

        [DataMember]
        public string DateTimeLocalTrxn { get; set; }

        [DataMember]
        public int PaymentMethod { get; set; }

        [DataMember]
        public string CardNumber { get; set; }

        [DataMember]
        public string CardHolderName { get; set; }

        [DataMember]
        public string CVV { get; set; }

        /// <summary>
        /// YYMM
        /// </summary>
        [DataMember]
        public string ExpDate { get; set; }
        [DataMember]
        public string Track2Data { get; set; }
        [DataMember]
        public string ICCardSystemRelatedData { get; set; }
        [DataMember]
        public string PinBlock { get; set; }
    }

    [DataContract]
    public class GetPaymentTokenRes : TokenizationIntegrationResponseBase
    {
        /// <summary>
        /// Each entry pairs a Token with the card fields that CreatePaymentTokenReq sends.
        /// </summary>
        [DataMember]
        public List<CardTokens> PaymentTokenList { get; set; }
    }

    

    public class CardTokens
    {
        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public string CardNumber { get; set; }
        
        [DataMember]
        public string CardHolderName { get; set; }
        
        [DataMember]
        public string CVV { get; set; }

        /// <summary>
        /// Nothing here checks the format; CreatePaymentTokenReq documents its ExpDate as YYMM.
        /// </summary>
        [DataMember]
        public string ExpDate { get; set; }

        [DataMember]
        public string Track2Data { get; set; }

        [DataMember]
        public string ICCardSystemRelatedData { get; set; }

        [DataMember]
        public string PinBlock { get; set; }
    }

    [DataContract]
    public class CreatePaymentTokenRes : TokenizationIntegrationResponseBase
    {
        [DataMember]
        public string TokenPostFix { get; set; }
    }

    /// <summary>
    /// FOR LOGGING PURPOSE
    /// </summary>
    [DataContract]
    public class BraroniaTokenizationIntegrationRequestBase
    {
    }

    [DataContract]
    public class TokenizationIntegrationRequestBase
    {
        /// <summary>
        /// Nothing in these classes computes or checks the hash, so the caller must set it before
        /// the request is sent.
        /// </summary>
        [DataMember]
        public string SecureHash { get; set; }
    }

    public class TokenizationIntegrationResponseBase
    {
        /// <summary>
        /// Callers read this value, typed by SuccessEnum from Framework.Definitions, to tell a good
        /// result from a bad one; Message carries the text that goes with it.
        /// </summary>
        public SuccessEnum Success { get; set; }
        public string Message { get; set; }
    }

}
