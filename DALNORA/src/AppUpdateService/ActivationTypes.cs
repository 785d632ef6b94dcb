namespace DALNORA.AppUpdateService {
    using System;
    using System.Xml.Serialization;
    
    // Types of the update service proxy (Activation.cs) that the generated file no longer holds,
    // written from what Activation.cs and AppUpdateWorker.cs read.
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ActivationResult {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ProductUpdateDescriptor {
        
        /// <remarks/>
        public int UpdateId;
        
        /// <remarks/>
        public string Name;
        
        /// <remarks/>
        public string Description;
        
        /// <remarks/>
        public string VersionName;
        
        /// <remarks/>
        public string ProductVersion;
        
        /// <remarks/>
        public int ProductId;
        
        /// <remarks/>
        public System.DateTime ReleaseDate;
        
        /// <remarks/>
        public ProductUpdateType UpdateType;
        
        /// <remarks/>
        public string DownloadUrl1;
        
        /// <remarks/>
        public string DownloadUrl2;
        
        /// <remarks/>
        public string DownloadUrl3;
    }
    
    /// <remarks/>
    public partial class ActivateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// results[0] is the web method's return value.
        /// </summary>
        private object[] results;
        
        internal ActivateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ActivationResult Result {
            get {
                // Rethrows from the call: a TargetInvocationException wrapping Error when it
                // failed, or InvalidOperationException when cancelled. Check Error and Cancelled
                // before reading.
                this.RaiseExceptionIfNecessary();
                return ((ActivationResult)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    public partial class GetAvailableUpdatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAvailableUpdatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ProductUpdateDescriptor[] Result {
            // Same rules as ActivateCompletedEventArgs.Result: it throws after a failed or
            // cancelled call.
            get {
                this.RaiseExceptionIfNecessary();
                return ((ProductUpdateDescriptor[])(this.results[0]));
            }
        }
    }
}
