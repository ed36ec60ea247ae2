namespace Common.Constants
{
    /// <summary>Whether a logged request came from a terminal.</summary>
    public enum IsCubeRequest
    {
        NO = 0,
        YES = 1
    }
}
