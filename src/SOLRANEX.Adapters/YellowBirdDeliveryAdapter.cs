/*
 * Builds the outgoing request for one delivery-service call from the transaction's additional
 * data. The override picks a request type by the numeric TransactionTypeId and copies matching
 * fields from a YellowBirdDeliveryInternalReq into it. TransactionTypeId and AdditionalData come
 * from the HTTPMessagesAdapter base, so they must be set before conversion runs.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message;
using Common.Message.CubeMessages;
using Common.Message.IntegrationMessages;
using Common.Message.IntegrationMessages.YellowBirdDelivery;
using SOLRANEX.TransactionProcess.InternalPipelines.Contracts.Adapters;
using Common.Message.IntegrationMessages.UPG;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;

namespace SOLRANEX.Adapters
{
    public class YellowBirdDeliveryAdapter : HTTPMessagesAdapter
    {
        /// <summary>
        /// Returns one of five request types; every branch copies action, and the other fields
        /// depend on the call.
        /// </summary>
        public override ExternalRequestBase ConvertToExternalRequest(ExecuteTransactionReq internalRequest, MessageFormat format)
        {
            // With no additional data an empty object is used, so the request carries default
            // field values instead of failing; a non-null value of another type throws
            // InvalidCastException here.
            YellowBirdDeliveryInternalReq extData = (AdditionalData != null
                ? (YellowBirdDeliveryInternalReq)AdditionalData : new YellowBirdDeliveryInternalReq());

            if (TransactionTypeId == (int)TransactionTypesE.PlaceDelivery)
            {

                // Placing a delivery sends both contact records, country and vehicle, but no
                // coordinates.
                DeliveryReq deliveryReq = new DeliveryReq
                {
                    action = extData.action,
                    countryCode = extData.CountryCode,
                    dropOffContactInfo = extData.DropOffContactInfo,
                    pickUpContactInfo = extData.PickUpContactInfo,
                    vehicleType = extData.VehicleType
                };

                return deliveryReq;
            }
            else if (TransactionTypeId == (int)TransactionTypesE.PriceEstimation)
            {
                // Estimation sends origin and destination instead of contact info.
                PriceEstimationReq priceEstimationReq = new PriceEstimationReq
                {
                    action = extData.action,
                    countryCode = extData.CountryCode,
                    destination = extData.Destination,
                    origin = extData.Origin,
                    vehicleType = extData.VehicleType
                };
                return priceEstimationReq;
            }
            else if (TransactionTypeId == (int)TransactionTypesE.NearestDriver)
            {
                // Finding the nearest driver sends a single position.
                NearestDriverDistanceReq nearestDriverDistanceReq = new NearestDriverDistanceReq
                {
                    action = extData.action,
                    countryCode = extData.CountryCode,
                    position = extData.Position,
                    vehicleType = extData.VehicleType
                };
                return nearestDriverDistanceReq;
            }
            else if (TransactionTypeId == (int)TransactionTypesE.CurrentRequestStatus)
            {
                // Status and driver-location calls carry only the action and an existing request
                // ID.
                CurrentRequestStatusReq requestStatusReq = new CurrentRequestStatusReq()
                {
                    action = extData.action,
                    requestID = extData.RequestID
                };
                return requestStatusReq;
            }
            else if (TransactionTypeId == (int)TransactionTypesE.DriverLocationCall)
            {
                DriverLocationCallReq driverLocationCallReq = new DriverLocationCallReq
                {
                    action = extData.action,
                    requestID = extData.RequestID
                };
                return driverLocationCallReq;
            }

            // Any other transaction type yields null, so the caller gets no request object.
            return null;
        }
    }
}
