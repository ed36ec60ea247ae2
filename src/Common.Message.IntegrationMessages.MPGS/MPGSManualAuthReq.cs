/*
 * Carries an apiOperation with order, sourceOfFunds and transaction parts typed mAuthOrder,
 * mAuthSourceOfFunds and mAuthTransaction, which are apart from the pay request's types.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>An MPGS REST request body</summary>
    public class MPGSManualAuthReq : ExternalRequestBase
    {
        public string apiOperation { get; set; }
        public mAuthOrder order { get; set; }
        public mAuthSourceOfFunds sourceOfFunds { get; set; }
        public mAuthTransaction transaction { get; set; }
    }
}
