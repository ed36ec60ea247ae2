namespace Common.DbPropertyLayer
{
	/// <summary>
	/// Inherits every AuditactionLog member and adds the old and new value of one configuration
	/// parameter.
	/// </summary>
	public class AuditConfigurationChangeAction : AuditactionLog
	{
		/// <summary>
		/// get/set the OldValue
		/// </summary>
		public virtual string OldValue { get; set; }

		/// <summary>
		/// get/set the NewValue
		/// </summary>
		public virtual string NewValue { get; set; }

		/// <summary>
		/// get/set the ConfigurationProfileId
		/// </summary>
		public virtual int ConfigurationProfileId { get; set; }

		/// <summary>
		/// get/set the ParameterId
		/// </summary>
		public virtual int ParameterId { get; set; }
	}
}
