/*
 * Request and response pair on the transform bases. The request carries an int BankId and
 * HostRefId, and the response returns one Boolean, isAttachedToMerchant.
 */
using Framework.Definitions;
using System;

namespace Common.Message.HostMessages
{
    using Framework = global::Framework;
	#region  ValidateHostWithMerchant

	public class ValidateHostWithMerchantReq : Framework.Definitions.Transform.TransformRequestBase
	{
		public int BankId { get; set; }

        public int HostRefId { get; set; }
    }

	public class ValidateHostWithMerchantRes : Framework.Definitions.Transform.TransformResponseBase
    {
        public Boolean isAttachedToMerchant { get; set; }
    }
	#endregion

}
