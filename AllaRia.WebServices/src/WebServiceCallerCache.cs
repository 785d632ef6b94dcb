/*
 * Keeps one process-wide cache of web service callers keyed by the upper-cased WSDL URL, with each
 * cache operation done under a lock on the cache object. Get returns the cached caller or builds
 * one in a named domain, attaches a proxy descriptor from ProxyDescriptorCache, and raises begin
 * and end events around the build. Unload raises an unload event, releases and unloads the cached
 * caller, then drops its proxy descriptor and deletes the assembly file. UnloadAll does the same
 * for every key.
 */
namespace AllaRia.WebServices {
    using System.Collections.Generic;
    using System.IO;
    using System;
	using AllaRia.Core;
	using AllaRia.Core.AppServices;
	using AllaRia.Core.Data;
	using AllaRia.WebServices.ProxyGen;

    public class WebServiceCallerCache {
		#region Event Declarations and Handlers
		public delegate void CallerCreatedEventHandler(object sender, CallerCacheEventArgs e);
		public class CallerCacheEventArgs : EventArgs {
			public string DomainName;
			public string WSDL;
			public CallerCacheEventArgs(string domainName, string wsdl) {
				DomainName = domainName;
				WSDL = wsdl;
			}
		}
		
		public event CallerCreatedEventHandler CallerBeginCreate;
		protected virtual void OnCallerBeginCreate(CallerCacheEventArgs e) {
			if (CallerBeginCreate != null) {
				CallerBeginCreate(this, e);
			}
		}
		
		public event CallerCreatedEventHandler CallerEndCreate;
		protected virtual void OnCallerEndCreate(CallerCacheEventArgs e) {
			if (CallerEndCreate != null) {
				CallerEndCreate(this, e);
			}
		}
		
		public event CallerCreatedEventHandler CallerUnload;
		protected virtual void OnCallerUnload(CallerCacheEventArgs e) {
			if (CallerUnload != null) {
				CallerUnload(this, e);
			}
		}
		#endregion
		
		#region Singleton Implementation
		private static WebServiceCallerCache _instance;
		/// <summary>
		/// Creates the instance on first read; later reads return that same object.
		/// </summary>
		public static WebServiceCallerCache Instance {
			get {
				if (_instance == null) {
					_instance = new WebServiceCallerCache();
				}
				return _instance;
			}
		}
		#endregion
		
		#region Cache Implementation
        private Dictionary<string, WebServiceCaller> _cache;
        /// <summary>
        /// Built lazily under the lock, so the first reader creates the dictionary and every later
        /// reader gets it.
        /// </summary>
        protected Dictionary<string, WebServiceCaller> Cache {
			get {
				lock(this) {
					if (_cache == null) {
						Log(VerbosityLevel.Verbose, "Creating new cache");
						_cache = new Dictionary<string, WebServiceCaller>();
					}
					return _cache;
				}
			}
		}
		#endregion
		
		#region Static Members
		private static DBConnectionDefList _connections;
		public static DBConnectionDefList DBConnections {
			get {
				return _connections;
			}
			set {
				_connections = value;
			}
		}
		#endregion
		
		#region Verbosity
        public enum VerbosityLevel {
            None = 0,
            Minor = 1,
            Verbose = 2
        }
		
		private VerbosityLevel _verbosity = VerbosityLevel.Minor;
		
		public VerbosityLevel Verbosity {
			get {
				lock (this) {
					return this._verbosity;
				}
			}
			set {
				lock (this) {
					this._verbosity = value;
				}
			}
		}
		
		/// <summary>
		/// Writes only when the current Verbosity is at least the given level: with the default
		/// Minor, Minor messages are written and Verbose ones are dropped. Taking the lock again
		/// through Verbosity works because Monitor locks are re-entrant.
		/// </summary>
		public void Log(VerbosityLevel level, string message) {
			lock(this) {
				if (Verbosity >= level) {
					LogService.Instance.Write(string.Format("WebServiceCallerCache: {0}", message));
				} 
			}
		}
		#endregion
		
        #region Unload
		public bool UnloadAll() {
			lock(this) {
				Log(VerbosityLevel.Minor, "Unloading all.");
				bool ret = true;
				// Iterates over a copy of the keys because Unload assigns to the dictionary, which
				// would invalidate an enumerator over the live key collection.
				foreach (string key in new List<string>(Cache.Keys)) {
					// Unload runs for every key; the result is false if any Unload returned false.
					ret = Unload(key) && ret;
				}
				return ret;
			}
		}
		
