/*
 * Request to register a terminal. It carries the bank admin user name, the terminal type, which
 * payment methods are enabled, merchant and terminal acquiring ids, branch and QR ids, the user's
 * contact details and notification method, device and app details, and a block of VPOS settings.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class RegisterTerminalReq : PayLinkRequestBase
    {
        [DataMember]
        public string BankMerchantAdminUserName { get; set; }
        /// <summary>
        /// TerminalType is a plain int, so this type does not list or limit its allowed values.
        /// </summary>
        [DataMember]
        public int TerminalType { get; set; }
        /// <summary>
        /// These three flags turn card, Meeza digital and mVisa payments on or off. Each is false
        /// when not set.
        /// </summary>
        [DataMember]
        public bool CardEnabled { get; set; }
        [DataMember]
        public bool MeezaDigitalEnabled { get; set; }
        [DataMember]
        public bool mVisaEnabled { get; set; }
        [DataMember]
        public string MerchantID { get; set; }
        [DataMember]
        public string MerchantAcquiringID { get; set; }
        [DataMember]
        public string TerminalAcquiringID { get; set; }
        [DataMember]
        public string BranchCode { get; set; }
        [DataMember]
        public string DigitalTerminalQRId { get; set; }
        [DataMember]
        public string TerminalName { get; set; }
        [DataMember]
        public string UserFullName { get; set; }
        [DataMember]
        public string UserMobileNumber { get; set; }
        [DataMember]
        public string UserEmail { get; set; }
        /// <summary>
        /// NotificationMethod and UserNameType are free strings, not enums, so any value passes
        /// this type.
        /// </summary>
        [DataMember]
        public string NotificationMethod { get; set; }
        [DataMember]
        public string UserNameType { get; set; }
        [DataMember]
        public string TerminalSerial { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public string AppVersionNo { get; set; }
        [DataMember]
        public string WebTerminalDomain { get; set; }

        /// <summary>
        /// The VPOS group starts here. Language and tab choices are strings, and every member after
        /// them is an on/off flag that stays false when not set.
        /// </summary>
        [DataMember]
        public string VPOSDefaultLanguage { get; set; }
        [DataMember]
        public string VPOSLanguageOption { get; set; }
        /// <summary>
        /// VPOSAvailableTabs and VPOSLanguageOption are each a single string, so a list of tabs or
        /// languages has to be packed into one value.
        /// </summary>
        [DataMember]
        public string VPOSAvailableTabs { get; set; }
        [DataMember]
        public string VPOSDefaultTab { get; set; }
        [DataMember]
        public bool VPOSPayLinkEnabled { get; set; }
        [DataMember]
        public bool VPOSManualEntryEnabled { get; set; }
        [DataMember]
        public bool VPOSForce3DSEnabled { get; set; }
        [DataMember]
        public bool VPOSRefundEnabled { get; set; }
        [DataMember]
        public bool VPOSQREnabled { get; set; }
        [DataMember]
        public bool VPOSNFCEnabled { get; set; }
        [DataMember]
        public bool VPOSVoidEnabled { get; set; }
        [DataMember]
        public bool VPOSVASEnabled { get; set; }
        [DataMember]
        public bool VPOSPrivoraServicesEnabled { get; set; }
        [DataMember]
        public bool VPOSIsPresent { get; set; }
    }
}
