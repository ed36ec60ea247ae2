using System;
namespace Common.DbPropertyLayer
{
	/// <summary>
	/// TransactionMDRInformation class.
	/// </summary>
	public class TransactionMDRInformation
	{
		/// <summary>
		/// Gets/sets the MerchantMDRExpTemplateId.
		/// </summary>
		public long? MerchantMDRExpTemplateId { get; set; }
		/// <summary>
		/// Gets/sets the BinFrom.
		/// </summary>
		public int BinFrom { get; set; }
		/// <summary>
		/// Gets/sets the BinTo.
		/// </summary>
		public int BinTo { get; set; }
		/// <summary>
		/// Gets/sets the DateFrom.
		/// </summary>
		public DateTime? DateFrom { get; set; }
		/// <summary>
		/// Gets/sets the DateTo.
		/// </summary>
		public DateTime? DateTo { get; set; }
		/// <summary>
		/// Gets/sets the AmountFrom.
		/// </summary>
		public decimal? AmountFrom { get; set; }
		/// <summary>
		/// Gets/sets the AmountTo.
		/// </summary>
		public decimal? AmountTo { get; set; }
		/// <summary>
		/// Gets/sets the MDRValue.
		/// </summary>
		public decimal? MDRValue { get; set; }
		/// <summary>
		/// Gets/sets the MaxMDRLimits.
		/// </summary>
		public decimal? MaxMDRLimits { get; set; }
		/// <summary>
		/// Gets/sets the MinMDRLimits.
		/// </summary>
		public decimal? MinMDRLimits { get; set; }
		/// <summary>
		/// Gets/sets the MDRFlat.
		/// </summary>
		public decimal? MDRFlat { get; set; }
		/// <summary>
		/// Gets/sets the TahweelScheme.
		/// </summary>
		public string TahweelScheme { get; set; }
		/// <summary>
		/// Gets/sets the MDRCalculationMethod.
		/// </summary>
		public string MDRCalculationMethod { get; set; }
		/// <summary>
		/// Gets/sets the MDRCalculateValue.
		/// </summary>
		public decimal? MDRCalculateValue { get; set; }
		/// <summary>
		/// Gets/sets the AcqFees.
		/// </summary>
		public decimal? AcqFees { get; set; }
	}
}
