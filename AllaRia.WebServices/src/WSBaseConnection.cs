using System;

using AllaRia.Core;
using AllaRia.WebServices.ProxyGen;

namespace AllaRia.WebServices
{
	/// <summary>
	/// Common state of every web service connection: URLs, credentials, proxy, the cached method
	/// list and the execution events. Subclasses supply the service itself.
	/// </summary>
	[Serializable]
	public abstract class WSBaseConnection : BaseNamedObject, IWSConnection
	{
		#region Static Members
		private static string _assemblyTemporaryPath;

		/// <summary>
		/// Folder of the generated proxy assemblies; static, so each AppDomain holds its own copy.
		/// </summary>
		public static string AssemblyTemporaryPath
		{
			get { return _assemblyTemporaryPath; }
			set { _assemblyTemporaryPath = value; }
		}
		#endregion

		#region Events
		// Events are not serialized: the connection is saved to the settings file and copied into
		// the shim domain, and neither may carry the handlers with it.
		[field: NonSerialized]
		public event WebMethodExecuter.ExecStartedEventHandler ExecStarted;
		[field: NonSerialized]
		public event WebMethodExecuter.ExecEndedEventHandler ExecEnded;
		[field: NonSerialized]
		public event WebMethodExecuter.ExecExceptionEventHandler ExecException;
		[field: NonSerialized]
		public event WebMethodExecuter.HandleResultsEventHandler HandleResults;

		protected virtual void OnExecStarted(WebMethodExecuter.WebMethodExecArgs e)
		{
			if (ExecStarted != null)
				ExecStarted(this, e);
		}

		protected virtual void OnExecEnded(WebMethodExecuter.WebMethodExecArgs e)
		{
			if (ExecEnded != null)
				ExecEnded(this, e);
		}

		protected virtual void OnExecException(WebMethodExecuter.WebMethodExecExceptionArgs e)
		{
			if (ExecException != null)
				ExecException(this, e);
		}

		protected virtual void OnHandleResults(WebMethodExecuter.WebMethodResultArgs e)
		{
			if (HandleResults != null)
				HandleResults(this, e);
		}
		#endregion

		#region Members
		private string _classTypeName;
		private bool _ignoreSSLErrors;
		private CredentialInfo _credInfo = new CredentialInfo();
		private ProxyServerInfo _proxyServer;
		private WebServiceUrlList _urls = new WebServiceUrlList();
		private int _selectedUrlIndex;
		private ProxyNamedMethodList _methodNames;
		#endregion

		public string ClassTypeName
		{
			get { return _classTypeName; }
			set { _classTypeName = value; }
		}

		public bool IgnoreSSLErrors
		{
			get { return _ignoreSSLErrors; }
			set { _ignoreSSLErrors = value; }
		}

		/// <summary>
		/// Never null: assigning null restores empty credentials.
		/// </summary>
		public CredentialInfo CredInfo
		{
			get
			{
				if (_credInfo == null)
					_credInfo = new CredentialInfo();
				return _credInfo;
			}
			set { _credInfo = value; }
		}

		public ProxyServerInfo ProxyServer
		{
			get { return _proxyServer; }
			set { _proxyServer = value; }
		}

		/// <summary>
		/// Never null: assigning null restores an empty list.
		/// </summary>
		public WebServiceUrlList Urls
		{
			get
			{
				if (_urls == null)
					_urls = new WebServiceUrlList();
				return _urls;
			}
			set { _urls = value; }
		}

		public int SelectedUrlIndex
		{
			get { return _selectedUrlIndex; }
			set { _selectedUrlIndex = value; }
		}

		/// <summary>
		/// Null while the index falls outside Urls.
		/// </summary>
		public WebServiceUrl SelectedUrl
		{
			get
			{
				if (SelectedUrlIndex < 0 || SelectedUrlIndex >= Urls.Count)
					return null;
				return Urls[SelectedUrlIndex];
			}
		}

		/// <summary>
		/// Loaded on first read through GetMethodNames and kept until cleared.
		/// </summary>
		public ProxyNamedMethodList MethodNames
		{
			get
			{
				if (_methodNames == null)
					_methodNames = GetMethodNames();
				return _methodNames;
			}
			protected set { _methodNames = value; }
		}

		public void ClearMethodNames()
		{
			MethodNames = null;
		}

		public void ReloadMethodNames()
		{
			MethodNames = GetMethodNames();
		}

		protected abstract ProxyNamedMethodList GetMethodNames();

		public abstract string CachedWSDL { get; }
		public abstract string CachedNewWSDL { get; }

		public abstract void SetSetupParams(WSSetupParams setupParams);
		public abstract bool CreateWebService(bool clearCache);
		public abstract bool ClearServiceInstance();

		public abstract bool ServiceFailedToCreate { get; }
		public abstract bool ServiceExists { get; }

		public abstract void ExecuteMethod(string methodName, byte[] binaryArgs);
		public abstract void ExecuteMethod(string methodName, object[] args);

		public abstract ProxyMethodExecResult ExecuteOperation(WebMethodDefintion methodDef, object[] args);
	}

	/// <summary>
	/// The registered web service connections.
	/// </summary>
	[Serializable]
	public class WSConnectionList : NamedObjectList<WSBaseConnection>
	{
	}
}
