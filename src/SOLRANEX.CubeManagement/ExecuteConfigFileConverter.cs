/*
 * Fetches an XML configuration document from a caller-supplied URL and returns it converted to
 * JSON. BeforeExecute accepts only a non-empty absolute http or https URL; otherwise it puts an
 * error message and ActionCode "1" on the response and then throws. Execute then loads and
 * converts the document. On any failure it copies the exception message into the response, sets
 * ActionCode "1" and rethrows.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using System;
using System.Xml;

namespace SOLRANEX.CubeManagement
{
    public class ExecuteConfigFileConverter : ExecuteConfigFileConverter<ConfigFileConverterReq, ConfigFileConverterRes> { }

    public class ExecuteConfigFileConverter<T, R> : CubeOperationBase<T, R>
        where T : ConfigFileConverterReq, new()
        where R : ConfigFileConverterRes, new()
    {

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            bool isValidUrl = true;
            if (string.IsNullOrEmpty(requestParameter.ConfigXmlUrl))
                isValidUrl = false;

            else
            {
                // Validate whether the string is a valid URL and uses http or https
                bool validateUrlScheme = (Uri.TryCreate(requestParameter.ConfigXmlUrl, UriKind.Absolute, out Uri uriResult) &&
                                 (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps));
                // Relative URLs and other schemes such as file or ftp fail here.
                if (!validateUrlScheme)
                    isValidUrl = false;
            }

            if (!isValidUrl)
            {
                // The response fields are set before the throw so the caller still sees the error
                // text.
                responseParameter.Message = MwServerConstants.InvalidRequest;
                responseParameter.ActionCode = "1";
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
        }
        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {
                var cardToAccountXmlDoc = new XmlDocument();
                cardToAccountXmlDoc.XmlResolver = null;
                cardToAccountXmlDoc.Load(requestParameter.ConfigXmlUrl);
                // Json.NET maps elements to properties and attributes to names prefixed with @.
                string jsonText = JsonConvert.SerializeXmlNode(cardToAccountXmlDoc);
                responseParameter.JsonResponse = jsonText;
            }
            catch (Exception ex)
            {
                responseParameter.Message = ex.Message;
                responseParameter.ActionCode = "1";
                throw ex;
            }
        }
    }
}
