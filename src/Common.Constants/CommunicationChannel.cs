namespace Common.Constants
{
    /// <summary>The side a communication log's message came from: the server's own hosts.</summary>
    public enum CommunicationChannel
    {
        Server = 1
    }
}
