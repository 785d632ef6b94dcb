/*
 * Represents a web service connection defined by a WSDL location. The proxy descriptor is loaded
 * lazily from ProxyDescriptorCache, keyed by that location, or built fresh by CreateWebService. It
 * is dropped when the location changes or the internal state is cleared. Every call goes through a
 * WebServiceCaller fetched from WebServiceCallerCache on each access. ExecuteMethod starts the
 * shim and hands waiting to a new thread, which polls the shim's status and raises the started,
 * results or exception, and ended events, while ExecuteOperation runs synchronously and returns
 * its result.
 */
using System;
using System.Web.Services;

using AllaRia.Core;
using AllaRia.Core.AppServices;
using AllaRia.WebServices.ProxyGen;

namespace AllaRia.WebServices {
    [Serializable]
    public class WSDLConnection : WSBaseConnection {
        /// <summary>
        /// The descriptor is filled from the shared cache only when the cache already holds an
        /// entry for the current WSDL location; otherwise this stays null until CreateWebService
        /// builds one. A null result is not remembered, so the cache is checked again on each read.
        /// </summary>
        public ProxyDescriptor ProxyDescriptor {
            get {
                if (_proxyDescriptor == null && ProxyDescriptorCache.Instance.Contains(WSDLLocation)) {
                    _proxyDescriptor = ProxyDescriptorCache.Instance.Get(WSDLLocation, CredInfo, ProxyServer, IgnoreSSLErrors);
                }
                return _proxyDescriptor;
            }
        }
        ProxyDescriptor _proxyDescriptor;

        /// <summary>
        /// With no stored index and a loaded descriptor, this falls back to the first service (0),
        /// or to -1 when there are no services. ServiceName and Endpoint turn -1 into null. Without
        /// a descriptor, the stored field is returned as is.
        /// </summary>
        protected int SelectedServiceIndex {
            get {
                if (_selectedServiceIndex < 0 && ProxyDescriptor != null) {
                    if (ProxyDescriptor.Services == null || ProxyDescriptor.Services.Count <= 0)
                        return -1;
                    return 0;
                }
                return _selectedServiceIndex;
            }
        }
        private int _selectedServiceIndex = -1;

        public string WSDLLocation {
            get {
                return _wsdlLoc;
            }
            set {
                // Only a real change of location discards the descriptor, so assigning the same
                // value again keeps the loaded proxy.
                bool changed = _wsdlLoc != value;
                _wsdlLoc = value;
                if (changed)
                    _proxyDescriptor = null;
            }
        }
        string _wsdlLoc;

        public override string CachedWSDL {
            get {
                if (ProxyDescriptor == null) return null;
                return ProxyDescriptor.WSDLSource;
            }
        }

        public override string CachedNewWSDL {
            get {
                if (ProxyDescriptor == null) return null;
                return ProxyDescriptor.LatestWSDLSource;
            }
        }

        /// <summary>
        /// Nothing is held on the connection: each read asks the cache again, passing the location,
        /// selected URL, credentials, proxy server, assembly path and SSL flag.
        /// </summary>
        public WebServiceCaller Caller {
            get {
                return WebServiceCallerCache.Instance.Get(WSDLLocation, SelectedUrl, CredInfo, ProxyServer, AssemblyTemporaryPath, IgnoreSSLErrors);
            }
        }

        public string ServiceName {
            get {
                if (ProxyDescriptor == null || SelectedServiceIndex < 0) return null;
                return ProxyDescriptor.Services[SelectedServiceIndex].ClassTypeName;
            }
        }

        public string Endpoint {
            get {
                if (ProxyDescriptor == null || SelectedServiceIndex < 0) return null;
                return ProxyDescriptor.Services[SelectedServiceIndex].DefaultEndpointURL;
            }
        }

        public string TempDomainName {
            get {
                // For example, the name is "WS_" followed by the MD5 sum of the location, so two
                // connections with the same location get the same name.
                return string.Format("WS_{0}", Utils.GetMd5Sum(WSDLLocation));
            }
        }

        public override void SetSetupParams(WSSetupParams setupParams) {
            if (Caller == null)
                throw new Exception("WSDL Connection not properly initialized");
            Caller.Shim.SetSetupParams(setupParams);
        }

        public override bool CreateWebService(bool clearCache) {
			// The caller is read once so the catch block clears the same shim that was assigned.
			WebServiceCaller caller = Caller;
            bool ret = false;
            try {
				ProxyCreateParams proxyParams = new ProxyCreateParams();
				proxyParams.Credentials = CredInfo;
				proxyParams.WSDLLocation = new Uri(WSDLLocation);
				proxyParams.ProxyServer = ProxyServer;

				ProxyFactory factory = new ProxyFactory();
				// The factory is used directly and the cache is bypassed. Its result is then
				// shared with the shim so both use the same proxy.
				_proxyDescriptor = factory.Create(proxyParams);
                caller.Shim.ProxyDescriptor = _proxyDescriptor;

                ret = true;
                _serviceFailedToCreate = false;
            } catch (Exception ex) {
                LogService.Instance.Write(ex);
                ret = false;
                _serviceFailedToCreate = true;

                //Clear proxy information since it's probably invalid anyway
				_proxyDescriptor = null;
                caller.Shim.ProxyDescriptor = null;
            }
            return ret;
        }

