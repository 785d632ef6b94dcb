/*
 * Adds an Action code, Unknown by default, to an activation request; LicenseInfoResponse copies it
 * back into its reply.
 */
using System;

namespace AllaRia.Activation {
    [Serializable]
    public class LicenseInfoRequest : ActivationRequestMessage {

        #region types
        public enum RequestAction {
            Unknown = 0,
            GetDate = 1000
        }
        #endregion

        #region members
        private RequestAction _action;
        public RequestAction Action {
            get { return _action; }
            set { _action = value; }
        }
        #endregion

        #region Constructors
        public LicenseInfoRequest()
            : base() {
        }
        #endregion
    }
}
