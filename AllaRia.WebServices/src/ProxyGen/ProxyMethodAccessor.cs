using System;
using System.Net;
using System.Reflection;
using System.Web.Services.Protocols;
using System.ComponentModel;

using AllaRia.Core;

namespace AllaRia.WebServices.ProxyGen
{
	/// <summary>
	/// Provides access to the methods of a generated proxy service.
	/// </summary>
	public class ProxyMethodAccessor
	{
		/// <summary>
		/// The descriptor is fixed at construction. The assembly, service type, proxy instance,
		/// method list and definition lookup below are each loaded lazily from it on first use and
		/// then cached for the life of this accessor.
		/// </summary>
		private ProxyDescriptor _proxyDescriptor;

		protected Assembly _proxyAssembly;
		protected Type _serviceType;

		private object _serviceInstance;

		private ProxyNamedMethodList _methodNames;
		private WebMethodDefinitionLookup _defLookup;

		/// <summary>
		/// Creates a new ProxyMethodAccessor instance
		/// </summary>
		/// <param name="descriptor"></param>
		public ProxyMethodAccessor( ProxyDescriptor descriptor ) :
			this( descriptor, 0 )
		{
		}
	
		/// <summary>
		/// Stays -1 only until a constructor runs; both constructors set it to an index already
		/// checked against Descriptor.Services.
		/// </summary>
		private int _activeServiceIndex = -1;

		/// <summary>
		/// Creates a new ProxyMethodAccessor instance constructed to access 
		/// the service at the specified index.
		/// </summary>
		/// <param name="descriptor"></param>
		/// <param name="serviceIndex"></param>
		public ProxyMethodAccessor(
			ProxyDescriptor descriptor, int serviceIndex )
		{
			// The order of these checks matters: the empty-services check must run before the
			// range check, which reads Services.Count.
			if( descriptor == null )
			{
				throw new ArgumentNullException( 
					"ProxyDescriptor cannot be null" );
			}
			if( descriptor.Services == null || 
				descriptor.Services.Count == 0 )
			{
				throw new ArgumentNullException(
					"ProxyDescriptor does not contain service information." );
			}
			// Valid indexes run from 0 to Services.Count - 1; with 3 services, only 0, 1 and 2 are
			// accepted.
			if( serviceIndex < 0 || serviceIndex >= descriptor.Services.Count )
			{
				throw new ArgumentOutOfRangeException(
					"The service index is out of range of the available services contained in the descriptor." );
			}

			_proxyDescriptor = descriptor;
			_activeServiceIndex = serviceIndex;
			_methodNames = null;
		}

		/// <summary>
		/// [ Read only ] Gets the proxy descriptor instance contained by this accessor.
		/// </summary>
		public ProxyDescriptor Descriptor
		{
			get { return _proxyDescriptor; }
		}

		/// <summary>
		/// [ Read only ] Gets the index of the currently active service.
		/// </summary>
		public int ActiveServiceIndex
		{
			get { return _activeServiceIndex; }
		}

		/// <summary>
		/// [ Read only ] Returns the active service descriptor or null if none
		/// was found.
		/// </summary>
		public ProxyWSDLServiceInfo ActiveServiceInfo
		{
			get
			{
				if( Descriptor != null )
				{
					// A negative index is clamped to the first service.
					int index = Math.Max( ActiveServiceIndex, 0 );
					return Descriptor.Services[index];
				}
				return null;
			}
		}


		/// <summary>
		/// [ Read only ] Returns the association proxy assembly.  This will load the 
		/// corresponding assembly if it is not done so already.
		/// </summary>
		public Assembly ProxyAssembly
		{
			get
			{
				if( _proxyAssembly == null )
				{
					// Assembly.LoadFile needs an absolute path. The loaded assembly is kept in the
					// field, so later reads reuse it.
					_proxyAssembly = Assembly.LoadFile( Descriptor.AssemblyFilename );
				}
				return _proxyAssembly;
			}
		}

