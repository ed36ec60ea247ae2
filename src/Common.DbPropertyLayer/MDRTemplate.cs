namespace Common.DbPropertyLayer
{
	/// <summary>
	/// Description of MDRTemplate.
	/// </summary>
	public class MDRTemplate
	{
		/// <summary>
		/// Gets or sets the Id.
		/// </summary>
		public virtual long Id { get; set; }

		/// <summary>
		/// Gets or sets the BankMDRTemplateId.
		/// </summary>
		public virtual long BankMDRTemplateId { get; set; }


		/// <summary>
		/// Gets or sets the ChanelId.
		/// </summary>
		public virtual int ChanelId { get; set; }

		/// <summary>
		/// Gets or sets the IsBinRule.
		/// </summary>
		public virtual bool IsBinRule { get; set; }


		/// <summary>
		/// Gets or sets the IsSeasonalRule.
		/// </summary>
		public virtual bool IsSeasonalRule { get; set; }

		/// <summary>
		/// Gets or sets the IsAmountRule.
		/// </summary>
		public virtual bool IsAmountRule { get; set; }

		/// <summary>
		/// Gets or sets the IsMIDRule.
		/// </summary>
		public virtual bool IsMIDRule { get; set; }

		/// <summary>
		/// Gets or sets the IsInstallment.
		/// </summary>
		public virtual bool IsInstallment { get; set; }

		/// <summary>
		/// Gets or sets the IsMCCRule.
		/// </summary>
		public virtual bool IsMCCRule { get; set; }

		/// <summary>
		/// Gets or sets the RuleOrder.
		/// </summary>
		public virtual string RuleOrder { get; set; }
	}
}
