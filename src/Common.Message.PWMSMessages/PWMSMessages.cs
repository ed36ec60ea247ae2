/*
 * Defines the data contracts for checking an order's payment status, validating a password and
 * pushing a transaction notification. Requests derive from CubeRequestBase and responses from
 * CubeResponseBase, so shared fields come from those bases. Only members marked DataMember are
 * serialized, and since no Name is given the wire name is the property name, so renaming a
 * property changes the contract. The alias to global::Framework makes Framework resolve from the
 * root namespace rather than from any nested namespace of that name.
 */
using System.Runtime.Serialization;

namespace Common.Message.PWMSMessages
{
    using Framework = global::Framework;
    [DataContract]
    public class CheckOrderStatusReq : Framework.Definitions.Cube.CubeRequestBase
    {
        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public string ServiceCode { get; set; }

        [DataMember]
        public decimal CardAcceptorIDcode { get; set; }

        [DataMember]
        public decimal CardAcceptorTerminalID { get; set; }

        /// <summary>
        /// Typed as int here but as decimal in PushNotificationReq, so moving an amount between the
        /// two needs a conversion, and this request cannot carry a fractional part.
        /// </summary>
        [DataMember]
        public int AmountTrxn { get; set; }
    }

    [DataContract]
    public class CheckOrderStatusRes : Framework.Definitions.Cube.CubeResponseBase
    {
        /// <summary>
        /// An omitted IsPaid deserializes as false, so an absent value reads the same as not paid.
        /// </summary>
        [DataMember]
        public bool IsPaid { get; set; }
    }


    [DataContract]
    public class ValidatePasswordReq : Framework.Definitions.Cube.CubeRequestBase
    {
        [DataMember]
        public decimal MerchantId { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string DateTimeLocalTrxn { get; set; }

        [DataMember]
        public string SecureHash { get; set; }
    }

    [DataContract]
    public class PushNotificationReq : Framework.Definitions.Cube.CubeRequestBase
    {
        [DataMember]
        public decimal MerchantId { get; set; }

        [DataMember]
        public decimal AmountTrxn { get; set; }

        [DataMember]
        public string FormatAmount { get; set; }

        [DataMember]
        public string FormatAmount_Ar { get; set; }

        [DataMember]
        public string DateTrxn { get; set; }

        [DataMember]
        public string From { get; set; }

        [DataMember]
        public string To { get; set; }

        [DataMember]
        public string FromName { get; set; }

        [DataMember]
        public string ToName { get; set; }
       

        [DataMember]
        public string DateTimeLocalTrxn { get; set; }

        [DataMember]
        public string SecureHash { get; set; }

        [DataMember]
        public int PWMSTxnId { get; set; }

        [DataMember]
        public int NotificationType { get; set; }

        [DataMember]
        public string ISOQR { get; set; }

    }

    [DataContract]
    public class ValidatePasswordRes : Framework.Definitions.Cube.CubeResponseBase
    {
        [DataMember]
        public Framework.Definitions.SuccessEnum Success { get; set; }

        [DataMember]
        public string MWActionCode { get; set; }

        [DataMember]
        public string MWMessage { get; set; }
    }

    [DataContract]
    public class PushNotificationRes : Framework.Definitions.Cube.CubeResponseBase
    {
        [DataMember]
        public string MWActionCode { get; set; }

        [DataMember]
        public string MWMessage { get; set; }
    }
}
