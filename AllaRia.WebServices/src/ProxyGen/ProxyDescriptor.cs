/*
 * Holds one generated proxy's assembly path, namespace, source code and service list, plus two
 * WSDL texts: the stored one and a newer one. Each text has its MD5 checksum computed lazily into
 * a paired field. Each setter clears its own checksum under lock(this), so the next read
 * recomputes it. IsOutdated compares the two checksums.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using AllaRia.Core;

namespace AllaRia.WebServices.ProxyGen
{
	[Serializable]
	public class ProxyDescriptor
	{
		private string _assemblyFilename;
		private string _namespace;
		private Uri _wsdlLocation;
		private string _serverDescription;
		private string _wsdlSource;
		private string _wsdlSourceMD5;
		private string _sourceCode;
		private List<ProxyWSDLServiceInfo> _serviceTypes;
		private string _latestWsdlSource;
		private string _latestWsdlSourceMD5;

		public string AssemblyFilename
		{
			get { return _assemblyFilename; }
			set { _assemblyFilename = value; }
		}

		public string Namespace
		{
			get { return _namespace; }
			set { _namespace = value; }
		}

		public Uri WSDLLocation
		{
			get { return _wsdlLocation; }
			set { _wsdlLocation = value; }
		}

		public string ServerDescription
		{
			get { return _serverDescription; }
			set { _serverDescription = value; }
		}

		public string WSDLSource
		{
			get { return _wsdlSource; }
			set 
			{ 
				lock(this)
				{
					_wsdlSource = value;
					_wsdlSourceMD5 = null;
					// This also clears the newer text, so IsOutdated reads false until
					// LatestWSDLSource is assigned again.
					LatestWSDLSource = null;
				}
			}
		}

		public string WSDLSourceMD5
		{
			get 
			{
				// An empty string matches neither branch, so the checksum stays null and empty
				// text reads the same as missing text.
				lock(this)
				{
					// Do we need to calculate the MD5?
					if( _wsdlSourceMD5 == null && _wsdlSource != null && _wsdlSource.Length > 0 )
					{
						// Return the checksum
						_wsdlSourceMD5 = Utils.GetMd5Sum( _wsdlSource );
					}
					else if( _wsdlSource == null )
					{
						// Not stored ...
						_wsdlSourceMD5 = null;
					}
					return _wsdlSourceMD5;
				}
			}
		}

		public string SourceCode
		{
			get { return _sourceCode; }
			set { _sourceCode = value; }
		}
		
		public List<ProxyWSDLServiceInfo> Services
		{
			get 
			{
				// Never returns null: after a null assignment, the next read stores and returns a
				// new empty list.
				if( _serviceTypes == null )
				{
					_serviceTypes = new List<ProxyWSDLServiceInfo>();
				}
				return _serviceTypes;
			}
			set { _serviceTypes = value; }
		}

		/// <summary>
		/// Indicates whether the descriptor is out of date.
		/// </summary>
		public bool IsOutdated
		{
			get
			{
				// Example: the stored text has a checksum and LatestWSDLSource is "", so its
				// checksum is null, the two differ, and the result is true.
				return LatestWSDLSource != null && LatestWSDLSourceMD5 != WSDLSourceMD5;
			}
		}

		public string LatestWSDLSource
		{
			get { return _latestWsdlSource; }
			set 
			{ 
				lock(this)
				{
					_latestWsdlSource = value;
					_latestWsdlSourceMD5 = null;
				}
			}
		}

		public string LatestWSDLSourceMD5
		{
			get 
			{
				lock(this)
				{
					// Do we need to calculate the MD5?
					if( _latestWsdlSourceMD5 == null && _latestWsdlSource != null && _latestWsdlSource.Length > 0 )
					{
						// Return the checksum
						_latestWsdlSourceMD5 = Utils.GetMd5Sum( _latestWsdlSource );
					}
					else if( _latestWsdlSource == null )
					{
						// Not stored ...
						_latestWsdlSourceMD5 = null;
					}
					return _latestWsdlSourceMD5;
				}
			}
		}
    }
}
