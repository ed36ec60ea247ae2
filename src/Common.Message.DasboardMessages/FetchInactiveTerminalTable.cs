/*
 * Response-only message on the transform response base that returns a list of TerminalActvity
 * records under data-contract serialization.
 */
using Common.DbPropertyLayer;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common.Message.DasboardMessages
{
    using Framework = global::Framework;
	#region FetchInactiveTerminalTable

	[DataContract]
	public class FetchInactiveTerminalTableRes : Framework.Definitions.Transform.TransformResponseBase
	{
		[DataMember]
		public List<TerminalActvity> Terminals { get; set; }
	}
	#endregion
    
}
