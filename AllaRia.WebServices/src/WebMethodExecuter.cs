using System;
using System.Reflection;
using System.Threading;

using AllaRia.Core.AppServices;
using AllaRia.WebServices.ProxyGen;

namespace AllaRia.WebServices
{
	/// <summary>
	/// Runs one web method call on its own thread inside the shim domain and reports its start,
	/// results or exception, and end through events.
	/// </summary>
	public class WebMethodExecuter
	{
		#region Delegates and Event Args
		public delegate void ExecStartedEventHandler(object sender, WebMethodExecArgs e);
		public delegate void ExecEndedEventHandler(object sender, WebMethodExecArgs e);
		public delegate void ExecExceptionEventHandler(object sender, WebMethodExecExceptionArgs e);
		public delegate void HandleResultsEventHandler(object sender, WebMethodResultArgs e);

		/// <summary>
		/// Serializable, since the arguments cross from the shim domain to the caller.
		/// </summary>
		[Serializable]
		public class WebMethodExecArgs : EventArgs
		{
			private IWSConnection _conn;
			private string _methodName;
			private DateTime _start;
			private DateTime _end;
			private bool _cancelled;

			public IWSConnection Connection { get { return _conn; } }
			public string MethodName { get { return _methodName; } }
			public DateTime StartTime { get { return _start; } }
			public DateTime EndTime { get { return _end; } }
			public bool Cancelled { get { return _cancelled; } }

			public WebMethodExecArgs(IWSConnection conn, string methodName, DateTime start)
				: this(conn, methodName, start, start, false)
			{
			}

			public WebMethodExecArgs(IWSConnection conn, string methodName, DateTime start, DateTime end, bool cancelled)
			{
				_conn = conn;
				_methodName = methodName;
				_start = start;
				_end = end;
				_cancelled = cancelled;
			}
		}

		[Serializable]
		public class WebMethodExecExceptionArgs : WebMethodExecArgs
		{
			private Exception _ex;
			private string _soapRequest;
			private string _soapResponse;

			public Exception Exception { get { return _ex; } }
			public string SoapRequest { get { return _soapRequest; } }
			public string SoapResponse { get { return _soapResponse; } }

			public WebMethodExecExceptionArgs(IWSConnection conn, string methodName, Exception ex, string soapRequest, string soapResponse)
				: base(conn, methodName, DateTime.Now)
			{
				_ex = ex;
				_soapRequest = soapRequest;
				_soapResponse = soapResponse;
			}
		}

		[Serializable]
		public class WebMethodResultArgs : WebMethodExecArgs
		{
			private ProxyMethodExecResult _results;

			public ProxyMethodExecResult Results { get { return _results; } }
			public string SoapRequest { get { return _results == null ? null : _results.SoapRequest; } }
			public string SoapResponse { get { return _results == null ? null : _results.SoapResponse; } }

			public WebMethodResultArgs(IWSConnection conn, string methodName, DateTime start, DateTime end, ProxyMethodExecResult results)
				: base(conn, methodName, start, end, false)
			{
				_results = results;
			}
		}
		#endregion

		public event ExecStartedEventHandler ExecStarted;
		public event HandleResultsEventHandler HandleResults;
		public event ExecExceptionEventHandler ExecException;
		public event ExecEndedEventHandler ExecEnded;

		private WebServiceShim _shim;

		/// <summary>
		/// Calls go straight to this shim: the action's connection is a copy made for this domain,
		/// and calling through it would build a second caller here.
		/// </summary>
		public WebMethodExecuter(WebServiceShim shim)
		{
			_shim = shim;
		}

		/// <summary>
		/// Returns at once; the call runs on a background thread.
		/// </summary>
		public void RunAction(WebMethodToExecute action)
		{
			Thread thread = new Thread(new ParameterizedThreadStart(Execute));
			thread.IsBackground = true;
			thread.Start(action);
		}

		/// <summary>
		/// A failed call raises its results (which hold the SOAP messages) and then the exception;
		/// the ended event always follows.
		/// </summary>
		protected virtual void Execute(object data)
		{
			WebMethodToExecute action = (WebMethodToExecute)data;
			IWSConnection conn = action.Connection;
			string methodName = action.MethodDefinition.MethodName;
			DateTime start = DateTime.Now;
			action.StartTime = start;
			try
			{
				OnExecStarted(new WebMethodExecArgs(conn, methodName, start));
				ProxyMethodExecResult result = _shim.ExecuteOperation(conn.SelectedUrl, conn.CredInfo, action.MethodDefinition, action.Args);
				action.Results = result;
				action.EndTime = DateTime.Now;
				OnHandleResults(new WebMethodResultArgs(conn, methodName, start, action.EndTime, result));
				if (result != null && result.Exception != null)
				{
					action.Exception = Unwrap(result.Exception);
					OnExecException(new WebMethodExecExceptionArgs(conn, methodName, action.Exception, result.SoapRequest, result.SoapResponse));
				}
			}
			catch (Exception ex)
			{
				LogService.Instance.Write(ex);
				action.Exception = Unwrap(ex);
				OnExecException(new WebMethodExecExceptionArgs(conn, methodName, action.Exception, null, null));
			}
			finally
			{
				if (action.EndTime == DateTime.MinValue)
					action.EndTime = DateTime.Now;
				OnExecEnded(new WebMethodExecArgs(conn, methodName, start, action.EndTime, false));
			}
		}

		/// <summary>
		/// The proxy is invoked by reflection, so a fault from the service arrives wrapped.
		/// </summary>
		protected static Exception Unwrap(Exception ex)
		{
			if (ex is TargetInvocationException && ex.InnerException != null)
				return ex.InnerException;
			return ex;
		}

		protected virtual void OnExecStarted(WebMethodExecArgs e)
		{
			if (ExecStarted != null)
				ExecStarted(this, e);
		}

		protected virtual void OnHandleResults(WebMethodResultArgs e)
		{
			if (HandleResults != null)
				HandleResults(this, e);
		}

		protected virtual void OnExecException(WebMethodExecExceptionArgs e)
		{
			if (ExecException != null)
				ExecException(this, e);
		}

		protected virtual void OnExecEnded(WebMethodExecArgs e)
		{
			if (ExecEnded != null)
				ExecEnded(this, e);
		}
	}
}