		/// <summary>
		/// [ Read only ] Returns the active service type instance or null if it is 
		/// not currently available.
		/// </summary>
		public Type ActiveServiceType
		{
			get
			{
				if( _serviceType == null )
				{
					// Matches on the full type name, namespace included. When no type matches, the
					// result stays null and the scan repeats on the next read.
					Type[] types = ProxyAssembly.GetTypes();
					foreach( Type t in types )
					{
						if( t.FullName == ActiveServiceInfo.ClassTypeName )
						{
							_serviceType = t;
							break;
						}
					}
				}
				return _serviceType;
			}
		}

		/// <summary>
		/// Gets the active service instance member.
		/// </summary>
		protected object ActiveService
		{
			get
			{
				if( _serviceInstance == null )
				{
					// One proxy instance is created per accessor and shared by every call.
					// Credentials, proxy and Url set for one call stay on it for the next unless
					// overwritten. The type needs a public parameterless constructor.
					_serviceInstance = Activator.CreateInstance( ActiveServiceType );
				}
				return _serviceInstance;
			}
		}

		public ProxyNamedMethodList MethodNames
		{
			get
			{
				// Rebuilt when null or empty, so a service with no SOAP methods is rescanned on
				// every read.
				if( _methodNames == null || _methodNames.Count == 0 )
				{
					if( Descriptor == null )
					{
						throw new ArgumentNullException("ProxyDescriptor must be valid before accessing the proxy methods.");
					}

					_methodNames = new ProxyNamedMethodList();
					if( ActiveServiceType != null )
					{
						// Document-style methods are added before RPC-style ones; the sort by
						// display name then fixes the order callers see.
						InsertMethodNames( _methodNames, typeof(SoapDocumentMethodAttribute), ActiveServiceType );
						InsertMethodNames( _methodNames, typeof(SoapRpcMethodAttribute), ActiveServiceType );
						_methodNames.Sort( BaseNamedObject.CompareByDisplayName );
					}
				}
				return _methodNames;
			}
		}

		/// <summary>
		/// Helper method to insert method names to the specified list.
		/// </summary>
		/// <param name="coll"></param>
		/// <param name="attribType"></param>
		/// <param name="serviceType"></param>
		protected void InsertMethodNames( ProxyNamedMethodList coll, Type attribType, Type serviceType )
		{
			// Get the method info
			MethodInfo[] methods = Utils.GetTypeMethodsWithAttribute( serviceType, attribType );
			foreach( MethodInfo m in methods )
			{
				ProxyNamedMethod mname = new ProxyNamedMethod( m.Name );
				// The default description shows the return type, e.g. "Returns: String"; a
				// DescriptionAttribute on the method replaces it.
				mname.Description = string.Format("Returns: {0}", m.ReturnType.Name);

				object[] descAttribs = m.GetCustomAttributes(typeof(DescriptionAttribute), false) ;
				if( descAttribs != null && descAttribs.Length > 0 )
				{
					DescriptionAttribute descAttrib = (DescriptionAttribute) descAttribs[0];
					mname.Description = descAttrib.Description;
				}

				mname.Alias = GetMethodAlias( m );
				coll.Add( mname ) ;

			}
		
		}

		/// <summary>
		/// Returns the alias of the specified method info instance.
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		protected string GetMethodAlias( MethodInfo info )
		{
			// Only the document-style attribute supplies an alias. RPC methods, and document
			// methods with no RequestElementName, get null.
			object[] methAttribs = info.GetCustomAttributes(typeof(SoapDocumentMethodAttribute), false) ;
			if( methAttribs != null && methAttribs.Length > 0 )
			{
				SoapDocumentMethodAttribute soapAttrib = (SoapDocumentMethodAttribute) methAttribs[0];
				if( !string.IsNullOrEmpty( soapAttrib.RequestElementName ) )
				{
					return soapAttrib.RequestElementName;
				}
			}
			// No Alias			
			return null;
		}

