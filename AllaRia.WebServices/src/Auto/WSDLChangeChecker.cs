/*
 * Coordinates an asynchronous check of whether the stored WSDL for a set of connections has
 * changed, and reports progress through four events. StartCheck marks the checker Processing,
 * raises the begin event and runs a WSDLCollector, which gathers each connection's descriptor and
 * credentials. The collector's completion handler raises WSDLOutOfSync at once for descriptors
 * already outdated, and starts one WSDLUpdateWorker for each other location not already being
 * checked. Each worker's completion removes its location from the shared _activeChecks list, then
 * raises an error event or an out-of-sync event. When no worker was started, or the last active
 * location finishes, OnEndChecking sets the status back to Idle and raises the end event.
 */
using System;
using System.Collections.Generic;
using AllaRia.Core.AppServices;

namespace AllaRia.WebServices.Auto
{
    public class WSDLChangeChecker
    {
        public delegate void WSDLSyncEventHandler(object sender, WSDLSyncEventArgs e);

        /// <summary>
        /// Event data naming the descriptor concerned and, for failures, the exception; the
        /// one-argument constructor leaves Error null.
        /// </summary>
        public class WSDLSyncEventArgs : EventArgs
        {
            public ProxyGen.ProxyDescriptor Descriptor;
            public Exception Error;

            public WSDLSyncEventArgs(ProxyGen.ProxyDescriptor descriptor)
            {
                Descriptor = descriptor;
            }

            public WSDLSyncEventArgs(ProxyGen.ProxyDescriptor descriptor, Exception e)
            {
                Descriptor = descriptor;
                Error = e;
            }
        }

        public enum StatusType
        {
            Idle,
            Processing
        }

        /// <summary>
        /// StartCheck sets this to Processing and OnEndChecking sets it back to Idle; the public
        /// setter also lets callers change it directly.
        /// </summary>
        private StatusType _status = StatusType.Idle;
        private LogService _logger;
        /// <summary>
        /// Passed unchanged into each WSDLUpdateParams built here, so every update retrieval uses
        /// the same proxy settings.
        /// </summary>
        private ProxyServerInfo _proxyServer;
        public event WSDLSyncEventHandler WSDLOutOfSync;
        public event EventHandler WSDLSyncBeginCheck;
        public event EventHandler WSDLSyncEndCheck;
        /// <summary>
        /// Raised with a WSDLSyncEventArgs instance although declared as EventHandler, so
        /// subscribers must cast e to read the descriptor and exception.
        /// </summary>
        public event EventHandler WSDLSyncError;

        public StatusType Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public LogService Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

        public ProxyServerInfo ProxyServer
        {
            get { return _proxyServer; }
            set { _proxyServer = value; }
        }

        public void LogOut(string msg)
        {
        }

        public void LogOut(Exception ex)
        {
        }

        public WSDLChangeChecker(LogService logger, ProxyServerInfo proxyInfo)
        {
            Logger = logger;
            ProxyServer = proxyInfo;
        }

        protected virtual void OnWSDLOutOfSync(WSDLSyncEventArgs e)
        {
            if (WSDLOutOfSync != null)
                WSDLOutOfSync(this, e);
        }

        protected virtual void OnWSDLSyncBeginCheck(EventArgs e)
        {
            if (WSDLSyncBeginCheck != null)
                WSDLSyncBeginCheck(this, e);
        }

        protected virtual void OnWSDLSyncEndCheck(EventArgs e)
        {
            if (WSDLSyncEndCheck != null)
                WSDLSyncEndCheck(this, e);
        }

        protected virtual void OnWSDLSyncError(EventArgs e)
        {
            if (WSDLSyncError != null)
                WSDLSyncError(this, e);
        }

        /// <summary>
        /// Locations whose update worker is still running, shared across StartCheck calls; a
        /// location stays here from when its worker is queued until its completion handler removes
        /// it.
        /// </summary>
        private List<Uri> _activeChecks = null;

