/*
 * Holds the fields of an EPG finalization step: the merchant's user name and password, the
 * customer, and the TransactionID it refers to.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.EPG
{
    /// <summary>Part of an EPG request</summary>
    public class EPGFinalization
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Customer { get; set; }
        public string TransactionID { get; set; }
    }
}
