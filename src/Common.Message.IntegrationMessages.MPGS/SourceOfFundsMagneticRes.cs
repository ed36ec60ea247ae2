/*
 * Reads back the provided card data using the same Provided type as the requests.
 */
namespace Common.Message.IntegrationMessages.MPGS
{
    public class SourceOfFundsMagneticRes
    {
        public Provided provided { get; set; }
    }
}
