using System;
using System.Reflection;
using System.Drawing.Imaging;
using System.Drawing;

using System.Windows.Forms;

using AllaRia.Core;
using AllaRia.Core.Viewers;
using AllaRia.Core.Security;
using AllaRia.Core.Data;
using AllaRia.Core.Controls.Collection;
using AllaRia.Core.Controls.UIEditors;
using AllaRia.WebServices.ProxyGen;
using AllaRia.Scripting;

namespace AllaRia.WebServices
{
	/// <summary>
	/// This is the top and central class for all shim level activity.  The purpose of
	/// this class is to provide a way for client applications to process web services
	/// by dynamic proxy generation.
	/// </summary>
	public class WebServiceShim : MarshalByRefObject
	{
		/// <summary>
		/// Each construction registers the SOAP message extension with the pipeline configuration.
		/// </summary>
		public WebServiceShim()
		{
			// Under Mono, once the web services section is read the config's <system.data> providers
			// can no longer be found, so they are read first.
			System.Data.Common.DbProviderFactories.GetFactoryClasses();
			// Inject the extension
			PipelineConfiguration.InjectExtension( typeof(SoapMessageAccessClientExtension) );
		}

		/// <summary>
		/// Returning null gives this remoted object an infinite lease, so it lives as long as its
		/// AppDomain.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public WebMethodDefintion GetMethodDefinition( string methodName )
		{
			return MethodAccessor.MethodDefinitions[methodName];
		}

		private ProxyDescriptor _proxyDescriptor;
		public ProxyDescriptor ProxyDescriptor
		{
			get { return _proxyDescriptor; }
			set { _proxyDescriptor = value; }
		}

		private int _selectedServiceIndex = -1;
		
		/// <summary>
		/// The currently selected service index or -1 for default.
		/// </summary>
		protected int SelectedServiceIndex
		{
			get 
			{
				// With no explicit selection, falls back to the first service, or to -1 when the
				// descriptor lists none. -1 makes the accessor constructor throw.
				if( _selectedServiceIndex < 0 && ProxyDescriptor != null )
				{
					if( ProxyDescriptor.Services == null || ProxyDescriptor.Services.Count <= 0 )
					{
						return -1;
					}
					return 0;
				}
				return _selectedServiceIndex;
			}
			set { _selectedServiceIndex = value; }
		}

		protected ProxyMethodAccessor MethodAccessor
		{
			get
			{
				// The accessor is created once for the descriptor present at that moment.
				// Assigning a different descriptor later does not rebuild it; only a null
				// descriptor clears it.
				if( _methodAccessor == null && ProxyDescriptor != null )
				{
					_methodAccessor = new ProxyMethodAccessor( ProxyDescriptor, SelectedServiceIndex );
				}
				else if( ProxyDescriptor == null )
				{
					_methodAccessor = null;
				}

				return _methodAccessor;
			}
		}


		public ProxyNamedMethodList MethodNames
		{
			get
			{
				// Returns an empty list rather than null when no descriptor is set.
				if( MethodAccessor == null )
				{
					return new ProxyNamedMethodList();
				}
				return MethodAccessor.MethodNames;
			}
		}

		private ExecutionStatus _execStatus;

		public ExecutionStatus ExecStatus
		{
			get { return _execStatus; }
			set { _execStatus = value; }
		}

		
		public enum ExecutionStatus
		{
			None,
			Cancelled,
			Started,
			Ended
		}
		
		private ProxyMethodAccessor _methodAccessor;
		private WebMethodExecuter _executer;

		public WebMethodExecuter Executer
		{
			get 
			{
				if( _executer == null )
				{
					// Handlers are attached once, when the executer is created. They copy its
					// events into LastResults, LastException and ExecStatus.
					_executer = new WebMethodExecuter( this );
					_executer.ExecStarted += new WebMethodExecuter.ExecStartedEventHandler(_executer_ExecStarted);
					_executer.HandleResults += new WebMethodExecuter.HandleResultsEventHandler(_executer_HandleResults);
					_executer.ExecException += new WebMethodExecuter.ExecExceptionEventHandler(_executer_ExecException);
					_executer.ExecEnded += new WebMethodExecuter.ExecEndedEventHandler(_executer_ExecEnded);
					ExecStatus = ExecutionStatus.None;
				}

				return _executer; 
			}
		}
		
