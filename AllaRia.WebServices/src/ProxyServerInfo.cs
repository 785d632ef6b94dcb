/*
 * Extends CredentialInfo with proxy settings and builds a System.Net WebProxy from them. The
 * inherited user name, password and domain serve as the proxy credentials, and WSDLChangeChecker
 * passes its instance into each WSDL update.
 */
using System;
using System.Net;

namespace AllaRia.WebServices
{
    [Serializable]
    public class ProxyServerInfo : CredentialInfo
    {
        private bool _enabled;
        private string _serverAddress;
        private bool _bypassOnLocalAddr = true;
        private bool _useCred;

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public string ServerAddress
        {
            get { return _serverAddress; }
            set { _serverAddress = value; }
        }

        public bool BypassOnlocalAddr
        {
            get { return _bypassOnLocalAddr; }
            set { _bypassOnLocalAddr = value; }
        }

        public bool UseCredentials
        {
            get { return _useCred; }
            set { _useCred = value; }
        }

        /// <summary>
        /// A null argument yields a fresh instance with default settings, so BypassOnlocalAddr is
        /// true and the rest are unset.
        /// </summary>
        public static ProxyServerInfo Clone(ProxyServerInfo info)
        {
            ProxyServerInfo newInfo = new ProxyServerInfo();

            if (info != null)
            {
                newInfo.BypassOnlocalAddr = info.BypassOnlocalAddr;
                newInfo.Domain = info.Domain;
                newInfo.Enabled = info.Enabled;
                newInfo.Password = info.Password;
                newInfo.ServerAddress = info.ServerAddress;
                newInfo.TypeOfAuthentication = info.TypeOfAuthentication;
                newInfo.UseCredentials = info.UseCredentials;
                newInfo.UserName = info.UserName;
            }
            return newInfo;
        }

        /// <summary>
        /// Credentials are attached only when UseCredentials is set, and an empty Domain becomes
        /// null; the proxy gets no bypass list, only the local-address flag.
        /// </summary>
        public IWebProxy Create()
        {
            // create credentials only when useCred flag is set
            NetworkCredential cred = UseCredentials ? 
                new NetworkCredential(UserName, Password, string.IsNullOrEmpty(Domain) ? null : Domain) : null;

            WebProxy proxy = new WebProxy(ServerAddress, BypassOnlocalAddr, null, cred);
            return proxy;
        }
    }
}
