namespace Common.Constants
{
    /// <summary>How the card was read at the terminal.</summary>
    public enum EntryMode
    {
        Manual = 1,
        Swiped = 2,
        EMV = 5,
        ContactlessM = 7
    }
}
