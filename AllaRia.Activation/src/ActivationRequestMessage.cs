/*
 * Carries what a client sends to ask for activation: a machine signature, serial number, product
 * id and contact names, built on EncryptedMessage so it can travel as encrypted text. The request
 * time is stamped once in the constructor from the local clock and has no setter, so it records
 * when the object was created, not when it was sent.
 */
using System;
using AllaRia.Core.Security;

namespace AllaRia.Activation {
    [Serializable]
    public class ActivationRequestMessage : EncryptedMessage {

        #region members
        private MachineSignature _sig;
        public MachineSignature Signature {
            get { return _sig; }
            set { _sig = value; }
        }

        /// <summary>
        /// Starts null, unlike the empty-string defaults of the other text fields, so readers must
        /// allow for null here.
        /// </summary>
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

        private string _companyName = string.Empty;
        public string CompanyName {
            get { return _companyName; }
            set { _companyName = value; }
        }

        private string _userName = string.Empty;
        public string UserName {
            get { return _userName; }
            set { _userName = value; }
        }

        private DateTime _machineRequestTime;
        public DateTime RequestTime {
            get { return _machineRequestTime; }
        }
        #endregion

        #region Constructors
        public ActivationRequestMessage()
            : base() {
            _machineRequestTime = DateTime.Now;
        }
        #endregion
    }
}
