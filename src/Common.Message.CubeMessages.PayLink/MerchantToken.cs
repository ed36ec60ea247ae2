/*
 * A plain pair of MID and TID strings with no serialization attributes.
 */
namespace Common.Message.CubeMessages.PayLink
{
   public class MerchantToken
    {
        public string MID { get; set; }
        public string TID { get; set; }
    }
}
