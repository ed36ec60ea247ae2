using System;

namespace Common.DbPropertyLayer
{
	/// <summary>
	/// UPG Account Data
	/// </summary>
	public class UPGAccountData
	{
		/// <summary>
		/// Id
		/// </summary>
		public virtual long Id { get; set; }
		/// <summary>
		/// UPG Merchant Id
		/// </summary>
		public virtual long UPGMerchantId { get; set; }
		/// <summary>
		/// SecretKey
		/// </summary>
		public virtual string SecretKey { get; set; }
		/// <summary>
		/// SecureKeyForUPG
		/// </summary>
		public virtual string SecureKeyForUPG { get; set; }
		/// <summary>
		/// Web Terminal Id
		/// </summary>
		public virtual string WebTerminalId { get; set; }
		/// <summary>
		/// Merchant Id Tahweel
		/// </summary>
		public virtual string MerchantIdTahweel { get; set; }
		/// <summary>
		/// Digital QR Terminal Id
		/// </summary>
		public virtual string DigitalQRTerminalId { get; set; }

		/// <summary>
		/// isMVisa Enabled
		/// </summary>
		public virtual bool IsmVisaEnabled { get; set; }

		/// <summary>
		/// is Meeza Digital Enabled
		/// </summary>
		public virtual bool IsMeezaDigitalEnabled { get; set; }
		/// <summary>
		/// IsDigital QR
		/// </summary>
		public virtual bool IsDigitalQR { get; set; }

		/// <summary>
		/// IsDeleted
		/// </summary>
		public virtual bool IsDeleted { get; set; }
		/// <summary>
		/// Creation Date
		/// </summary>
		public virtual DateTime? CreationDate { get; set; }
	}
}
