namespace Common.DbPropertyLayer
{
	/// <summary>
	/// TerminalWithType class
	/// </summary>
	public class TerminalWithType
	{
		/// <summary>
		/// Gets/sets the NodeId.
		/// </summary>
		/// <value>
		/// The node id.
		/// </value>
		public string NodeId { get; set; }
		/// <summary>
		/// Gets/sets the TerminalId.
		/// </summary>
		public string TerminalId { get; set; }
		/// <summary>
		/// Gets/sets the TerminalName.
		/// </summary>
		public string TerminalName { get; set; }
		/// <summary>
		/// Gets/sets the TerminalTypeName.
		/// </summary>
		public string TerminalTypeName { get; set; }
		/// <summary>
		/// Gets/sets the IsCardEnabled.
		/// </summary>
		public bool IsCardEnabled { get; set; }
	}

}
