namespace Common.Constants
{
    /// <summary>Ids of the master bank hosts of the card gateways (BankHosts.HostId).</summary>
    public enum BankHostList
    {
        MiGS = 1,
        MPGS = 2
    }
}