		[NonSerialized] 
		private ProxyMethodExecResult _lastResults; 

		public ProxyMethodExecResult LastResults
		{
			get { return _lastResults; }
		}
	
		[NonSerialized] 
		private Exception _lastException;

		public Exception LastException
		{
			get 
			{ 
				lock(this)
				{
					return _lastException;
				}
			}
		}

		/// <summary>
		/// Drops cached state so the next use rebuilds the accessor, executer and argument dialog.
		/// Setup params are kept.
		/// </summary>
		public void ReleaseAll()
		{
			_proxyDescriptor = null;
			_methodAccessor = null;
			_lastResults = null;
			_lastException = null;
			_executer = null;
			_argumentDialog = null;
			_lastOperationName = null;
		}

		private void _executer_HandleResults(object sender, WebMethodExecuter.WebMethodResultArgs e)
		{
			_lastResults = e.Results;
		}

		private void _executer_ExecException(object sender, WebMethodExecuter.WebMethodExecExceptionArgs e)
		{
			_lastException = e.Exception;
		}

		private void _executer_ExecEnded(object sender, WebMethodExecuter.WebMethodExecArgs e)
		{
			ExecStatus = ExecutionStatus.Ended;
		}

		private void _executer_ExecStarted(object sender, WebMethodExecuter.WebMethodExecArgs e)
		{
			// A new run clears the previous results and exception, so stale values are never read
			// while it is in progress.
			_lastResults = null;
			_lastException = null;
			ExecStatus = ExecutionStatus.Started;
		}

		// This is the form that prompts users for operation arguments.
		private WSSetupParams _setupParams;
		private UI.ArgumentInputForm _argumentDialog;
		private string _lastOperationName;

		public void ShowAssemblies()
		{
			AssemblyDisplayForm frm = new AssemblyDisplayForm();
			frm.ShowDialog();
		}

		public WSSetupParams SetupParams
		{
			get
			{
				// Created on first read, so callers never get null.
				if( _setupParams == null )
				{
					_setupParams = new WSSetupParams(null, null, -1, null, null, null, null, null, null, -1, Color.Empty);
				}
				return _setupParams;
			}
		}

		/// <summary>
		/// Sets the current setup parameters.
		/// </summary>
		/// <param name="setupParams"></param>
		public void SetSetupParams( WSSetupParams setupParams )
		{
			_setupParams = setupParams;
		}

		public virtual ProxyMethodExecResult ExecuteOperation( WebServiceUrl location, CredentialInfo credInfo, WebMethodDefintion methodDef, object[] args )
		{
			// Always uses no-lock mode, so results of generated types come back wrapped or as
			// DataSets. The proxy server comes from the current setup params.
			return MethodAccessor.ExecuteMethod( 
				credInfo, 
				(SetupParams == null) ? null : SetupParams.ProxyServer,
				location, 
				methodDef.Name, 
				methodDef.Alias, 
				args, 
				false );
		}

		protected void ShowAssemblies( string Tag )
		{
			ShowAssemblies( Tag, AppDomain.CurrentDomain );
		}

		protected void ShowAssemblies( string Tag, AppDomain domain )
		{
			if( Tag != null )
			{
				Console.WriteLine( domain.FriendlyName + ":  " + Tag );
			}
			Assembly[] assemblies = domain.GetAssemblies();
			foreach( Assembly a in assemblies )
			{
				Console.WriteLine( "\t{0}", a.GetName().Name );
			}
		}

		/// <summary>
		/// The arguments arrive as a binary-serialized object array; null means none.
		/// </summary>
		public void ExecuteMethod( IWSConnection conn, string methodName, byte[] binaryArgs )
		{
			object[] args = null;
			if( binaryArgs != null )
			{
				using( System.IO.MemoryStream ms = new System.IO.MemoryStream( binaryArgs ) )
				{
					args = (object[]) new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize( ms );
				}
			}
			ExecuteMethod( conn, methodName, args );
		}

