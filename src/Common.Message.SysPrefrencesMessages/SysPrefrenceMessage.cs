/*
 * Data contracts for system-level operations: NPG and NPS login, checking whether NPS is connected
 * and logged in, reading and switching the system mode, and fetching or saving system preferences.
 * Several types add nothing to their base. The NPS login messages inherit the empty NPG ones, and
 * the external mode update extends the internal one with an HMac and a transaction time. A
 * nullable BankId appears on the mode and preference requests, so a call can name one bank or
 * leave it unset.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.SysPrefrencesMessages
{
    /// <summary>
    /// Inherits from NPGLoginRes, so any member added there appears in this reply too.
    /// </summary>
    [DataContract]
    public class NPSLoginRes : NPGLoginRes
    {
    }

    [DataContract]

    public class NPSLoginReq : NPGLoginReq
    {

    }
    [DataContract]
    public class GetNPSLoggedinStatusReq : TransformRequestBase
    {

    }

    [DataContract]
    public class GetNPSLoggedinStatusRes : TransformResponseBase
    {
        [DataMember]
        public bool IsConnected { get; set; }

        [DataMember]
        public bool IsLoggedIn { get; set; }
    }

    [DataContract]

    public class NPGLoginReq : TransformRequestBase
    {

    }

    [DataContract]
    public class NPGLoginRes : TransformResponseBase
    {

    }

    [DataContract]
    public class GetSystemModeReq : TransformRequestBase
    {
        [DataMember]
        public bool IsWindowsServices { get; set; }

        [DataMember]
        public long? BankId { get; set; }

        [DataMember]
        public bool GetAllBanksSettlementMode { get; set; }
    }

    [DataContract]
    public class GetSystemModeRes : TransformResponseBase
    {
        [DataMember]
        public bool IsMaintenanceMode { get; set; }

        [DataMember]
        public bool IsSettlementMode { get; set; }

        [DataMember]
        public bool IsRunningTransaction { get; set; }

        /// <summary>
        /// A list of per-bank entries, each with its own settlement flag, kept apart from the
        /// single IsSettlementMode above.
        /// </summary>
        [DataMember]
        public List<BankMode> BanksSettlementModes { get; set; }
    }

    /// <summary>
    /// Settlement state of one bank. Its bankId is nullable, like the BankId members on the
    /// requests.
    /// </summary>
    public class BankMode
    {
        public long? bankId { get; set; }

        public string bankName { get; set; }

        public bool IsSettlementMode { get; set; }
    }

    /// <summary>
    /// Derives from UpdateSystemModeReq, so it carries SystemModeValue and BankId as well as the
    /// HMac and TxnDateTime added here.
    /// </summary>
    [DataContract]
    public class UpdateSystemModeExternalReq : UpdateSystemModeReq
    {
        [DataMember]
        public string HMac { get; set; }

        [DataMember]
        public string TxnDateTime { get; set; }
    }

    [DataContract]
    public class UpdateSystemModeExternalRes : UpdateSystemModeRes
    {
    }

    [DataContract]
    public class UpdateSystemModeReq : TransformRequestBase
    {
        /// <summary>
        /// A single on/off flag. The request has no member that chooses between maintenance and
        /// settlement mode.
        /// </summary>
        [DataMember]
        public bool SystemModeValue { get; set; }

        [DataMember]
        public long? BankId { get; set; }
    }

    [DataContract]
    public class UpdateSystemModeRes : TransformResponseBase
    {
        
    }

    [DataContract]
    public class FetchSysPrefrenceRes : TransformResponseBase
    {
        [DataMember]
        public SystemPrefrence Prefrence { get; set; }
    }

    [DataContract]
    public class SaveSysPrefrenceRes : TransformResponseBase
    {
        [DataMember]
        public long SysPrefrenceId { get; set; }
    }

    [DataContract]
    public class SaveSysPrefrenceReq : TransformRequestBase
    {
        [DataMember]
        public SystemPrefrence SystemPrefrence { get; set; }
    }

    [DataContract]
    public class FetchSysPrefrenceReq : TransformRequestBase
    {
        /// <summary>
        /// Nullable, so the bank can be left unspecified.
        /// </summary>
        [DataMember]
        public long? BankId { get; set; }
    }
}
