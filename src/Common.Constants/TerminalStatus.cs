namespace Common.Constants
{
    /// <summary>
    /// States of a terminal (Terminal.Status).
    /// </summary>
    public enum TerminalStatus
    {
        Inactive = 0,
        Active = 1,
        Enabled = 1,
        Pending = 2,
        Disabled = 3,
        Locked = 4
    }
}