        /// <summary>
        /// A null list returns before any status change or event. The list is created lazily here
        /// because both completion handlers read it, and it is reused so overlapping checks see
        /// each other's active locations.
        /// </summary>
        public void StartCheck(WSConnectionList connections)
        {
            if (connections == null) return;

            Status = StatusType.Processing;

            if (_activeChecks == null)
                _activeChecks = new List<Uri>();

            // begin
            OnWSDLSyncBeginCheck(new EventArgs());

            WSDLCollector collector = new WSDLCollector();
            collector.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(collector_RunWorkerCompleted);

            collector.RunWorkerAsync(new WSDLCollectorParams(connections));
        }

        void collector_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Example: with descriptors A (outdated), B (still active from an earlier check) and
            // C, A raises WSDLOutOfSync immediately, B is skipped, and only C is added to
            // _activeChecks and queued for a worker.
            WSDLCollectorResult result = (WSDLCollectorResult)e.Result;
            List<ProxyGen.ProxyDescriptor> toStart = new List<ProxyGen.ProxyDescriptor>();

            foreach (ProxyGen.ProxyDescriptor descriptor in result.Locations)
            {
                // see if they are already being updated
                if (!_activeChecks.Contains(descriptor.WSDLLocation))
                {
                    if (descriptor.IsOutdated)
                    {
                        // fire now
                        OnWSDLOutOfSync(new WSDLSyncEventArgs(descriptor));
                        continue;
                    }

                    // Registering the location before any worker starts means a duplicate of this
                    // descriptor later in the same list fails the Contains test and is skipped.
                    _activeChecks.Add(descriptor.WSDLLocation);
                    toStart.Add(descriptor);
                }
            }

            // start worker updates

            bool endNow = true;
            // Second pass: one update worker per descriptor marked active in the first pass, so a
            // location already being checked gets no other worker.
            foreach (ProxyGen.ProxyDescriptor descriptor in toStart)
            {
                // if no outdated
                if (!descriptor.IsOutdated)
                {
                    WSDLUpdateWorker worker = new WSDLUpdateWorker();
                    worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                    worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(worker_ProgressChanged);

                    // run this
                    WSDLUpdateParams p = new WSDLUpdateParams(descriptor, result.Credentials[descriptor], ProxyServer);
                    // Cleared once any worker starts, because then the last worker's completion
                    // raises the end event instead.
                    endNow = false;
                    worker.RunWorkerAsync(p);
                }
            }

            // Nothing was started, so no worker completion will end the check; ending it here
            // keeps Status from staying Processing.
            if (endNow)
                OnEndChecking();
        }

        void worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            WSDLUpdateResult result = (WSDLUpdateResult)e.Result;

            // Removed before the error branch so a failed update still lets the active count reach
            // zero.
            _activeChecks.Remove(result.Descriptor.WSDLLocation);

            // check error
            Exception ex = e.Error != null ? e.Error : result.Error != null ? result.Error : null;

            if (ex != null)
            {
                LogOut("Error on update of: " + result.Descriptor.WSDLLocation);
                LogOut(ex);

                OnWSDLSyncError(new WSDLSyncEventArgs(result.Descriptor, ex));
            }
            else
            {
                WSDLUpdateWorker worker = (WSDLUpdateWorker)sender;
                LogOut("Update " + result.Descriptor.WSDLLocation + 
                    " is " + (result.IsWSDLOutdated ? "OUTDATED" : "same") + ". Duration: " + worker.Duration);

                if (result.IsWSDLOutdated)
                {
                    OnWSDLOutOfSync(new WSDLSyncEventArgs(result.Descriptor));
                }
            }

            // Only the worker that finishes last, across all overlapping checks, raises the end
            // event.
            if (_activeChecks.Count == 0)
                OnEndChecking();
        }

        protected void OnEndChecking()
        {
            Status = StatusType.Idle;

            // end
            OnWSDLSyncEndCheck(new EventArgs());
        }
    }
}