        public virtual string GenerateSource(ProxyCreateParams createParams) {
            string code = null;
            try {
				// The caller's parameters are overwritten with this connection's credentials,
				// location and proxy, and assembly file output is turned off. The descriptor built
				// here is not stored; after logging, any failure yields null.
				createParams.Credentials = CredInfo;
				createParams.WSDLLocation = new Uri(WSDLLocation);
				createParams.ProxyServer = ProxyServer;
				createParams.GenerateAssemblyFile = false;
				
				ProxyFactory factory = new ProxyFactory();
				ProxyDescriptor descriptor = factory.Create(createParams);
                code = descriptor.SourceCode;
            } catch (Exception ex) {
                LogService.Instance.Write(ex);
                code = null;
            }
            return code;
        }
		
        public override bool ClearServiceInstance() {
            bool ret = false;
            try {
                // If Unload throws, the error is logged, false is returned and the internal state
                // is left unchanged.
                ret = WebServiceCallerCache.Instance.Unload(WSDLLocation);
                ClearInternalState();
            } catch (Exception ex) {
                LogService.Instance.Write(ex);
            }
            return ret;
        }

        public void ClearInternalState() {
            _proxyDescriptor = null;
            MethodNames = null;
        }

        public override bool ServiceFailedToCreate {
            get { return _serviceFailedToCreate; }
        }

        /// <summary>
        /// Not serialized, so a deserialized connection reads false until CreateWebService runs
        /// again.
        /// </summary>
        [NonSerialized]
        protected bool _serviceFailedToCreate;

        public override bool ServiceExists { 
            get {
                return Caller != null && !ServiceFailedToCreate;
            }
        } 

        protected override ProxyNamedMethodList GetMethodNames() {
            return Caller.Shim.MethodNames;
        }

        public override void ExecuteMethod(string methodName, byte[] binaryArgs) {
            // The status is reset to None before the run because WaitForExecution loops until
            // Ended or Cancelled; a status left over from an earlier run would end the wait at
            // once.
            Caller.Shim.ExecStatus = WebServiceShim.ExecutionStatus.None;
            Caller.Shim.ExecuteMethod(this, methodName, binaryArgs);
            System.Threading.Thread thread = new System.Threading.Thread(WaitForExecution);
            // The method name is passed as the thread's data and used to label the events.
            thread.Start(methodName);
        }

        public override void ExecuteMethod(string methodName, object[] args) {
            // Same reset-then-wait sequence as the binary-argument overload.
            Caller.Shim.ExecStatus = WebServiceShim.ExecutionStatus.None;
            Caller.Shim.ExecuteMethod(this, methodName, args);
            System.Threading.Thread thread = new System.Threading.Thread(WaitForExecution);
            thread.Start(methodName);
        }

        /// <summary>
        /// Runs on its own thread and polls the shim every 10 ms until it reports Ended or
        /// Cancelled. There is no timeout; every run of the shim ends in one of the two.
        /// </summary>
        public void WaitForExecution(object data) {
            string execModuleName = data == null ? "Unknown" : data.ToString();
            string soapRequest = null;
            string soapResponse = null;
            bool execCancelled = false;

            // end starts equal to start, so the ended event carries a time even when the wait
            // throws.
            DateTime start = DateTime.Now;
            DateTime end = start;

            try {
                OnExecStarted(new WebMethodExecuter.WebMethodExecArgs(this, execModuleName, start));
                WebServiceShim shim = Caller.Shim;
                while (shim.ExecStatus != WebServiceShim.ExecutionStatus.Ended &&
                        shim.ExecStatus != WebServiceShim.ExecutionStatus.Cancelled) {
                    System.Threading.Thread.Sleep(10);
                }
                end = DateTime.Now;
                // The request and response are captured before branching so that both exception
                // paths can report them.
                if(shim.LastResults != null) {
                    soapRequest = shim.LastResults.SoapRequest;
                    soapResponse = shim.LastResults.SoapResponse;
                }
                // A cancelled run raises neither a results nor an exception event, only the ended
                // event.
                execCancelled = shim.ExecStatus == WebServiceShim.ExecutionStatus.Cancelled;
                if (!execCancelled) {
                    if (shim.LastException != null) {
                        OnExecException(new WebMethodExecuter.WebMethodExecExceptionArgs(this, execModuleName, shim.LastException, soapRequest, soapResponse));
                    } else {
                        OnHandleResults(new WebMethodExecuter.WebMethodResultArgs(this, execModuleName, start, end, shim.LastResults));
                    }
                }
            } catch (Exception ex) {
                // Errors raised here, including those thrown from event handlers, are logged and
                // reported through OnExecException.
                LogService.Instance.Write(ex);
                OnExecException(new WebMethodExecuter.WebMethodExecExceptionArgs(this, execModuleName, ex, soapRequest, soapResponse));
            } finally {
                
                // This runs in every case, so the ended event follows even after an exception, and
                // it carries the cancelled flag.
                OnExecEnded(new WebMethodExecuter.WebMethodExecArgs(this, execModuleName, start, end, execCancelled));

            }

        }

        /// <summary>
        /// A synchronous alternative to ExecuteMethod. It calls the shim directly with the selected
        /// URL and credentials, returns the shim's result, and raises none of the execution events
        /// itself.
        /// </summary>
        public override ProxyMethodExecResult ExecuteOperation(WebMethodDefintion methodDef, object[] args) {
            if (Caller == null)
                throw new Exception("WSDL Connection not properly initialized");
            return Caller.Shim.ExecuteOperation(SelectedUrl, CredInfo, methodDef, args);
        }
    }
}