		public WebMethodDefinitionLookup MethodDefinitions
		{
			get
			{
				if( _defLookup == null )
				{
					// Built once and never refreshed. Entries are keyed by alias when one exists,
					// otherwise by method name, so two methods sharing a name and lacking aliases
					// produce the same key.
					_defLookup = new WebMethodDefinitionLookup();

					// Get the available methods
					MethodInfo[] meths = GetAvailableMethods( ActiveServiceType );
					for( int i = 0; i < meths.Length; i++ )
					{
						// Get the alias if the method
						string alias = GetMethodAlias( meths[i] );
						_defLookup.Add( 
							string.IsNullOrEmpty( alias ) ? meths[i].Name : alias, 
							new WebMethodDefintion(meths[i]));
					}
				}
				return _defLookup;
			}
		}

		/// <summary>
		/// Gets the available methods for the specified type.
		/// </summary>
		/// <param name="serviceType"></param>
		/// <returns></returns>
		public MethodInfo[] GetAvailableMethods( Type serviceType )
		{
			
			// Get the method info
			MethodInfo[] soapMeths = Utils.GetTypeMethodsWithAttribute( serviceType, typeof(SoapDocumentMethodAttribute) );
			MethodInfo[] rpcMeths = Utils.GetTypeMethodsWithAttribute( serviceType, typeof(SoapRpcMethodAttribute) );

			// Copy them into one list
			MethodInfo[] meths = new MethodInfo[soapMeths.Length + rpcMeths.Length];
			// The combined array keeps document-style methods ahead of RPC-style ones.
			int lcID = 0;
			for( int i = 0; i < soapMeths.Length; i++ )
			{
				meths[lcID++] = soapMeths[i];
			}
			for( int i = 0; i < rpcMeths.Length; i++ )
			{
				meths[lcID++] = rpcMeths[i];
			}
			return meths;
		}

		#region >> Methodology
		/// <summary>
		/// new Uri throws UriFormatException for a malformed or relative URL before any call is
		/// made.
		/// </summary>
		public ProxyMethodExecResult ExecuteMethod( 
			string endpointUrl, string methodName, string alias, 
			object[] args, bool allowLocking )
		{
			Uri endpoint = new Uri( endpointUrl );
			return ExecuteMethod( endpoint, methodName, alias, args, allowLocking );
		}


		public ProxyMethodExecResult ExecuteMethod( 
			Uri endpoint, string methodName, string alias, 
			object[] args, bool allowLocking )
		{
			// No credentials or proxy server are passed, so the shared proxy instance keeps
			// whatever an earlier call set.
			return ExecuteMethod(null, null, endpoint, methodName, alias, args, allowLocking );
		}
		
		/// <summary>
		/// Executes the method described by the specified name and alias.
		/// </summary>
		/// <param name="endpointUrl"></param>
		/// <param name="methodName"></param>
		/// <param name="alias"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public ProxyMethodExecResult ExecuteMethod(
			CredentialInfo credInfo, 
			ProxyServerInfo proxyServer, 
			string endpointUrl, 
			string methodName, 
			string alias, 
			object[] args, 
			bool allowLocking )
		{
			Uri endpoint = new Uri( endpointUrl );
			return ExecuteMethod(credInfo, proxyServer, endpoint, methodName, alias, args, allowLocking );
		}

        /// <summary>
        /// Executes the method described by the specified name and alias at the
        /// specified web service location.
        /// </summary>
        /// <param name="credInfo"></param>
        /// <param name="proxyServer"></param>
        /// <param name="endpoint"></param>
        /// <param name="MethodName"></param>
        /// <param name="alias"></param>
        /// <param name="args"></param>
        /// <param name="allowLocking"></param>
        /// <returns></returns>
        public ProxyMethodExecResult ExecuteMethod(
			CredentialInfo credInfo, 
			ProxyServerInfo proxyServer, 
			WebServiceUrl endpoint, 
			string MethodName, 
			string alias, 
			object[] args, 
			bool allowLocking )
		{
			return ExecuteMethod(credInfo, proxyServer, endpoint.Url, MethodName, alias, args, allowLocking);
		}
		
