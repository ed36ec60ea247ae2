using System;
namespace Common.DbPropertyLayer
{
	/// <summary>
	/// Description of BankMDRTemplate.
	/// </summary>
	public class BankMDRTemplate
	{
		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>
		/// The id.
		/// </value>
		public virtual long Id { get; set; }


		/// <summary>
		/// Gets or sets the bankId.
		/// </summary>
		/// <value>
		/// The bank id.
		/// </value>
		public virtual long BankId { get; set; }

		/// <summary>
		/// Gets or sets the Template Name.
		/// </summary>
		/// <value>
		/// The Template name.
		/// </value>
		public virtual string TemplateName { get; set; }

		/// <summary>
		/// Gets or sets the IsDeleted.
		/// </summary>
		/// <value>
		/// The deleted flag.
		/// </value>
		public virtual bool IsDeleted { get; set; }

		/// <summary>
		/// Gets or sets the Create date.
		/// </summary>
		/// <value>
		/// The Create date.
		/// </value>
		public virtual DateTime CreateDate { get; set; }

		/// <summary>
		/// Gets or sets the update date.
		/// </summary>
		public virtual DateTime UpdateDate { get; set; }

	    /// <summary>
	    /// TerminalType Id
	    /// </summary>
		public virtual int TerminalTypeId { get; set; }
	}
}
