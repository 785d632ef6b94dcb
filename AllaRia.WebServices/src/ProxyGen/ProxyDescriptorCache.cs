using System;
using System.Collections.Generic;
using System.IO;

using AllaRia.Core;

namespace AllaRia.WebServices.ProxyGen
{
	/// <summary>
	/// Process-wide cache of generated proxies. It is keyed by the upper-cased WSDL URL, so lookups
	/// ignore letter case.
	/// </summary>
	[Serializable]
	public class ProxyDescriptorCache
	{
		static private ProxyDescriptorCache _instance;

		// hash -> descriptor cache
		private Dictionary<string, ProxyDescriptor> _cache;

		#region Properties

		/// <summary>
		/// Created lazily on first read. The setter lets the shared instance be replaced.
		/// </summary>
		static public ProxyDescriptorCache Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = new ProxyDescriptorCache();
				}

				return _instance;
			}
			set { _instance = value; }
		}

		protected Dictionary<string, ProxyDescriptor> Cache
		{
			get
			{
				if (_cache == null)
				{
					_cache = new Dictionary<string, ProxyDescriptor>();
				}

				return _cache;
			}
		}

		public Dictionary<string, ProxyDescriptor>.ValueCollection ProxyDescriptors
		{ 
			get { return Cache.Values; }
		}

		#endregion

		public ProxyDescriptorCache()
		{
		}

		public bool Contains(Uri wsdl)
		{
			return Contains(wsdl.ToString());
		}

		public bool Contains(string wsdlUrl)
		{
			return Cache.ContainsKey(CreateKey(wsdlUrl));
		}

		protected string CreateKey(object key)
		{
			return key.ToString().ToUpper();
		}

		// can throw errors
		/// <summary>
		/// Will create a proxy for the given wsdl and return the proxy descriptor
		/// </summary>
		/// <param name="wsdl">the url to a valid wsdl</param>
		/// <returns></returns>
		public ProxyDescriptor Get(string wsdl, ProxyServerInfo proxyServer)
		{
			// Null credentials become an empty CredentialInfo through the ProxyCreateParams
			// getter.
			return Get(wsdl, null, proxyServer, false);
		}

		public ProxyDescriptor Get(string wsdlUrl, CredentialInfo credInfo, ProxyServerInfo proxyServer, bool ignoreSSLErrors)
		{
			return Get(new Uri(wsdlUrl), credInfo, proxyServer, ignoreSSLErrors);
		}

		public ProxyDescriptor Get(Uri wsdlLocation, CredentialInfo credInfo, ProxyServerInfo proxyServer, bool ignoreSSLErrors)
		{
			// first see if we are about to create something for a wsdl we already have created and if so just return that
			string key = CreateKey(wsdlLocation);

			ProxyDescriptor descriptor = null;
			// A cached entry is reused only while its assembly file still exists; otherwise it is
			// dropped and the proxy is generated again. On a hit the credentials, proxy server and
			// SSL arguments are not used.
			if(Contains(key))
			{
				descriptor = Cache[key];

				// ok, something is wrong, need to re-create the proxy (probably file didn't load in the app domain...)
				if (File.Exists(descriptor.AssemblyFilename))
				{
					return descriptor;
				}
				else
				{
					Cache.Remove(key);
				}
			}

			// ok, we don't have the WSDL describe provide so create it
			ProxyCreateParams createParams = new ProxyCreateParams();
			createParams.Credentials = credInfo;
			createParams.WSDLLocation = wsdlLocation;
			createParams.ProxyServer = proxyServer;
			createParams.IgnoreSSLErrors = ignoreSSLErrors;

			ProxyFactory factory = new ProxyFactory();

			// If generation throws, nothing is cached for this key, and any stale entry has
			// already been removed.
			descriptor = factory.Create(createParams);

			Cache[key] = descriptor;

			return descriptor;
		}

		public void Remove(Uri wsdlLocation)
		{
			Remove(wsdlLocation.ToString());
		}

		public void Remove(string wsdlUrl)
		{
			string key = CreateKey(wsdlUrl);
			// Removing a URL that is not cached does nothing.
			if(Contains(key))
			{
				Cache.Remove(key);
			}
		}
	}
}
