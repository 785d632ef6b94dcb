/*
 * Gets WSDL text from one of three sources: an XML string, which is passed back as it is; an http
 * or https address, which is downloaded with WebRequest; or a local file path. The string overload
 * of Get picks the route by the start of the text. The address route goes through one shared
 * instance's Retrieve. Retrieve calls the static RetrieveExt and keeps only the text, while
 * RetrieveExt also records some server response headers.
 */
using System.IO;
using System.Net;
using System.Text;
using System;
using System.Web.Services.Protocols;

namespace AllaRia.WebServices
{
    public class WSDLRetriever
    {
        private static WSDLRetriever _retriever = null;

        /// <summary>
        /// Takes in either a URL or a local file path (fileFullPathName) and returns back
        /// a string containing the entire contents of the desired WSDL.
        /// </summary>
        internal static string Get(string source, ICredentials cred, ProxyServerInfo proxyServer, bool ignoreSSLErrors)
        {
            // Each prefix test upper-cases the text first, so the match ignores case. Text that
            // fits neither test, such as "C:\svc.wsdl", is treated as a file path.
            if(source.ToUpper().StartsWith("<?XML VERSION")) return source;

            if (source.ToUpper().StartsWith("HTTP://") || source.ToUpper().StartsWith("HTTPS://"))
            {
                return Get(new Uri(source), cred, proxyServer, ignoreSSLErrors);
            }

            return Get(source);
        }

        internal static string Get(Uri uri, ICredentials cred, ProxyServerInfo proxyServer, bool ignoreSSLErrors)
        {
            // The shared instance is created on the first address fetch and reused after that.
            if(_retriever == null)
                _retriever = new WSDLRetriever();
            return _retriever.Retrieve(uri, cred, proxyServer, ignoreSSLErrors);
        }

        public string Retrieve(Uri uri, ICredentials cred, ProxyServerInfo proxyInfo, bool ignoreSSLErrors)
        {
            ExtendedWSDLInfo info = RetrieveExt(uri, cred, proxyInfo, ignoreSSLErrors);
            if (info == null)return null;
            return info.Source;
        }

        public static ExtendedWSDLInfo RetrieveExt(Uri uri,
                                                   ICredentials cred, 
                                                   ProxyServerInfo proxyInfo, 
                                                   bool ignoreSSLErrors)
        {

            ExtendedWSDLInfo info = new ExtendedWSDLInfo();

            // Get the WSDL
            WebRequest req = WebRequest.Create(uri);
            req.Credentials = cred;
            // A proxy is set only when the proxy info is present and enabled. Otherwise the
            // request keeps its default proxy.
            if(proxyInfo != null && proxyInfo.Enabled)
            {
                req.Proxy = proxyInfo.Create();
            }
            if(ignoreSSLErrors && req is HttpWebRequest)
            {
                ((HttpWebRequest)req).ServerCertificateValidationCallback = new SSLBadCertValidator(true).VerifyWSDLCert;
            }
            WebResponse resp = null;

            resp = req.GetResponse();
            // A header the server does not send comes back as null. ExtendedWSDLInfo.ToString
            // depends on this for ASPNetVersion.
            info.ServerType = resp.Headers["Server"];
            info.ASPNetVersion = resp.Headers["X-AspNet-Version"];
            info.PoweredBy = resp.Headers["X-Powered-By"];
            Stream str = resp.GetResponseStream();
            // The body is always decoded as UTF-8, whatever charset the response declares.
            Encoding enc = Encoding.GetEncoding("utf-8");
            StreamReader reader = new StreamReader(str, enc);
            info.Source = reader.ReadToEnd();

            // Closing the reader also closes the response stream under it.
            reader.Close();

            return info;
        }

        internal static string Get(string fileFullPathName)
        {
            FileInfo file = new FileInfo(fileFullPathName);
            // The extension test ignores case, so ".wsdl" and ".WSDL" both pass. Any other
            // extension throws.
            if (file.Extension.ToUpper() == ".WSDL")
            {
                // It's a local file!
                FileStream fs = new FileStream(fileFullPathName, FileMode.Open, FileAccess.Read);
                StreamReader rd = new StreamReader(fs);
                // The buffer is sized by the file's byte length, so with multi-byte characters
                // fewer chars may be read; only the chars actually read are returned.
                char[] chars = new char[fs.Length];
                int count = rd.ReadBlock(chars, 0, (int)fs.Length);
                rd.Close();
                return new string(chars, 0, count);
            }
            else throw new Exception("This is not a WSDL file");
        }

        /// <summary>
        /// Holds the downloaded WSDL text together with the Server, X-AspNet-Version and
        /// X-Powered-By header values from the same response.
        /// </summary>
        public class ExtendedWSDLInfo
        {
            public string Source;
            public string ServerType;
            public string ASPNetVersion;
            public string PoweredBy;

            public override string ToString()
            {
                // The ASP.Net line appears only when that header was present. For example, the
                // result is "Server: X\r\nASP.Net: Y", or just "Server: X".
                if (ASPNetVersion != null) 
                    return string.Format("Server: {0}\r\nASP.Net: {1}", ServerType, ASPNetVersion);
                return string.Format("Server: {0}", ServerType);
            }
        }
    }
}
