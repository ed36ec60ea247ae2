using System.Globalization;
using System.Text;

namespace MeezaDigitalIntegrationAdapter.QRParser
{
    /// <summary>
    /// Composes the text of a merchant-presented EMV QR code: each field as tag (2 digits), length (2 digits) and
    /// value, in tag order; the Visa account in tag 02, the Meeza Digital account template in tag 26 (00 network,
    /// 01 merchant id), the additional data in tag 62, and the CRC-16/CCITT of the whole in tag 63.
    /// </summary>
    public static class Parser
    {
        public static string ComposeQRISO(QRData qrData, bool withCrc)
        {
            var qr = new StringBuilder();
            Append(qr, "00", qrData.PayloadFormatIndicator);
            Append(qr, "01", qrData.PointOfInitiationMethod);
            Append(qr, "02", qrData.MVisaAccountInformation?.PAN);
            if (qrData.MerchantAccountTahweelInfo != null)
            {
                var template = new StringBuilder();
                Append(template, "00", qrData.MerchantAccountTahweelInfo.NetworkID);
                Append(template, "01", qrData.MerchantAccountTahweelInfo.MerchantID);
                Append(qr, "26", template.ToString());
            }
            Append(qr, "52", qrData.MerchantCategoryCode);
            Append(qr, "53", qrData.TransactionCurrency);
            Append(qr, "54", qrData.TransactionAmount);
            Append(qr, "58", qrData.CountryCode);
            Append(qr, "59", qrData.MerchantName);
            Append(qr, "60", qrData.MerchantCity);
            if (qrData.AdditionalDataFieldTemplate != null)
            {
                var additional = new StringBuilder();
                Append(additional, "01", qrData.AdditionalDataFieldTemplate.BillNumber);
                Append(additional, "03", qrData.AdditionalDataFieldTemplate.StoreLabel);
                Append(additional, "07", qrData.AdditionalDataFieldTemplate.TerminalLabel);
                Append(qr, "62", additional.ToString());
            }
            if (withCrc)
            {
                qr.Append("6304");
                qr.Append(Crc16(qr.ToString()).ToString("X4", CultureInfo.InvariantCulture));
            }
            return qr.ToString();
        }

        private static void Append(StringBuilder qr, string tag, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            qr.Append(tag).Append(value.Length.ToString("D2", CultureInfo.InvariantCulture)).Append(value);
        }

        /// <summary>CRC-16/CCITT-FALSE (polynomial 1021, initial FFFF) of the UTF-8 bytes of the text.</summary>
        private static int Crc16(string text)
        {
            int crc = 0xFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(text))
            {
                crc ^= b << 8;
                for (int i = 0; i < 8; i++)
                    crc = (crc & 0x8000) != 0 ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
            }
            return crc;
        }
    }
}
