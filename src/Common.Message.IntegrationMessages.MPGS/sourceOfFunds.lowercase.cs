using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class sourceOfFunds
    {
        /// <summary>
        /// Distinct from SourceOfFunds by case alone; it has no type field.
        /// </summary>
        public provided provided { get; set; }
    }
}
