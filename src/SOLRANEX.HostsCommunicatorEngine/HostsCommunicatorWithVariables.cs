using Common.DbPropertyLayer;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>
    /// A host as one call uses it: the host's settings with the call's state, and the API user and keys of the hosts
    /// that need them (MoMo Pay), taken from the host's row.
    /// </summary>
    public class HostsCommunicatorWithVariables : HostsCommunicator
    {
        public HostsCommunicatorWithVariables()
        {
        }

        public HostsCommunicatorWithVariables(Host host)
            : base(host)
        {
        }

        /// <summary>
        /// Calls base.Load first so the common settings are set, then adds the API user and the
        /// MoMo Pay keys.
        /// </summary>
        public override void Load(Host host)
        {
            base.Load(host);
            APIUserId = host.APIUserId;
            APIUserPassword = host.APIUserPassword;
            MoMoPayTargetEnvironment = host.MomoPayTargetEnvironment;
            MomoPayCollectionPrimaryKey = host.MomoPayCollectionPrimaryKey;
            MomoPayDisbursmentPrimaryKey = host.MomoPayDisbursmentPrimaryKey;
            MomoPayRemittancesPrimaryKey = host.MomoPayRemittancesPrimaryKey;
            MomoPayDisbursementWithNewCapabilitiesPrimaryKey = host.MomoPayDisbursementWithNewCapabilitiesPrimaryKey;
            CollectionWithNewCapabilitiesPrimaryKey = host.CollectionWithNewCapabilitiesPrimaryKey;
        }

        public string APIUserId { get; set; }
        public string APIUserPassword { get; set; }
        /// <summary>
        /// APIReferenceId, APIKey and MoMoPayAPIToken are not read from the row; the call sets
        /// them.
        /// </summary>
        public string APIReferenceId { get; set; }
        public string APIKey { get; set; }
        public string MoMoPayAPIToken { get; set; }
        public string MoMoPayTargetEnvironment { get; set; }
        public string MomoPayCollectionPrimaryKey { get; set; }
        public string MomoPayDisbursmentPrimaryKey { get; set; }
        public string MomoPayRemittancesPrimaryKey { get; set; }
        public string MomoPayDisbursementWithNewCapabilitiesPrimaryKey { get; set; }
        public string CollectionWithNewCapabilitiesPrimaryKey { get; set; }
    }
}
