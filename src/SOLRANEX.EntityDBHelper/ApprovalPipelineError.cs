/*
 * Logs an error message raised for a pipeline when a checker acted on it, with the request date
 * and that checker's profile.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class ApprovalPipelineError
    {
        public long Id { get; set; }
        public long PipelineId { get; set; }
        public DateTime RequestDate { get; set; }
        public int CheckerId { get; set; }
        public string MessageError { get; set; }

        public virtual ApprovalPipeline ApprovalPipeline { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
