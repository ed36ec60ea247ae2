/*
 * Request and response wrappers whose ToString yields their wire text: the ISO string for ISO
 * messages, and &-joined key=value pairs or items for MiGS HTTP exchanges.
 */
namespace Common.Message.IntegrationMessages {

    using Newtonsoft.Json;

    public class IsoMessageReq : ExternalRequestBase
    {
        public byte[] MessageBuffer { get; set; }
        public string ISO { get; set; }
        /// <summary>
        /// Returns ISO only, so MessageBuffer is not reflected in the text.
        /// </summary>
        public override string ToString()
        {
            return ISO;
        }
    }

    public class MiGSHttpReq : ExternalRequestBase
    {
        public System.Collections.Generic.Dictionary<string, string> MiGSRequest { get; set; }

        /// <summary>
        /// Appends key=value&amp; for each entry whose value is not null or whitespace, then trims
        /// &amp; from both ends. For example, {a:"1", b:" ", c:"x"} gives "a=1&amp;c=x". Values are
        /// not URL-encoded.
        /// </summary>
        public override string ToString()
        {
            string retval = string.Empty;
            if (this.MiGSRequest != null && this.MiGSRequest.Count > 0)
            {
                foreach (var dic in MiGSRequest)
                {
                    if (dic.Value != null && !string.IsNullOrWhiteSpace(dic.Value))
                    {
                        retval += string.Format("{0}={1}&", dic.Key, dic.Value);
                    }
                }
            }
            return retval.Trim(new char[] { '&' });
        }
    }

    public class MiGSHttpRes : ExternalResponseBase
    {
        public string[] MiGSResponse { get; set; }

        /// <summary>
        /// Joins the items with &amp;, so ["x=1","y=2"] gives "x=1&amp;y=2", and a null or empty
        /// array gives an empty string.
        /// </summary>
        public override string ToString()
        {
            string retval = string.Empty;
            if (this.MiGSResponse != null && this.MiGSResponse.Length != 0)
            {
                foreach (var item in MiGSResponse)
                {
                    retval += string.Format("{0}&", item);
                }
            }
            return retval.Trim(new char[] { '&' });
        }
    }
}
