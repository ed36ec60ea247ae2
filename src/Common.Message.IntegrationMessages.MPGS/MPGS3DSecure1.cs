using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class MPGS3DSecure1
    {
        /// <summary>
        /// Both codes are strings passed through as received; no values are checked here.
        /// </summary>
        public string veResEnrolled { get; set; }
        public string paResStatus { get; set; }
    }
}
