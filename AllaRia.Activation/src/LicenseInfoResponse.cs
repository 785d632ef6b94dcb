/*
 * Answer to a LicenseInfoRequest: a result code, a message and an untyped Result value, with
 * Action copied from the request so the reply states which action it answers.
 */
using System;
using AllaRia.Core.Security;

namespace AllaRia.Activation {
    [Serializable]
    public class LicenseInfoResponse : EncryptedMessage {

        #region types
        public enum ResultType {
            Unknown = 0,
            Success = 1,
            Error = 2
        }
        #endregion

        #region members
        private LicenseInfoRequest.RequestAction _action;
        public LicenseInfoRequest.RequestAction Action {
            get { return _action; }
            set { _action = value; }
        }

        protected ResultType _responseType;
        public ResultType ResponseType {
            get { return _responseType; }
            set { _responseType = value; }
        }

        protected string _message = string.Empty;
        public string Message {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Typed as object, so a reader must know from Action which type to cast to.
        /// </summary>
        private object _result = null;
        public object Result {
            get { return _result; }
            set { _result = value; }
        }
        #endregion

        #region Constructors
        public LicenseInfoResponse()
            : this(null) {
        }
        /// <summary>
        /// A null request, as from the parameterless constructor, leaves Action at Unknown.
        /// </summary>
        public LicenseInfoResponse(LicenseInfoRequest request)
            : base(request) {
            if (request != null)
                this.Action = request.Action;
        }

        #endregion
    }
}
