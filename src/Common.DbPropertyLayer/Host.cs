/*
 * Describes one host connection record. It holds up to two server address and port pairs, optional
 * timeouts and SSL settings. It links to a message format, a message type and a bank, and carries
 * a set of credential and key strings for payment integrations. SearchHost derives from it and
 * adds a TotalCount.
 */
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class Host
    {
        public virtual int HostRefId { get; set; }
        public virtual int? HostId { get; set; }
        /// <summary>
        /// Validation accepts HostName only if the whole value is ASCII letters, digits, spaces or
        /// . &amp; : ' - @. RegularExpressionAttribute lets null and empty values through, so this
        /// attribute alone does not make the name required.
        /// </summary>
        [RegularExpression(@"^([a-zA-Z0-9 \.\&\:\'\-\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string HostName { get; set; }
        /// <summary>
        /// Each IP and port pair is independent and every port is nullable, so a host may have only
        /// the first pair or neither.
        /// </summary>
        public virtual string ServerIp1 { get; set; }
        public virtual int? ServerPort1 { get; set; }
        public virtual string ServerIp2 { get; set; }
        public virtual int? ServerPort2 { get; set; }
        public virtual bool IsSslEnabled { get; set; }
        /// <summary>
        /// The three timeouts are nullable ints, and this class fixes no unit for them.
        /// </summary>
        public virtual int? ConnectionTimeout { get; set; }
        public virtual int? ReadTimeout { get; set; }
        public virtual int? WriteTimeout { get; set; }
        /// <summary>
        /// The certificate can be held as a file name, as raw bytes or both, and its password is a
        /// plain string.
        /// </summary>
        public virtual string SslCertFile { get; set; }
        public virtual byte[] SslCertContent { get; set; }
        public virtual string SslCertPassword { get; set; }
        public virtual int? CommunicationMessageFormatId { get; set; }
        /// <summary>
        /// The two Name properties are not virtual, unlike the Id properties beside them, so a
        /// proxy subclass cannot override them.
        /// </summary>
        public  string CommunicationMessageFormatName { get; set; }
        public virtual int? CommuncationMessageTypeId { get; set; }
        public  string CommuncationMessageTypeName { get; set; }
        public virtual long? BankId { get; set; }
        public virtual string BankName { get; set; }
        public virtual bool IsMigsEnabled { get; set; }
        public virtual bool IsGateway { get; set; }
        public virtual string APIUserId { get; set; }
        public virtual string APIUserPassword { get; set; }
        public virtual string StoreId { get; set; }
        public virtual bool IsMaster { get; set; }
        public virtual string SamsungPayAPI { get; set; }
        public virtual string SamsungPaySDKJS { get; set; }
        public virtual string TPClientId { get; set; }
        public virtual string TPClientSecret { get; set; }
        public virtual string TPMerchantId { get; set; }
        public virtual string TPMerchantName { get; set; }
        public virtual string TPEncryptionKey { get; set; }
        /// <summary>
        /// Each integration key comes as a primary and secondary pair of plain strings, and none of
        /// them carries a validation attribute.
        /// </summary>
        public virtual string MomoPayCollectionPrimaryKey { get; set; }
        public virtual string MomoPayCollectionSecondryKey { get; set; }
        public virtual string CollectionWithNewCapabilitiesPrimaryKey { get; set; }
        public virtual string CollectionWithNewCapabilitiesSecondryKey { get; set; }
        public virtual string MomoPayDisbursmentPrimaryKey { get; set; }
        public virtual string MomoPayDisbursmentSecondryKey { get; set; }
        public virtual string MomoPayDisbursementWithNewCapabilitiesPrimaryKey { get; set; }
        public virtual string MomoPayDisbursementWithNewCapabilitiesSecondryKey { get; set; }
        public virtual string MomoPayRemittancesPrimaryKey { get; set; }
        public virtual string MomoPayRemittancesSecondryKey { get; set; }
        public virtual string MomoPayCollectionDraftCapabilitiesPrimaryKey { get; set; }
        public virtual string MomoPayCollectionDraftCapabilitiesSecondryKey { get; set; }
        public virtual string MomoPayRemittanceWithNewCapabilitiesPrimaryKey { get; set; }
        public virtual string MomoPayRemittanceWithNewCapabilitiesSecondryKey { get; set; }
        public virtual string MomoPayRemittanceNewCapabilitiesPrimaryKey { get; set; }
        public virtual string MomoPayRemittanceNewCapabilitiesSecondryKey { get; set; }
        public virtual string MomoPayTargetEnvironment { get; set; }
        public virtual int? MomoPaySMSVersion { get; set; }
        public virtual string ClientId { get; set; }
        public virtual string ClientSecret { get; set; }
        public virtual string CorrelationId { get; set; }
        public virtual string CountryCode { get; set; }
        public virtual bool ManualCheckStatus { get; set; }
    }
}
