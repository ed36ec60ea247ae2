using System.Collections.Generic;

namespace Common.Message.IntegrationMessages.CyberSource
{
    /// <summary>The applications (services such as ics_auth) a CyberSource transaction ran through.</summary>
    public class ApplicationInformation
    {
        /// <summary>
        /// Null when not set, so check it before iterating.
        /// </summary>
        public List<ApplicationSummary> applications { get; set; }
    }
}
