/*
 * Links a UserId to a PipelineOperation number, under its own long Id.
 */
namespace Common.DbPropertyLayer
{
	public class ApprovalModuleAccess
	{
		public virtual long Id {get; set;}
		public virtual int PipelineOperation {get; set;}
		public virtual int UserId {get; set;}
	}
}
