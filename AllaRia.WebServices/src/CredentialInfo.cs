/*
 * Holds account settings for web service calls and turns them into System.Net credentials. The
 * string and WebServiceUrl overloads of Create funnel into Create(Uri), which returns null when
 * CredentialToSend is None. Otherwise it registers one NetworkCredential in a CredentialCache
 * under each scheme whose flag bits are fully present in TypeOfAuthentication. The type converter
 * and the Description and Category attributes expose the settings in a property grid.
 */
using System;
using System.Net;
using System.ComponentModel;

namespace AllaRia.WebServices
{
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),
     Serializable]
    public class CredentialInfo
    {
        /// <summary>
        /// The values overlap bit-wise, so the flag tests compare the masked value with the whole
        /// member; for example Default (127) masked with Basic (31) gives 31, so Default selects
        /// Basic, NTLM and Digest alike.
        /// </summary>
        [Flags]
        [Description("Types of authentication methods"), Category("Credentials")]
        public enum AuthenticationType
        {
            [Description("No authentication")]
            None = 15,
            [Description("Basic authentication")]
            Basic = 31,
            [Description("NTLM authentication")]
            NTLM = 47,
            [Description("Digest authentication")]
            Digest = 79,
            [Description("Default authentication")]
            Default = 127
        }
	
        [Description("Credential Types"), Category("Credentials")]
        public enum CredentialType
        {
            None,
            Custom
        }

        private string _uid;
        private string _password;
        private string _domain;
        private CredentialType _credType;
        /// <summary>
        /// Defaults to Default, so a new instance switched to Custom credentials offers all three
        /// schemes.
        /// </summary>
        private AuthenticationType _authType = AuthenticationType.Default;

        [Category("Credentials"), Description("User name of the account")]
        public string UserName
        {
            get { return _uid; }
            set { _uid = value; }
        }

        [Category("Credentials"), Description("Password of the account")]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        [Category("Credentials"), Description("Domain of the account")]
        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        [Category("Credentials"), Description("Type of credentials to send")]
        public CredentialType CredentialToSend
        {
            get { return _credType; }
            set { _credType = value; }
        }

        [EditorAttribute(typeof(AllaRia.Core.Controls.UIEditors.FlagsEditor),
			typeof(System.Drawing.Design.UITypeEditor)), Category("Credentials"), 
            Description("Type of authentication to send with these credentials")]
        public AuthenticationType TypeOfAuthentication
        {
            get { return _authType; }
            set { _authType = value; }
        }

        /// <summary>
        /// Applies the same whole-flag test that Create uses for each scheme.
        /// </summary>
        public bool SendAuthType(AuthenticationType type)
        {
            return (TypeOfAuthentication & type) == type;
        }

        /// <summary>
        /// Null or blank URLs yield null instead of an exception; a non-blank but malformed URL
        /// still throws from the Uri constructor.
        /// </summary>
        public ICredentials Create(WebServiceUrl serviceUrl)
        {
            if (serviceUrl == null
                || serviceUrl.Url == null || serviceUrl.Url.Trim().Length == 0) return null;

            return Create(new Uri(serviceUrl.Url));
        }

        public ICredentials Create(string url)
        {
            if (url == null || url.Trim().Length == 0) return null;

            return Create(new Uri(url));
        }

        public ICredentials Create(Uri uri)
        {
            if (CredentialToSend == CredentialType.None)
                return null;

            // One credential object is shared by every scheme registered below. If no scheme
            // matches, for example None (15) masked with Basic (31) gives 15, the cache returned
            // is empty rather than null.
            NetworkCredential cred = new NetworkCredential(UserName, Password, Domain);
            CredentialCache cache = new CredentialCache();

            if ((TypeOfAuthentication & AuthenticationType.Basic) == AuthenticationType.Basic)
                cache.Add(uri, "Basic", cred);
            if ((TypeOfAuthentication & AuthenticationType.NTLM) == AuthenticationType.NTLM)
                cache.Add(uri, "NTLM", cred);
            if ((TypeOfAuthentication & AuthenticationType.Digest) == AuthenticationType.Digest)
                cache.Add(uri, "Digest", cred);

            return cache;
        }
    }
}
