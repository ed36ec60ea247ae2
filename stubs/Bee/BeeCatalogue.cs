// Stands in for the BEE biller host: its billers, their services and the inputs each service asks for, under one list
// version. A ServicesList request with the BEE login answers the whole list to a terminal whose version is older, and
// the version alone to one that is up to date; a wrong login is refused (status 1), as is any other action (status 2).
using System.Linq;
using System.Xml.Linq;

namespace Stubs.Bee
{
    public class BeeCatalogue
    {
        private readonly string login;
        private readonly string password;

        public BeeCatalogue(string login, string password, string version)
        {
            this.login = login;
            this.password = password;
            Version = version;
        }

        /// <summary>The version of the service list.</summary>
        public string Version { get; set; }

        public XElement Answer(XElement request)
        {
            if ((string)request.Element("login") != login || (string)request.Element("password") != password)
                return Response("1", "Invalid login");
            if ((string)request.Attribute("action") != "ServicesList")
                return Response("2", "Unknown action " + (string)request.Attribute("action"));

            string terminalVersion = (string)request.Element("data")?.Element("serviceVersion");
            var response = Response("0", terminalVersion == Version ? "Up to date" : "Service list");
            var data = new XElement("data", new XElement("serviceVersion", Version));
            if (terminalVersion != Version)
                data.Add(ServiceList());
            response.Add(data);
            return response;
        }

        private XElement Response(string status, string text)
        {
            return new XElement("Response", new XElement("status", status), new XElement("statusText", text), new XElement("ListVersion", Version));
        }

        private static XElement[] ServiceList()
        {
            var providers = new[] { ("1", "1", "Electricity North"), ("1", "2", "Water Company"), ("2", "3", "Mobile Telecom") };
            var services = new[] { ("1", "1001", "Electricity bill", "V"), ("2", "2001", "Water bill", "V"), ("3", "3001", "Mobile recharge 10", "F") };
            return new[]
            {
                new XElement("providerGroupList",
                    new XElement("providerGroup", new XElement("id", "1"), new XElement("name", "Utilities")),
                    new XElement("providerGroup", new XElement("id", "2"), new XElement("name", "Telecom"))),
                new XElement("providerList", providers.Select(p => new XElement("provider",
                    new XElement("providerGroupId", p.Item1), new XElement("id", p.Item2), new XElement("name", p.Item3)))),
                new XElement("serviceList", services.Select(s => new XElement("service",
                    new XElement("providerId", s.Item1), new XElement("accountId", s.Item2), new XElement("name", s.Item3),
                    new XElement("priceType", s.Item4), new XElement("serviceValue", s.Item4 == "F" ? "10.00" : "0"),
                    new XElement("minValue", "1.00"), new XElement("maxValue", "5000.00")))),
                new XElement("serviceChargeList", services.Select(s => new XElement("serviceCharge",
                    new XElement("accountId", s.Item2), new XElement("fromValue", "0"), new XElement("toValue", "5000.00"),
                    new XElement("scValue", "1.50"), new XElement("scValueType", "F")))),
                new XElement("serviceInputParameterList", services.Select(s => new XElement("serviceInputParameter",
                    new XElement("serviceAccountId", s.Item2), new XElement("id", "1"),
                    new XElement("name", s.Item4 == "F" ? "Mobile number" : "Subscriber number"), new XElement("position", "1"),
                    new XElement("visible", "true"), new XElement("required", "true"), new XElement("type", "N"),
                    new XElement("isClientId", "true"), new XElement("minLength", "6"), new XElement("maxLength", "11"))))
            };
        }
    }
}
