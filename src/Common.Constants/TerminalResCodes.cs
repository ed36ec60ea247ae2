namespace Common.Constants
{
    /// <summary>The response codes a terminal gets for its keep-alive and login (RespCode).</summary>
    public static class TerminalResCodes
    {
        public const string RC00 = "00";
        public const string RC02 = "02";
        public const string RC05 = "05";
        public const int General_Error = 96;
    }
}
