using System;
namespace Common.DbPropertyLayer
{
	/// <summary>
	/// Description of LoginTrialsDetails.
	/// </summary>
	public class LoginTrialsDetails
	{
		/// <summary>
		/// Gets or sets the Id.
		/// </summary>
		/// <value>The Id.</value>
		public virtual long Id { get; set; }
		/// <summary>
		/// Gets or sets the User Id.
		/// </summary>
		/// <value>The User Id.</value>
		public virtual int UserId { get; set; }
		/// <summary>
		/// Gets or sets the DateTime.
		/// </summary>
		/// <value>The DateTime.</value>
		public virtual DateTime DateTime { get; set; }
		/// <summary>
		/// Gets or sets the IpAddress.
		/// </summary>
		/// <value> The IpAddress .</value>
		public virtual string IpAddress { get; set; }
		
		/// <summary>
		/// Gets or sets the Notes.
		/// </summary>
		/// <value> The Notes .</value>
		public virtual string Notes { get; set; }
		/// <summary>
		/// A bool defaults to false, so a new record reads as not reset until set. DateTime is not
		/// nullable, so an unset value is DateTime.MinValue.
		/// </summary>
		public virtual bool IsUserReset { get; set; }
	}
}
