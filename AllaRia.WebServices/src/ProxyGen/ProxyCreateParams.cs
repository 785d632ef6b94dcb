/*
 * Holds the settings for generating a web service client proxy. Some settings say where to get the
 * WSDL and how to connect: proxy server, credentials and SSL error handling. The rest shape the
 * generated code: language, namespace, base type, comment handling, injected source and the output
 * assembly file. Most properties wrap fields whose defaults come from the field initializers, and
 * every property is labelled with the CreateParams category. Three getters derive a value when
 * none was set. The two injected-code properties fall back to language-specific default text,
 * gated by their feature flags. The assembly filename falls back to a hash of the WSDL URL under a
 * shared static path.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

using AllaRia.Core;

namespace AllaRia.WebServices.ProxyGen
{
	[Serializable]
	public class ProxyCreateParams
	{
		/// <summary>
		/// Supported code generation languages
		/// </summary>
		[Description("Supported code generation languages")]
		[Category("CreateParams")]
		public enum CodeLanguage
		{
			/// <summary>
			/// Default has no branch of its own: every language check below tests only for
			/// VisualBasic, so Default selects the C# text just as CSharp does.
			/// </summary>
			Default,
			CSharp,
			VisualBasic
		}

		#region Members

		/// <summary>
		/// The constructor sets nothing, so these initializers are the defaults: WSDL retrieval,
		/// SOAP message access, field-to-property conversion, security header extension, comment
		/// extraction and attributes, UI editors, service-name namespace suffix and assembly output
		/// all start on, and SSL errors are not ignored.
		/// </summary>
		private bool _retrieveWSDL = true;
		private ProxyServerInfo _proxyServer;
		private string _wsdlSource;
		private Uri _wsdlLocation;
		private CredentialInfo _credInfo;
		private bool _ignoreSSLErrors = false;

		private ProxyCreateParams.CodeLanguage _language;
		private bool _allowSOAPMessageAccess = true;
		private bool _turnFieldsIntoProperties = true;
		private bool _allowSecurityHeaderExtension = true;
		private string _securityHeaderCodeToInject;

		// optional source code to inject for customizing the response
		private string _sourceToInject;

		// source code injected if AllowSOAPMessageAccess is true
		[XmlIgnoreAttribute]
		static private string _defaultInjectedSourceCS;

		// source code injected if AllowSOAPMessageAccess is true
		[XmlIgnoreAttribute]
		static private string _defaultInjectedSourceVB;
		

		private string _codeNamespace = "WebService";
		private bool _appendServiceNameToNamespace = true;
		/// <summary>
		/// Besides naming the base class, this value replaces each occurrence of
		/// SoapHttpClientProtocol in the embedded default injected source when that text is first
		/// loaded.
		/// </summary>
		private string _defaultBaseType = "System.Web.Services.Protocols.SoapHttpClientProtocol";
		private string _customBaseType = "SoapMessageCaptureProtocol";
		private bool _extractComments = true;
		private bool _addCommentAttribs = true;
		private bool _addCustomUIEditors = true;
		private bool _generateAssemblyFile = true;

		/// <summary>
		/// Shared by all instances and joined to the hash with no separator, so it needs its own
		/// trailing directory separator; if it is null, the derived filename is just the hash plus
		/// .dll.
		/// </summary>
		static public string DefaultAssemblyOutputPath;
		private string _assemblyOutputFilename;

		#endregion

		#region Constructors

		public ProxyCreateParams()
		{
		}

		#endregion

		public ProxyCreateParams Clone()
		{
			return (ProxyCreateParams) ObjectCloner.Instance.Clone(this);
		}

		#region Misc Create Params

		[Category("CreateParams")]
		[Description("Information about any web connection proxy server used to retrieve WSDL info")]
		public ProxyServerInfo ProxyServer
		{
			get { return _proxyServer; }
			set { _proxyServer = value; }
		}

		[Category("CreateParams")]
		[Description("Whether or not to use the WSDLLocation to retrieve the WSDL or use the WSDLSource value")]
		public bool RetrieveWSDL
		{
			get { return _retrieveWSDL; }
			set { _retrieveWSDL = value; }
		}

		[Category("CreateParams")]
		[Description("Optional source to use for code generation, only used if RetrieveWSDL is false")]
		public string WSDLSource
		{
			get { return _wsdlSource; }
			set { _wsdlSource = value; }
		}

		[Category("CreateParams")]
		[Description("WSDL location that describes the web service")]
		public Uri WSDLLocation
		{
			get { return _wsdlLocation; }
			set { _wsdlLocation = value; }
		}

		[Category("CreateParams")]
		[Description("Credentials used to retrieve the WSDL")]
		public CredentialInfo Credentials
		{
			get 
			{ 
				// An unset value is not stored: each read returns a new, empty CredentialInfo, so
				// changes made to that returned object are not kept unless it is assigned back
				// through the setter.
				if(_credInfo == null)
				{
					return new CredentialInfo();
				}
				
				return _credInfo; 
			}
			set { _credInfo = value; }
		}

		[Category("CreateParams")]
		[Description("Whether or not to ignore SSL errors when retrieving information from the web service")]
		public bool IgnoreSSLErrors
		{
			get { return _ignoreSSLErrors; }
			set { _ignoreSSLErrors = value; }
		}

		#endregion

		#region Code Generation Create Params

		#region Language

		[Category("CreateParams")]
		[Description("Language to use when generating the source code")]
		public ProxyCreateParams.CodeLanguage Language
		{
			get { return _language; }
			set { _language = value; }
		}

		[Category("CreateParams")]
		[Description("Whether or not to generate code to access the SOAP messages during calls")]
		public bool AllowSOAPMessageAccess
		{
			get { return _allowSOAPMessageAccess; }
			set { _allowSOAPMessageAccess = value; }
		}

		[Category("CreateParams")]
		[Description("Whether or not to generate code where fields are turned into properties")]
		public bool TurnFieldsIntoProperties
		{
			get { return _turnFieldsIntoProperties; }
			set { _turnFieldsIntoProperties = value; }
		}

		[Category("CreateParams")]
		[Description("Whether or not to generate code to include extra security headers for apache")]
		public bool AddExtraSecurityHeaders
		{
			get { return _allowSecurityHeaderExtension; }
			set { _allowSecurityHeaderExtension = value; }
		}

		[AllaRia.Core.NotCloneable]
		[Category("CreateParams")]
		[Description("Optional source code to inject to handle custom security headers")]
		public virtual string SecurityHeaderCodeToInject
		{
			get
			{
				// A non-empty value that was set explicitly is returned as is, regardless of
				// AddExtraSecurityHeaders or Language; an empty string counts as unset.
				if (string.IsNullOrEmpty(_securityHeaderCodeToInject))
				{
					if (!AddExtraSecurityHeaders)
					{
						return string.Empty;
					}

					if (this.Language != CodeLanguage.VisualBasic)
					{
						return Properties.Resources.SecurityHeaderWebRequestOverride;
					}
					else
					{
						return Properties.Resources.SecurityHeaderWebRequestOverrideVB;
					}
				}
				else
				{
					return _securityHeaderCodeToInject;
				}
			}
			set
			{
				_securityHeaderCodeToInject = value;
			}
		}

		[AllaRia.Core.NotCloneable]
		[Category("CreateParams")]
		[Description("Optional source code to inject into the generated code before compilation")]
		public virtual string SourceCodeToInject
		{
			get 
			{ 
				// Uses the same precedence as SecurityHeaderCodeToInject: a non-empty set value is
				// returned, otherwise AllowSOAPMessageAccess and then Language decide the result.
				if (string.IsNullOrEmpty(_sourceToInject))
				{
					if (!AllowSOAPMessageAccess)
					{
						return string.Empty;
					}

					// The default texts are cached in static fields shared by every instance, and
					// both languages are loaded on the first call whatever Language is. The
					// DefaultBaseType substituted is the one on the instance that triggers the
					// load, and later instances with a different DefaultBaseType still get that
					// cached text.
					if (_defaultInjectedSourceCS == null)
					{
						// Assembly._CreateResourceManager resolves bad paths and uses undocumented features, so use our own
						Assembly currentCode = Assembly.GetExecutingAssembly();
						// Reads the embedded resource from this assembly by its manifest name; if
						// that name is not found, GetManifestResourceStream returns null and the
						// StreamReader constructor throws.
						using (TextReader tr = new StreamReader(currentCode.GetManifestResourceStream("AllaRia.WebServices.ProxyInclude.cs")))
						{
							_defaultInjectedSourceCS = tr.ReadToEnd().Replace("SoapHttpClientProtocol", DefaultBaseType); ;
						}
					}

					if (_defaultInjectedSourceVB == null)
					{
						// Assembly._CreateResourceManager resolves bad paths and uses undocumented features, so use our own
						Assembly currentCode = Assembly.GetExecutingAssembly();
						using (TextReader tr = new StreamReader(currentCode.GetManifestResourceStream("AllaRia.WebServices.ProxyInclude.vb")))
						{
							_defaultInjectedSourceVB = tr.ReadToEnd().Replace("SoapHttpClientProtocol", DefaultBaseType);
						}
					}

					if (this.Language != CodeLanguage.VisualBasic)
					{
						return _defaultInjectedSourceCS;
					}
					else
					{
						return _defaultInjectedSourceVB;
					}
				}

				return _sourceToInject;
			}

			set { _sourceToInject = value; } 
		}

		[Category("CreateParams")]
		[Description("The namespace used to decorate the generated assembly")]
		public string CodeNamespace
		{
			get { return _codeNamespace; }
			set { _codeNamespace = value; }
		}

		[Category("CreateParams")]
		[Description("Whether or not to append the port name to the namespace")]
		public bool AppendServiceNameToNamespace
		{
			get { return _appendServiceNameToNamespace; }
			set { _appendServiceNameToNamespace = value; }
		}

		[Category("CreateParams")]
		[Description("Class type name of the underlying web service that is generated")]
		public string DefaultBaseType
		{
			get { return _defaultBaseType; }
			set { _defaultBaseType = value; }
		}

		[Category("CreateParams")]
		[Description("Class type name of the underlying web service that is generated")]
		public string CustomBaseType
		{
			get { return _customBaseType; }
			set { _customBaseType = value; }
		}

		[Category("CreateParams")]
		[Description("Whether or not to extract comments from the WSDL and decorate the proxy classes")]
		public bool ExtractComments
		{
			get { return _extractComments; }
			set { _extractComments = value; }
		}

		[Category("CreateParams")]
		[Description("Whether or not to add comment attributes if extracting comments from the WSDL")]
		public bool AddCommentAttribs
		{
			get { return _addCommentAttribs; }
			set { _addCommentAttribs = value; }
		}

		[Category("CreateParams")]
		[Description("Whether or not to add attributes that allow editing of generated class properties using custom UI editors")]
		public bool AddCustomUIEditors
		{
			get { return _addCustomUIEditors; }
			set { _addCustomUIEditors = value; }
		}

		#endregion

		#region Etc

		[Category("CreateParams")]
		[Description("Whether or not we should create an assembly (or just source code)")]
		public bool GenerateAssemblyFile
		{
			get { return _generateAssemblyFile; }
			set { _generateAssemblyFile = value; }
		}

		[Category("CreateParams")]
		[Description("Fully qualified output path of the generated assembly")]
		public string AssemblyOutputFilename
		{
			get
			{
				// Example: with DefaultAssemblyOutputPath "C:\Proxies\", the uppercased WSDL URL
				// is hashed and the result is C:\Proxies\ followed by the hash and .dll. URLs that
				// differ only in letter case map to the same file. The value is recomputed on each
				// read, not stored, and it is null when neither a filename nor WSDLLocation is
				// set.
				if(_assemblyOutputFilename == null && this.WSDLLocation != null)
				{
					// since we're controlling it create a hash based off the url (kinda like a cache...)
					string md5 = Utils.GetMd5Sum(this.WSDLLocation.ToString().ToUpper());
					return string.Format("{0}{1}.dll", DefaultAssemblyOutputPath, md5);
				}

				return _assemblyOutputFilename;
			}
			set { _assemblyOutputFilename = value; }
		}

		#endregion

		#endregion
	}
}
