/*
 * Serves stored WSDL and XSD files from a folder through a WCF web operation. Invoke takes the
 * name and extension inputs and calls Metadata, which maps them to a file below the folder. Paths
 * that resolve outside the folder get a 403 reply; other files are returned after RenameXsd
 * rewrites them. RenameXsd points each schema include and import at the GetMetadata URL under the
 * base address, removes an xml-stylesheet instruction, and puts the local machine name into the
 * service port address. Only synchronous calls are supported.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace ProjectBase.WCF.Behavior
{
    /// <summary>
    /// Metadata invoker for download metadata.
    /// </summary>
    internal class MetadataInvoker : IOperationInvoker
    {
        /// <summary>
        /// Prefix placed before "/GetMetadata" in rewritten schema locations; path is the folder
        /// the files are read from.
        /// </summary>
        private string metadataBaseAddress;
        private string path;

        public MetadataInvoker(string metadataBaseAddress, string path)
        {
            this.metadataBaseAddress = metadataBaseAddress;
            this.path = path;
        }

        public object[] AllocateInputs()
        {
            // Invoke reads slot 0 as the file name and slot 1 as the extension.
            return new object[2];
        }

        public object Invoke(object instance, object[] inputs, out object[] outputs)
        {
            // There are no out parameters; the stream is returned as the operation result.
            outputs = new object[0];

            return Metadata(inputs[0].ToString(), inputs[1].ToString());
        }

        public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
        {
            throw new NotSupportedException();
        }

        public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public bool IsSynchronous
        {
            get { return true; }
        }

        public Stream Metadata(string name, string extension)
        {
            OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
            // Marks the response as cacheable by any cache, for both the 403 and the OK case.
            response.Headers.Add(HttpResponseHeader.CacheControl, "public");

            string requestedFile = Path.Combine(this.path, name);
            string basePath = Path.GetFullPath(this.path);
            // Example: with path "C:\meta", name "..\secret" and extension "xml", resolvedPath is
            // "C:\secret.xml", which is not under basePath "C:\meta\", so the request gets 403.
            string resolvedPath = Path.GetFullPath(requestedFile + "." + extension);

            // The trailing separator keeps a sibling folder such as "C:\metadata2" from passing
            // the prefix check for "C:\meta".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }

            // Both sides are lowercased, so the check ignores case.
            if (resolvedPath.ToLower().StartsWith(basePath.ToLower()) == false)
            {
                // file request out of root path, return forbidden HTTP Status
                response.ContentType = "text/html";
                response.StatusCode = System.Net.HttpStatusCode.Forbidden;
                // Name and extension are HTML-encoded before they are echoed back in the HTML
                // body.
                return new MemoryStream((Encoding.UTF8.GetBytes("Access to " + WebUtility.HtmlEncode(name + "." + extension) + " is denied")));
            }

            response.ContentType = "text/xml";
            response.StatusCode = System.Net.HttpStatusCode.OK;

            // A missing file makes File.ReadAllText throw; no 404 is produced here.
            string wsdl = RenameXsd(File.ReadAllText(resolvedPath));
            return new MemoryStream(Encoding.UTF8.GetBytes(wsdl));
        }

        /// <summary>
        /// Renames the XSD.
        /// </summary>
        /// <param name="src">The SRC.</param>
        private string RenameXsd(string src)
        {
            // The source is parsed twice: the XDocument only supplies namespace prefixes, and
            // every edit goes to the XmlDocument, whose InnerXml is returned.
            XDocument xDoc = XDocument.Parse(src);

            //get all namespaces
            var namespaces = (from a in xDoc.Descendants().Attributes()
                              where a.IsNamespaceDeclaration
                              select new
                              {
                                  // A default declaration (xmlns="...") gets the empty prefix;
                                  // when one prefix is declared more than once, the first
                                  // namespace wins.
                                  Prefix = a.Name.Namespace == XNamespace.None ? string.Empty : a.Name.LocalName,
                                  Namespace = XNamespace.Get(a.Value)
                              }).GroupBy(g => g.Prefix).ToDictionary(g => g.Key, g => g.First().Namespace);

            // Null when no XML Schema namespace is declared, empty when it is the default one; the
            // tag searches below then look for unprefixed "include" and "import".
            string xsdPrefix = namespaces.FirstOrDefault(s => s.Value == XNamespace.Get("http://www.w3.org/2001/XMLSchema")).Key;

            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, loading fetches no external resources such as DTDs.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(src);
            XmlProcessingInstruction processingInstruction =
                xmlDocument.SelectSingleNode("processing-instruction('xml-stylesheet')") as XmlProcessingInstruction;

            if (processingInstruction != null)
            {
                XmlNode parentNode = processingInstruction.ParentNode;
                parentNode.RemoveChild(processingInstruction);
            }

            // A schema in the default namespace has unprefixed tags.
            string tagPrefix = string.IsNullOrEmpty(xsdPrefix) ? string.Empty : xsdPrefix + ":";
            // GetElementsByTagName matches the qualified name as written, so the prefix has to be
            // the same as in the document.
            XmlNodeList includes = xmlDocument.GetElementsByTagName(tagPrefix + "include");

            UpdateNodes(includes);

            XmlNodeList imports = xmlDocument.GetElementsByTagName(tagPrefix + "import");

            UpdateNodes(imports);

            // One prefix per namespace, ordered by namespace value, so the WSDL prefix comes first
            // and the SOAP prefix second.
            var wsdlPrefixs = from a in xDoc.Descendants().Attributes()
                              where (a.IsNamespaceDeclaration && (a.Value == "http://schemas.xmlsoap.org/wsdl/soap/" || a.Value == "http://schemas.xmlsoap.org/wsdl/"))
                              group a.Name.LocalName by a.Value into g
                              orderby g.Key
                              select g.First();

            XmlNamespaceManager manager = new XmlNamespaceManager(xmlDocument.NameTable);

            // Runs only when both the WSDL and the SOAP namespaces are declared; the grouping over
            // two values can yield at most two prefixes.
            if (wsdlPrefixs.Count() > 1)
            {
                manager.AddNamespace(wsdlPrefixs.ElementAt(0), "http://schemas.xmlsoap.org/wsdl/");
                manager.AddNamespace(wsdlPrefixs.ElementAt(1), "http://schemas.xmlsoap.org/wsdl/soap/");

                string expression = string.Format(
                    "/{0}:definitions/{0}:service/{0}:port/{1}:address/@location",
                    wsdlPrefixs.ElementAt(0),
                    wsdlPrefixs.ElementAt(1));

                // Only the first matching port address is rewritten.
                XmlAttribute xAttribute = xmlDocument.SelectSingleNode(expression, manager) as XmlAttribute;

                if (xAttribute != null)
                {
                    UriBuilder uri = new UriBuilder(xAttribute.Value);
                    uri.Host = Dns.GetHostName();
                    xAttribute.Value = uri.ToString();
                }
            }

            return xmlDocument.InnerXml;
        }

        /// <summary>
        /// Rewrites schemaLocation on each node; nodes whose schemaLocation is missing or empty are
        /// left as they are.
        /// </summary>
        private void UpdateNodes(XmlNodeList xmlnodes)
        {
            for (int i = 0; i < xmlnodes.Count; i++)
            {
                XmlAttribute locationAttribute = xmlnodes[i].Attributes["schemaLocation"];
                string schemaLocation = locationAttribute != null ? locationAttribute.Value : null;

                if (!string.IsNullOrEmpty(schemaLocation))
                {
                    string newschemaLocation = metadataBaseAddress + "/GetMetadata?name=" + Path.GetFileNameWithoutExtension(schemaLocation) + "&extension=xsd";
                    xmlnodes[i].Attributes["schemaLocation"].Value = newschemaLocation;
                }
            }
        }
    }
}
