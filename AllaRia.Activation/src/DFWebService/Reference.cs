#pragma warning disable 1591

namespace AllaRia.Activation.DFWebService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EncryptedMessage))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ActivationSoap", Namespace="http://tempuri.org/")]
    public partial class Activation : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ActivateOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivateClearOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public Activation() {
            this.Url = global::AllaRia.Activation.Properties.Settings.Default.AllaRia_Activation_DFWebService_Activation;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event ActivateCompletedEventHandler ActivateCompleted;
        
        /// <remarks/>
        public event ActivateClearCompletedEventHandler ActivateClearCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Activate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Activate(string requestText) {
            object[] results = this.Invoke("Activate", new object[] {
                        requestText});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ActivateAsync(string requestText) {
            this.ActivateAsync(requestText, null);
        }
        
        /// <remarks/>
        public void ActivateAsync(string requestText, object userState) {
            if ((this.ActivateOperationCompleted == null)) {
                this.ActivateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivateOperationCompleted);
            }
            this.InvokeAsync("Activate", new object[] {
                        requestText}, this.ActivateOperationCompleted, userState);
        }
        
        private void OnActivateOperationCompleted(object arg) {
            if ((this.ActivateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivateCompleted(this, new ActivateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ActivateClear", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivationResponseMessage ActivateClear(ActivationRequestMessage request) {
            object[] results = this.Invoke("ActivateClear", new object[] {
                        request});
            return ((ActivationResponseMessage)(results[0]));
        }
        
        /// <remarks/>
        public void ActivateClearAsync(ActivationRequestMessage request) {
            this.ActivateClearAsync(request, null);
        }
        
        /// <remarks/>
        public void ActivateClearAsync(ActivationRequestMessage request, object userState) {
            if ((this.ActivateClearOperationCompleted == null)) {
                this.ActivateClearOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivateClearOperationCompleted);
            }
            this.InvokeAsync("ActivateClear", new object[] {
                        request}, this.ActivateClearOperationCompleted, userState);
        }
        
        private void OnActivateClearOperationCompleted(object arg) {
            if ((this.ActivateClearCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivateClearCompleted(this, new ActivateClearCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivationResponseMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivationRequestMessage))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public abstract partial class EncryptedMessage {
        
        private object messageSpecificDataField;
        
        private System.Guid messageIdField;
        
        private System.Guid replyToIdField;
        
        private System.Guid messageThreadIdField;
        
        /// <remarks/>
        public object MessageSpecificData {
            get {
                return this.messageSpecificDataField;
            }
            set {
                this.messageSpecificDataField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid MessageId {
            get {
                return this.messageIdField;
            }
            set {
                this.messageIdField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid ReplyToId {
            get {
                return this.replyToIdField;
            }
            set {
                this.replyToIdField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid MessageThreadId {
            get {
                return this.messageThreadIdField;
            }
            set {
                this.messageThreadIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ActivationRequestMessage : EncryptedMessage {
        
        private MachineSignature signatureField;
        
        private string applicationSerialNumberField;
        
        private string productIdField;
        
        /// <remarks/>
        public MachineSignature Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
            }
        }
        
        /// <remarks/>
        public string ApplicationSerialNumber {
            get {
                return this.applicationSerialNumberField;
            }
            set {
                this.applicationSerialNumberField = value;
            }
        }
        
        /// <remarks/>
        public string ProductId {
            get {
                return this.productIdField;
            }
            set {
                this.productIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class MachineSignature {
        
        private string[] encodedDriveSerialsField;
        
        private string[] encodedMacAddressesField;
        
        /// <remarks/>
        public string[] EncodedDriveSerials {
            get {
                return this.encodedDriveSerialsField;
            }
            set {
                this.encodedDriveSerialsField = value;
            }
        }
        
        /// <remarks/>
        public string[] EncodedMacAddresses {
            get {
                return this.encodedMacAddressesField;
            }
            set {
                this.encodedMacAddressesField = value;
            }
        }
    }
}

#pragma warning restore 1591
