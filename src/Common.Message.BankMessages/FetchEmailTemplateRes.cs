/*
 * Returns a bank's name with subject and body template strings for four kinds of email: user
 * creation, password reset, order request and order payment. Each kind is a matched pair of
 * subject and body members, so adding a new kind means adding both members.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Transform;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchEmailTemplateRes : TransformResponseBase
    {
        [DataMember]
        public string BankName { get; set; }

        [DataMember]
        public string UserCreationSubjectEmailTemplate { get; set; }

        [DataMember]
        public string UserCreationBodyEmailTemplate { get; set; }

        [DataMember]
        public string UserResetPasswordSubjectEmailTemplate { get; set; }

        [DataMember]
        public string UserResetPasswordBodyEmailTemplate { get; set; }

        [DataMember]
        public string OrderRequestSubjectEmailTemplate { get; set; }

        [DataMember]
        public string OrderRequestBodyEmailTemplate { get; set; }

        [DataMember]
        public string OrderPaymentSubjectEmailTemplate { get; set; }

        [DataMember]
        public string OrderPaymentBodyEmailTemplate { get; set; }
    }
}
