namespace Common.Constants
{
    /// <summary>
    /// Ids of the terminal types, as TerminalTypes, under the names of the virtual terminals.
    /// </summary>
    public enum TerminalTypeEnum
    {
        VirtualTerminal = 103,
        DigQR = 104,
        mVisaTerminal = 107
    }
}
