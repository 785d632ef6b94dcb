/*
 * Carries the activation server's answer: a result code, a message for the user and the license to
 * work under, on top of the identifying fields copied from the request it answers.
 * ClientActivation saves this object to disk as encrypted text and reads it back, so its Signature
 * and WorkingLicense decide later whether the machine counts as activated.
 */
using System;
using AllaRia.Core.Security;

namespace AllaRia.Activation {
    
    [Serializable]
    public class ActivationResponseMessage : EncryptedMessage {

        #region Types
        /// <summary>
        /// ClientActivation.OnHandleActivationResponse treats Unknown, FailedActivation and Error
        /// as failure; any other value, such as Activated or ReActivated, leads to the response
        /// being saved.
        /// </summary>
        public enum ResultType {
            Unknown = 0,
            Activated = 1,
            ReActivated = 2,

            FailedActivation = 3,

            Error = 4
        }
        #endregion

        #region members
        private MachineSignature _sig;
        public MachineSignature Signature {
            get { return _sig; }
            set { _sig = value; }
        }

        private string _applicationSerialNumber = null;
        public string ApplicationSerialNumber {
            get { return _applicationSerialNumber; }
            set { _applicationSerialNumber = value; }
        }

        private string _productId = string.Empty;
        public string ProductId {
            get { return _productId; }
            set { _productId = value; }
        }

        protected ResultType _resultType;
        public ResultType Result {
            get { return _resultType; }
            set { _resultType = value; }
        }

        protected string _message = string.Empty;
        public string Message {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Defaults to a fresh NoLicense, so a response that never sets a license still reports one
        /// whose IsValid is false.
        /// </summary>
        private AppLicense _workingLicense = AppLicense.UnLicensed;
        public AppLicense WorkingLicense {
            get { return _workingLicense; }
            set { _workingLicense = value; }
        }
        #endregion

        #region Constructors
        public ActivationResponseMessage()
            : this(null) {
        }
        /// <summary>
        /// A null request, as from the parameterless constructor, leaves signature, serial and
        /// product id at their defaults.
        /// </summary>
        public ActivationResponseMessage(ActivationRequestMessage request)
            : base(request) {

            if (request != null) {
                this.Signature = request.Signature;
                this.ApplicationSerialNumber = request.ApplicationSerialNumber;
                this.ProductId = request.ProductId;
            }
        }
        #endregion
    }
}
