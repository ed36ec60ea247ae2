using System;
using System.Runtime.Serialization;

namespace Common.DbPropertyLayer
{
	/// <summary>
	/// DataContract with DataMember on each member makes the data contract serializer include all
	/// four, UserPassword among them.
	/// </summary>
	[DataContract]
	public class UserPasswordHistory
	{
		public UserPasswordHistory()
		{
		}

		/// <summary>
		/// Id
		/// </summary>
		[DataMember]
		public virtual long Id { get; set; }

		/// <summary>
		/// UserId
		/// </summary>
		[DataMember]
		public virtual int UserId { get; set; }

		/// <summary>
		/// ChangeDate
		/// </summary>
		[DataMember]
		public virtual DateTime ChangeDate { get; set; }

		/// <summary>
		/// UserPassword
		/// </summary>
		[DataMember]
		public virtual string UserPassword { get; set; }


	}
}
