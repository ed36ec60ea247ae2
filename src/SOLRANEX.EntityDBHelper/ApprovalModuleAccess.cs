/*
 * Pairs a user id with a pipeline operation number.
 */
namespace SOLRANEX.EntityDBHelper
{
    public partial class ApprovalModuleAccess
    {
        public long Id { get; set; }
        public int PipelineOperation { get; set; }
        public int UserId { get; set; }
    }
}
