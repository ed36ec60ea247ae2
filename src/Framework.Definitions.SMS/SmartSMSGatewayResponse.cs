/*
 * Response shape with a version holder, a data object carrying a status string, and a list of
 * errors that each have a code, title and detail.
 */
using System.Collections.Generic;

namespace Framework.Definitions.SMS
{
    public class SmartSMSGatewayResponse
    {
        public Jsonapi jsonapi { get; set; }
        public Data data { get; set; }
        public List<Error> errors { get; set; }
    }

    public class Jsonapi
    {
        public string version { get; set; }
    }

    /// <summary>
    /// Inside Framework.Definitions.SMS the simple name Data resolves to this type before
    /// Framework.Definitions.Data.
    /// </summary>
    public class Data
    {
        public string status { get; set; }
    }

    public class Error
    {
        public int code { get; set; }
        public string title { get; set; }
        public string detail { get; set; }
    }
}