		/// <summary>
		/// An empty or whitespace name, or one missing from MethodDefinitions, is reported in a
		/// message box and the run is marked Cancelled. Methods with an alias are looked up by that
		/// alias.
		/// </summary>
		public void ExecuteMethod( IWSConnection conn, string methodName, object[] args )
		{
			// Verify the inputs
			if( methodName == null || methodName.Trim().Length == 0 )
			{
				MessageBoxProvider.Instance.Show( "Please select a valid method to execute." , "Invalid Method");
				ExecStatus = ExecutionStatus.Cancelled;
				return;
			}

			// Is the operation defined?
			if( !MethodAccessor.MethodDefinitions.ContainsKey( methodName ) )
			{
				MessageBoxProvider.Instance.Show( string.Format( "The requested method '{0}' was not found.", methodName ), "Missing Method" );
				ExecStatus = ExecutionStatus.Cancelled;
				return;
			}

			// Get the definition
			WebMethodDefintion def = MethodAccessor.MethodDefinitions[ methodName ];

			// Create a new request
			WebMethodToExecute req = new WebMethodToExecute( conn, def, args );

			// Prompt the user and run the associated operation
			// If do not have args, we can let user edit...
			QueryForRun( req, args == null );
		}
		
		public void QueryForRun( WebMethodToExecute action, bool allowArgumentEdit )
		{
			// Must we create the argument form?
			if( (_argumentDialog == null) ||
				((_lastOperationName != null) && (_lastOperationName != action.MethodDefinition.Name)) )
			{
				_argumentDialog = new UI.ArgumentInputForm( action );
			}
			else
			{
				_argumentDialog.Action = action;
			}
			
			// Patch up arguments - these may not be correct
			_argumentDialog.EnableImportExport = SetupParams.LicenseLevel >= 0;
			_argumentDialog.CustomArgNamespace = ProxyDescriptor.Namespace;
			if( SetupParams.ParameterFiles != null )
			{
				_argumentDialog.FileLocParams = SetupParams.ParameterFiles;
			}

			// Process configuration file parameters
			if( SetupParams.AssemblyTempPath != null )
			{
				// Update temporary path if specified
				WSBaseConnection.AssemblyTemporaryPath = SetupParams.AssemblyTempPath;
			}

			// These assignments replace process-wide singletons, so each run's setup params also
			// apply to everything that uses those providers afterward.
			if( SetupParams.CustomCollectionEditor != null )
			{
				// Update collection editor if specified
				CollectionEditorProvider.Instance = SetupParams.CustomCollectionEditor;
			}

			if( SetupParams.SignatureProvider != null )
			{
				// Update secure signature provider if specified
				SecureSignatureProvider.Instance = SetupParams.SignatureProvider;
			}

			if( SetupParams.TextContainerProvider != null )
			{
				// Update text viewer provider if specified
				TextContainerProvider.Instance = SetupParams.TextContainerProvider;
			}

			if( SetupParams.ScriptFactory != null )
			{
				// Update sript factory if specified
				ScriptFactory.Instance = SetupParams.ScriptFactory;
			}


			// Update DotNetBar appearances
			if( SetupParams.Office2007ColorScheme >= 0 )
			{
				// Update
				DevComponents.DotNetBar.RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(
					(DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme) SetupParams.Office2007ColorScheme,
					SetupParams.Office2007CustomColor );
			}

			// Save the operation name for later
			// We must recreate a new operation form if it changed
			_lastOperationName = action.MethodDefinition.MethodName;

			// Run the associated delegate
			bool hasArgs = (action.MethodDefinition.Parameters != null) && (action.MethodDefinition.Parameters.Length > 0);
			// Runs without the dialog when the operation takes no parameters or editing is not
			// allowed. Closing the dialog with anything but OK marks the run Cancelled.
			if( !hasArgs || !allowArgumentEdit || _argumentDialog.ShowDialog() == DialogResult.OK )
			{
				// The dialog's Action holds the request set above, even when the dialog was not
				// shown.
				Executer.RunAction( _argumentDialog.Action );
			}
			else
			{
				ExecStatus = ExecutionStatus.Cancelled;
			}
		}

		/// <summary>
		/// Sets the specified connections to the indicated definition.  If the connection definition is null,
		/// then we use the default database connection definitions.
		/// </summary>
		/// <param name="connections"></param>
		public void SetDBConnections( DBConnectionDefList connections )
		{
			DataSetEditor.DBConnections = connections;
		}
	}
}
