namespace AllaRia.Activation.DFWebService {
    using System.Xml.Serialization;
    
    
    /// <remarks>
    /// Wire form of the reply to ActivateClear. Declared here so that the proxy's XmlInclude and
    /// ActivateClear bind to this type and not to AllaRia.Activation.ActivationResponseMessage,
    /// which the XML serializer cannot reflect.
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ActivationResponseMessage : EncryptedMessage {
        
        private MachineSignature signatureField;
        
        private string applicationSerialNumberField;
        
        private string productIdField;
        
        private ResultType resultField;
        
        private string messageField;
        
        private AppLicense workingLicenseField;
        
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
        
        /// <remarks/>
        public ResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        /// <remarks/>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public AppLicense WorkingLicense {
            get {
                return this.workingLicenseField;
            }
            set {
                this.workingLicenseField = value;
            }
        }
    }
}