        /// <summary>
        /// Returns false for a null or blank URL. Returns true when the URL was not cached or when
        /// its proxy descriptor was removed. Example: a cached URL with no stored descriptor is
        /// unloaded but still returns false.
        /// </summary>
        public bool Unload(string wsdlUrl) {
			lock(this) {
				if (wsdlUrl == null || wsdlUrl.Trim().Length == 0) {
					return false;
				}
				
				Log(VerbosityLevel.Verbose, string.Format("Unloading: {0}.",
                       wsdlUrl));
						
                // Upper-casing makes cache lookups case-insensitive, while ProxyDescriptorCache
                // below is queried with the URL as given.
                string mapKey = wsdlUrl.ToUpper();

                bool removeClear = false;
                if (Cache.ContainsKey(mapKey)) {
	                if (Cache[mapKey] != null) {
                        this.OnCallerUnload(new CallerCacheEventArgs(Cache[mapKey].Domain.FriendlyName, wsdlUrl));
	                    Cache[mapKey].Shim.ReleaseAll();
	                    Cache[mapKey].Unload();
	                    // The key stays in the dictionary with a null value, and Get treats a null
	                    // value as absent and rebuilds the caller.
	                    Cache[mapKey] = null;
	                }
				} else {
					removeClear = true; // if it's not in the cache, its still possible that we have a hung ASM, so we'll go ahead
										// and pretend it should be removed, so we can unload it
				}
                
                // remove the existing assembly
                try {
					if (ProxyDescriptorCache.Instance.Contains(wsdlUrl)) {
						ProxyDescriptor pDesc = ProxyDescriptorCache.Instance.Get(wsdlUrl, null);
						ProxyDescriptorCache.Instance.Remove(wsdlUrl);
						// If this throws, the exception is logged and removeClear keeps the value
						// it had before this block, though the descriptor has already been
						// removed.
						System.IO.File.Delete(pDesc.AssemblyFilename);
						removeClear = true;
					} 
				} catch (Exception e) {
					LogService.Instance.Write(e);
				}
				
				return removeClear;
			}
            
        }
        #endregion
        
        #region Get Method
		public WebServiceCaller Get(
			string wsdlUrl,
			WebServiceUrl serviceUrl, 
			CredentialInfo credInfo, 
			ProxyServerInfo proxyServer,
			string asmTempPath,
			bool ignoreSSLErrors) {
		  
		    lock(this) {
	            // A null wsdlUrl throws here. The domain name comes from the MD5 of the
	            // upper-cased key, so the same URL in any letter case maps to one domain name.
	            string mapKey = wsdlUrl.ToUpper();
                string domainName = string.Format("WS_{0}", Utils.GetMd5Sum(mapKey));
	            WebServiceCaller ws = null;

	            // if the element is defined in the cache, and has an assembly present
	            // we go ahead and re-use it.
	            if (Cache.ContainsKey(mapKey)) {
	                ws = Cache[mapKey];
	                if (ws != null) {
						Log(VerbosityLevel.Verbose, string.Format("Found in cache: {0}", wsdlUrl));
	                }
	            }

	            // create it only if its not already present.
	            if (ws == null) {
					Log(VerbosityLevel.Verbose, string.Format("Creating Caller: {0}", wsdlUrl));                
                    this.OnCallerBeginCreate(new CallerCacheEventArgs(domainName, wsdlUrl));
                    try {

						ws = new WebServiceCaller(domainName, asmTempPath);
						ProxyDescriptor desc = ProxyDescriptorCache.Instance.Get(wsdlUrl, credInfo, proxyServer, ignoreSSLErrors);
						ws.Shim.ProxyDescriptor = desc;
						Cache[mapKey] = ws;
                    } catch (Exception) {
                        throw;
                    } finally {
                        // Runs in finally, so listeners get the end event even when building the
                        // caller or fetching its descriptor throws.
                        this.OnCallerEndCreate(new CallerCacheEventArgs(domainName, wsdlUrl));
                    }
	                
	            }
	            
	            // Applied on every Get, cache hits included, so a newly set DBConnections reaches
	            // existing callers the next time they are fetched.
	            if (ws != null && DBConnections != null) {
	                ws.Shim.SetDBConnections(DBConnections);
	            }
	            return ws;
	        }
        }
	    #endregion
    }
}
