using Common.Constants;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;

namespace SOLRANEX.MerchantManagement
{
    public class GetNewMerchantId : GetNewMerchantId<GetNewMerchantIdReq, GetNewMerchantIdRes>
    {
    }

    /// <summary>
    /// The next free merchant id of a bank, within the bank's range (configuration parameters MerchantIdsFrom and
    /// MerchantIdsTo): one above the highest that its merchants use or that another save has booked; it is booked.
    /// </summary>
    public class GetNewMerchantId<T, R> : TransformOperationBase<T, R>
        where T : GetNewMerchantIdReq, new()
        where R : GetNewMerchantIdRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            decimal from, to;
            // A parameter that is missing or does not parse leaves its bound at 0. With
            // MerchantIdsTo at 0, any booked id above 0 is refused below.
            decimal.TryParse(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MerchantIdsFrom, requestParameter.BankId), out from);
            decimal.TryParse(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MerchantIdsTo, requestParameter.BankId), out to);
            decimal merchantId = CacheManager.Instance.BookMerchantId(MerchantDBHelper.GetMaxMerchantId(requestParameter.BankId, from, to), from);
            // Only the upper bound is checked here; the lower bound is passed to BookMerchantId as
            // the starting point.
            if (merchantId > to)
                throw new SOLRANEXBusinessException(string.Format(BusinessExceptionConstants.InvalidMerchanyInterval, from, to));
            responseParameter.MerchantId = merchantId;
            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
