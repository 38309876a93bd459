// Stands in for the company's device-data web service (SOAP 1.1, contract IDeviceData in
// http://tempuri.org/, operation GetDetailsByIMEINo). The device id is looked up in devices.json
// ({"<device id>": {DeviceDetails members}}, read on every call); the string "@self" in it becomes
// this server's base URL. A known device gets a WcfService1.DeviceDetails written by
// DataContractSerializer (the same contract file the app deserialises with); an unknown one gets a
// nil result.
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using WcfService1;

namespace StubServer
{
    internal sealed class DeviceService
    {
        internal const string Action = "http://tempuri.org/IDeviceData/GetDetailsByIMEINo";
        const string Tempuri = "http://tempuri.org/";
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";

        readonly string devicesFile;
        readonly Func<string> selfUrl;

        internal DeviceService(string devicesFile, Func<string> selfUrl)
        {
            this.devicesFile = devicesFile;
            this.selfUrl = selfUrl;
        }

        /// <summary>Answers one SOAP request: (HTTP status, envelope).</summary>
        internal (int Status, string Body) Handle(string soapAction, string requestXml)
        {
            string imei;
            try
            {
                if (!string.IsNullOrEmpty(soapAction) && soapAction.Trim('"') != Action)
                    return Fault("Unknown action " + soapAction);
                imei = XDocument.Parse(requestXml).Descendants(XName.Get("IMEINo", Tempuri)).FirstOrDefault()?.Value;
                if (imei == null) return Fault("The request has no IMEINo.");
            }
            catch (XmlException ex) { return Fault(ex.Message); }

            DeviceDetails details = Lookup(imei.Trim());
            return (200, Envelope(w =>
            {
                w.WriteStartElement("GetDetailsByIMEINoResponse", Tempuri);
                if (details == null)
                {
                    w.WriteStartElement("GetDetailsByIMEINoResult", Tempuri);
                    w.WriteAttributeString("i", "nil", XsiNs, "true");
                    w.WriteEndElement();
                }
                else
                    new DataContractSerializer(typeof(DeviceDetails), "GetDetailsByIMEINoResult", Tempuri).WriteObject(w, details);
                w.WriteEndElement();
            }));
        }

        DeviceDetails Lookup(string imei)
        {
            JObject devices = JObject.Parse(File.ReadAllText(devicesFile));
            if (!(devices[imei] is JObject d)) return null;
            d = (JObject)d.DeepClone();
            foreach (JValue v in d.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.String))
                v.Value = ((string)v.Value).Replace("@self", selfUrl());
            return d.ToObject<DeviceDetails>();
        }

        static (int, string) Fault(string message) => (500, Envelope(w =>
        {
            w.WriteStartElement("s", "Fault", SoapNs);
            w.WriteElementString("faultcode", "s:Client");
            w.WriteElementString("faultstring", message);
            w.WriteEndElement();
        }));

        static string Envelope(Action<XmlWriter> body)
        {
            var sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("s", "Envelope", SoapNs);
                w.WriteStartElement("s", "Body", SoapNs);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return sb.ToString();
        }
    }
}
