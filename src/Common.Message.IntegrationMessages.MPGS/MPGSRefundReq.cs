/*
 * Holds an apiOperation with a RefundTransaction whose amount is a decimal, unlike the string
 * amounts in the other bodies here.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>An MPGS REST request body</summary>
    public class MPGSRefundReq : ExternalRequestBase
    {
        public string apiOperation { get; set; }
        public RefundTransaction transaction { get; set; }
    }
}
