namespace DALNORA.AppUpdateService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.312")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ActivationSoap", Namespace="http://tempuri.org/")]
    public partial class Activation : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ActivateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAvailableUpdatesOperationCompleted;
        
        /// <remarks/>
        public event ActivateCompletedEventHandler ActivateCompleted;
        
        /// <remarks/>
        public event GetAvailableUpdatesCompletedEventHandler GetAvailableUpdatesCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Activate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivationResult Activate(string productId, string serialNumber, string productVersion, string productKey) {
            object[] results = this.Invoke("Activate", new object[] {
                        productId,
                        serialNumber,
                        productVersion,
                        productKey});
            return ((ActivationResult)(results[0]));
        }
        
        /// <remarks/>
        public void ActivateAsync(string productId, string serialNumber, string productVersion, string productKey) {
            this.ActivateAsync(productId, serialNumber, productVersion, productKey, null);
        }
        
        /// <remarks/>
        public void ActivateAsync(string productId, string serialNumber, string productVersion, string productKey, object userState) {
            if ((this.ActivateOperationCompleted == null)) {
                this.ActivateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivateOperationCompleted);
            }
            this.InvokeAsync("Activate", new object[] {
                        productId,
                        serialNumber,
                        productVersion,
                        productKey}, this.ActivateOperationCompleted, userState);
        }
        
        private void OnActivateOperationCompleted(object arg) {
            if ((this.ActivateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivateCompleted(this, new ActivateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAvailableUpdates", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductUpdateDescriptor[] GetAvailableUpdates(string productId, string serialNumber, string currentProductVersion, bool onlyEligible, bool includeNewVersions) {
            object[] results = this.Invoke("GetAvailableUpdates", new object[] {
                        productId,
                        serialNumber,
                        currentProductVersion,
                        onlyEligible,
                        includeNewVersions});
            return ((ProductUpdateDescriptor[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAvailableUpdatesAsync(string productId, string serialNumber, string currentProductVersion, bool onlyEligible, bool includeNewVersions) {
            this.GetAvailableUpdatesAsync(productId, serialNumber, currentProductVersion, onlyEligible, includeNewVersions, null);
        }
        
        /// <remarks/>
        public void GetAvailableUpdatesAsync(string productId, string serialNumber, string currentProductVersion, bool onlyEligible, bool includeNewVersions, object userState) {
            if ((this.GetAvailableUpdatesOperationCompleted == null)) {
                this.GetAvailableUpdatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAvailableUpdatesOperationCompleted);
            }
            this.InvokeAsync("GetAvailableUpdates", new object[] {
                        productId,
                        serialNumber,
                        currentProductVersion,
                        onlyEligible,
                        includeNewVersions}, this.GetAvailableUpdatesOperationCompleted, userState);
        }
        
        private void OnGetAvailableUpdatesOperationCompleted(object arg) {
            if ((this.GetAvailableUpdatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAvailableUpdatesCompleted(this, new GetAvailableUpdatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.312")]
    public delegate void ActivateCompletedEventHandler(object sender, ActivateCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.312")]
    public delegate void GetAvailableUpdatesCompletedEventHandler(object sender, GetAvailableUpdatesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.312")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ProductUpdateType {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        NewVersion,
        
        /// <remarks/>
        Upgrade,
        
        /// <remarks/>
        Hotfix,
        
        /// <remarks/>
        NewInstall,
    }
}
