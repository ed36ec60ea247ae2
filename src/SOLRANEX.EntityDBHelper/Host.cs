/*
 * Holds one host's connection and credential settings as a plain data object, with navigation
 * properties to a bank, a message type and a message format, and collections of bank links, BIN
 * rows, terminals, transactions and transaction routes. The constructor only creates the five
 * collections as empty HashSets. The scalar properties keep their language defaults (null, 0 or
 * false) until they are set. The class is partial, so other declarations can add members to it.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    using System.Collections.Generic;
    
    public partial class Host
    {
        /// <summary>
        /// Each collection starts empty rather than null, so code can call Add on a new Host, or
        /// enumerate it, without a null check. HashSet skips an item it already holds by equality,
        /// which for a class is reference equality unless the item type overrides Equals.
        /// </summary>
        public Host()
        {
            this.BankHosts = new HashSet<BankHost>();
            this.HostBINs = new HashSet<HostBIN>();
            this.Terminals = new HashSet<Terminal>();
            this.Transactions = new HashSet<Transaction>();
            this.TransactionRoutes = new HashSet<TransactionRoute>();
        }
    
        public int HostRefID { get; set; }
        public Nullable<int> HostID { get; set; }
        public string HostName { get; set; }
        /// <summary>
        /// Two address/port pairs are kept side by side. The ports are nullable, so a pair with no
        /// port set reads as null rather than 0.
        /// </summary>
        public string ServerIP1 { get; set; }
        public Nullable<int> ServerPort1 { get; set; }
        public string ServerIP2 { get; set; }
        public Nullable<int> ServerPort2 { get; set; }
        public bool IsSSLEnabled { get; set; }
        /// <summary>
        /// The three timeouts are nullable ints with no unit fixed in this class, so null (unset)
        /// stays distinct from 0.
        /// </summary>
        public Nullable<int> ConnectionTimeout { get; set; }
        public Nullable<int> ReadTimeout { get; set; }
        public Nullable<int> WriteTimeout { get; set; }
        public string SSLCertFile { get; set; }
        /// <summary>
        /// The auto-property stores the array reference as given, so changing that array afterwards
        /// also changes what this Host holds.
        /// </summary>
        public byte[] SSLCertContent { get; set; }
        public string SSLCertPassword { get; set; }
        /// <summary>
        /// These two ids sit beside the CommunicationMessageFormat and CommuncationMessageType
        /// navigations of matching names. Both are nullable, so a Host may carry neither.
        /// </summary>
        public Nullable<int> CommunicationMessageFormatId { get; set; }
        public Nullable<int> CommuncationMessageTypeId { get; set; }
        public Nullable<long> BankId { get; set; }
        public bool IsMiGSEnabled { get; set; }
        public bool IsGateway { get; set; }
        public string APIUserId { get; set; }
        public string APIUserPassword { get; set; }
        public string StoreId { get; set; }
        public bool IsMaster { get; set; }
        public string SamsungPayAPI { get; set; }
        public string SamsungPaySDKJS { get; set; }
        public string TPClientId { get; set; }
        public string TPClientSecret { get; set; }
        public string TPMerchantId { get; set; }
        public string TPMerchantName { get; set; }
        public string TPEncryptionKey { get; set; }
        public string MomoPayCollectionPrimaryKey { get; set; }
        public string MomoPayCollectionSecondryKey { get; set; }
        public string CollectionWithNewCapabilitiesPrimaryKey { get; set; }
        public string CollectionWithNewCapabilitiesSecondryKey { get; set; }
        public string MomoPayDisbursmentPrimaryKey { get; set; }
        public string MomoPayDisbursmentSecondryKey { get; set; }
        public string MomoPayDisbursementWithNewCapabilitiesPrimaryKey { get; set; }
        public string MomoPayDisbursementWithNewCapabilitiesSecondryKey { get; set; }
        public string MomoPayRemittancesPrimaryKey { get; set; }
        public string MomoPayRemittancesSecondryKey { get; set; }
        public string MomoPayCollectionDraftCapabilitiesPrimaryKey { get; set; }
        public string MomoPayCollectionDraftCapabilitiesSecondryKey { get; set; }
        public string MomoPayRemittanceWithNewCapabilitiesPrimaryKey { get; set; }
        public string MomoPayRemittanceWithNewCapabilitiesSecondryKey { get; set; }
        public string MomoPayRemittanceNewCapabilitiesPrimaryKey { get; set; }
        public string MomoPayRemittanceNewCapabilitiesSecondryKey { get; set; }
        public string MomoPayTargetEnvironment { get; set; }
        public Nullable<int> MomoPaySMSVersion { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string CorrelationId { get; set; }
        public string CountryCode { get; set; }
        public Nullable<bool> ManualCheckStatus { get; set; }
    
        public virtual Bank Bank { get; set; }
        public virtual ICollection<BankHost> BankHosts { get; set; }
        public virtual CommuncationMessageType CommuncationMessageType { get; set; }
        public virtual CommunicationMessageFormat CommunicationMessageFormat { get; set; }
        public virtual ICollection<HostBIN> HostBINs { get; set; }
        public virtual ICollection<Terminal> Terminals { get; set; }
        public virtual ICollection<Transaction> Transactions { get; set; }
        public virtual ICollection<TransactionRoute> TransactionRoutes { get; set; }
    }
}
