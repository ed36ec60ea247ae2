/*
 * Gives an upload's states the values 1 to 4 and leaves 0 without a name.
 */
namespace Common.Constants
{
    public enum BulkUploadStatus
    {
        ReadFile = 1,
        CreatingOrders = 2,
        Completed = 3,
        Failed = 4
    }
}
