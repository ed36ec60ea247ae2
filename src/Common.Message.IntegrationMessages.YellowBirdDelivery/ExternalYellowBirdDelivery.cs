/*
 * Request and response pairs for calls to the YellowBird delivery service: price estimation,
 * delivery, request status, driver location and nearest-driver distance. Each request inherits the
 * action code from SharedReq. Each response inherits message and status from SharedRes, plus
 * RoutingResult through ExternalResponseBase. Every value, including distances, fees, weights and
 * coordinates, is a string, so callers format and parse numbers themselves. The two contact types
 * describe the pickup and drop-off parties inside a DeliveryReq.
 */
namespace Common.Message.IntegrationMessages.YellowBirdDelivery {
    public class SharedReq : ExternalRequestBase
    {
        /// <summary>
        ///  EST OR CRT OR CUST OR LOC OR CANC
        /// </summary>
        public string action { get; set; }
    }

    public class SharedRes : ExternalResponseBase
    {
        /// <summary>
        ///  error message from delivery service if any
        /// </summary>
        public string message { get; set; }

        /// <summary>
        ///  include the HTTP status code of the response
        /// </summary>
        public string status { get; set; }
    }

    public class PriceEstimationReq : SharedReq
    {
        public string countryCode { get; set; }
        public string vehicleType { get; set; }
        public string origin { get; set; }
        public string destination { get; set; }
    }

    public class PriceEstimationRes : SharedRes
    {
        public string estimatedDistance { get; set; }
        public string estimatedDuration { get; set; }
        public string currency { get; set; }
        public string estimatedFee { get; set; }
    }

    public class DeliveryReq : SharedReq
    {
        public string countryCode { get; set; }
        public string vehicleType { get; set; }
        /// <summary>
        /// The pickup and drop-off contacts use separate types that declare the same fields, apart
        /// from the casing of two names.
        /// </summary>
        public PickUpContactInfo pickUpContactInfo { get; set; }
        public DropOffContactInfo dropOffContactInfo { get; set; }
        public string deliveryInstructions { get; set; }
        public string packageWeight { get; set; }
        public string packageDescription { get; set; }
    }

    public class DeliveryRes : SharedRes
    {
        public string estimatedDistance { get; set; }
        public string estimatedDuration { get; set; }
        public string estimatedFee { get; set; }
        /// <summary>
        /// requestID here has the same name as the field that CurrentRequestStatusReq and
        /// DriverLocationCallReq send.
        /// </summary>
        public string requestID { get; set; }
        public string currency { get; set; }
    }

    public class PickUpContactInfo
    {
        public string fullName { get; set; }
        public string phoneNumber { get; set; }
        public string countryCode { get; set; }
        public string email { get; set; }
        public string gender { get; set; }
        public string description { get; set; }
        public string addressLatLng { get; set; }
        public string addressLabel { get; set; }
        public string city { get; set; }
        public string building { get; set; }
        public string plotNumber { get; set; }
    }

    public class DropOffContactInfo
    {
        public string fullName { get; set; }
        public string phoneNumber { get; set; }
        /// <summary>
        /// countrycode and addresslabel are lower case here but countryCode and addressLabel in
        /// PickUpContactInfo, so a case-sensitive name mapping gives the two types different keys
        /// for the same field.
        /// </summary>
        public string countrycode { get; set; }
        public string email { get; set; }
        public string gender { get; set; }
        public string description { get; set; }
        public string addressLatLng { get; set; }
        public string addresslabel { get; set; }
        public string city { get; set; }
        public string building { get; set; }
        public string plotNumber { get; set; }
    }

    public class CurrentRequestStatusReq : SharedReq
    {
        public string requestID { get; set; }
    }

    /// <summary>
    /// Beyond the inherited message and status, this reply carries only requestID.
    /// </summary>
    public class CurrentRequestStatusRes : SharedRes
    {
        public string requestID { get; set; }
    }

    public class DriverLocationCallReq : SharedReq
    {
        public string requestID { get; set; }
    }

    public class DriverLocationCallRes : SharedRes
    {
        /// <summary>
        /// position is a single string, as in NearestDriverDistanceReq, rather than separate
        /// latitude and longitude values.
        /// </summary>
        public string position { get; set; }
        public string name { get; set; }
        public string phone { get; set; }
        public string drivingStatus { get; set; }
        public string serialNumber { get; set; }
        public string profilePictureUrl { get; set; }
    }

    public class NearestDriverDistanceReq : SharedReq
    {
        public string countryCode { get; set; }
        public string vehicleType { get; set; }
        public string position { get; set; }
    }

    public class NearestDriverDistanceRes : SharedRes
    {
        public string distance { get; set; }
    }
}
