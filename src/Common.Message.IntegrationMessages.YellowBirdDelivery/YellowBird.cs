/*
 * Carries, in PascalCase, every field that the YellowBird request types declare: country, vehicle,
 * contacts, package details, origin, destination, position and request id. One internal object
 * plus the inherited action can therefore feed any of those calls. The response adds a ResponseStr
 * string beside lower-case message and status.
 */
namespace Common.Message.IntegrationMessages.YellowBirdDelivery {

    public class YellowBirdDeliveryInternalReq : SharedReq
    {
        public string CountryCode { get; set; }
        public string VehicleType { get; set; }
        public PickUpContactInfo PickUpContactInfo { get; set; }
        public DropOffContactInfo DropOffContactInfo { get; set; }
        public string DeliveryInstructions { get; set; }
        public string PackageWeight { get; set; }
        public string PackageDescription { get; set; }
        public string Origin { get; set; }
        public string Destination { get; set; }
        public string Position { get; set; }
        public string RequestID { get; set; }
    }

    public class YellowBirdDeliveryExternalRes : ExternalResponseBase
    {
        public string ResponseStr { get; set; }
        public string message { get; set; }
        public string status { get; set; }
    }

}
