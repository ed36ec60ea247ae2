/*
 * Two records for the approval pipeline: an error entry tied to a pipeline id, request date and
 * checker, and a search key that pairs an id with an action type.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class ApprovalPipelineErrors
    {
        /// <summary>
        /// These properties are not virtual, unlike those of SearchApprovalPipelineId below, so a
        /// subclass or runtime proxy cannot override them.
        /// </summary>
        public long Id { get; set; }
        public long PipelineId { get; set; }
        public DateTime RequestDate { get; set; }
        public int CheckerId { get; set; }
        public string MessageError { get; set; }
    }

    public class SearchApprovalPipelineId
    {
        public virtual long Id { get; set; }
        public virtual int ActionType { get; set; }
    }
}