		/// <summary>
		/// Executes the method described by the specified name and alias.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="endpoint"></param>
		/// <param name="args"></param>
		/// <param name="allowLocking"></param>
		/// <returns></returns>
		public ProxyMethodExecResult ExecuteMethod(
			CredentialInfo credInfo, 
			ProxyServerInfo proxyServer, 
			Uri endpoint, 
			string methodName,
			string alias,
			object[] args, 
			bool allowLocking )
        {
            object result = null;
            try
            {
                // Setup runs before the method lookup, so the proxy's credentials, proxy and Url
                // are updated even when the method is then not found.
                SetupServiceForExecute( ActiveService, credInfo, proxyServer, endpoint );

                // Get the execution method
                MethodInfo mi = GetExecutionMethod( methodName, alias );
                if( mi == null )
                {
                    if( string.IsNullOrEmpty( alias ) )
                        throw new ArgumentException( string.Format("The method '{0}' was not found.", methodName) );
                    else
                        throw new ArgumentException( string.Format("The method '{0}' with alias '{1}' was not found.", methodName, alias) );
                }

                // ArgumentException, including a missing method, propagates to the caller. Any
                // other failure comes back inside a result holding the exception and the last SOAP
                // request and response.
                return Execute( ActiveService, mi, args, allowLocking );
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Failures reaching here come from setup or lookup, before any invocation result
                // exists.
                if( allowLocking )
                {
                    return new ProxyMethodExecResult( e, result, GetLastSoapRequest(_serviceInstance), GetLastSoapResponse(_serviceInstance));
                }
                else
                {
                    return new ProxyMethodExecResult( e, GetNoLockResult( result ), GetLastSoapRequest(_serviceInstance), GetLastSoapResponse(_serviceInstance));
                }
            }
        }


		public ProxyMethodExecResult Execute( object serviceInstance, MethodInfo mi, object[] args, bool allowLocking )
		{
            object invokeResult = null;
            try
            {
                // Times only the invoke, using wall-clock DateTime.Now. The span covers the
                // network round trip but not setup, and a clock change during the call skews it.
                DateTime start = DateTime.Now;
                // MethodInfo.Invoke wraps exceptions thrown by the proxy method in
                // TargetInvocationException, which falls to the general catch. An
                // ArgumentException from Invoke itself means an argument type does not match its
                // parameter.
                invokeResult = mi.Invoke(serviceInstance, args);
                TimeSpan ts = DateTime.Now - start;
                // With allowLocking false, results built from generated-assembly types are wrapped
                // or turned into a DataSet by GetNoLockResult before being returned.
                if (allowLocking)
                {
                    return new ProxyMethodExecResult(invokeResult, GetLastSoapRequest(serviceInstance), GetLastSoapResponse(serviceInstance), start, ts);
                }
                else
                {
                    return new ProxyMethodExecResult(GetNoLockResult(invokeResult), GetLastSoapRequest(serviceInstance), GetLastSoapResponse(serviceInstance), start, ts);
                }
            }
            catch (ArgumentException) // do NOT trap input errors as these should not be returned
            {
                throw;
            }
            catch (Exception e)
            {
                if (allowLocking)
                {
                    return new ProxyMethodExecResult(e, invokeResult, GetLastSoapRequest(serviceInstance), GetLastSoapResponse(serviceInstance));
                }
                else
                {
                    return new ProxyMethodExecResult(e, GetNoLockResult(invokeResult), GetLastSoapRequest(serviceInstance), GetLastSoapResponse(serviceInstance));
                }
            }
        }


