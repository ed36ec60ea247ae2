using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class mAuthSourceOfFunds
    {
        public mAuthProvided provided { get; set; }
        /// <summary>
        /// type is serialized after provided, the reverse of the other sourceOfFunds classes.
        /// </summary>
        public string type { get; set; }
    }
}