		/// <summary>
		/// Sets up the specified service for execution.
		/// </summary>
		/// <param name="credInfo"></param>
		/// <param name="proxyServer"></param>
		/// <param name="endpoint"></param>
		public void SetupServiceForExecute( 
			object serviceInstance, 
			CredentialInfo credInfo, 
			ProxyServerInfo proxyServer, 
			Uri endpoint )
		{
			// Process any credential information
			ICredentials creds = ( credInfo == null ) ? null : credInfo.Create( endpoint );
			// Credentials are applied only when supplied. A null credInfo, or a null from Create,
			// leaves the proxy's existing Credentials in place.
			if( creds != null )
			{
				PropertyInfo prop = ActiveServiceType.GetProperty( "Credentials" );
				if( prop != null )
				{
					prop.SetValue( serviceInstance, creds, null );
				}
			}

			// Process any proxy information
			if( proxyServer != null && proxyServer.Enabled )
			{
				// The Proxy property is found by name; a type without it is skipped. Disabled or
				// null proxy info leaves the current value unchanged.
				PropertyInfo prop = ActiveServiceType.GetProperty( "Proxy" );
				if( prop != null )
				{
					prop.SetValue( serviceInstance, proxyServer.Create(), null );
				}
			}

			// Now set the URL if available
			PropertyInfo urlProp = ActiveServiceType.GetProperty( "Url" );
			// The endpoint is applied on every call when the type has a Url property, replacing
			// any earlier value.
			if( urlProp != null )
			{
				urlProp.SetValue( serviceInstance, endpoint.ToString(), null );
			}
		}


		/// <summary>
		/// Gets the method to execute for the specified name and alias.
		/// </summary>
		/// <param name="methodName"></param>
		/// <param name="alias"></param>
		/// <returns></returns>
		public MethodInfo GetExecutionMethod( string methodName, string alias )
		{
			MethodInfo mi = null;
			// With an alias, both name and alias must match, and only SOAP-attributed methods are
			// searched. Without one, Type.GetMethod finds any public method by name and throws
			// AmbiguousMatchException when the name is overloaded.
			if( !string.IsNullOrEmpty( alias ) )
			{
				MethodInfo[] meths = GetAvailableMethods( ActiveServiceType );
				foreach( MethodInfo m in meths )
				{
					if( m.Name == methodName && GetMethodAlias( m ) == alias )
					{
						mi = m;
						break;
					}
				}
			}
			else
			{
				mi = ActiveServiceType.GetMethod( methodName );
			}
			return mi;
		}

        #endregion

        /// <summary>
		/// Returns a new custom class that represents the indicated object.
		/// </summary>
		/// <param name="res"></param>
		/// <returns></returns>
		public object GetNoLockResult( object res )
		{
			// A null result becomes a NullMethodResult, so callers always receive an object.
			if( res == null )
			{
				return new NullMethodResult();
			}

			// Get the result type
			Type resType = res.GetType();

			// Check for the associated custom class name...
			if( resType.FullName.IndexOf(Descriptor.Namespace) >= 0 )
			{
				if( resType.IsArray )
				{
					return Core.Data.DataXForm.ClassArrayToDataSet( res, false, true );
				}
				else
				{
					return new NoLockCustomClass(res);
				}
			}

			// Return standard XML nodes.  Note that the SOAP response always
			// returns XmlNode instances but these are the only ones that
			// are not DataSets.
			if( res is System.Xml.XmlNode )
			{
				return new NoLockXMLFragment( (System.Xml.XmlNode) res );
			}
			return res;
		}

		#region Utility Methods
		protected string GetLastSoapRequest()
		{
			return GetLastSoapRequest(ActiveService);
		}

		protected string GetLastSoapRequest(object serviceInstance)
		{
			try
			{
				// Reads the proxy's SoapRequestUTF8 property. Any failure, such as a missing
				// property or a null value, yields null rather than an exception.
				PropertyInfo prop = ActiveServiceType.GetProperty( "SoapRequestUTF8" );
				object res = prop.GetValue( serviceInstance, null );
				return res.ToString();
			}
			catch( Exception )
			{
				return null;
			}
		}

		protected string GetLastSoapResponse()
		{
			return GetLastSoapResponse(ActiveService);
		}

		protected string GetLastSoapResponse(object serviceInstance)
		{
			try
			{
				// Same as the request reader, using SoapResponseUTF8.
				PropertyInfo prop = ActiveServiceType.GetProperty( "SoapResponseUTF8" );
				object res = prop.GetValue( serviceInstance, null );
				return res.ToString();
			}
			catch( Exception )
			{
				return null;
			}
		}
		#endregion
	}
}
