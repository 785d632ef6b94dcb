/*
 * Packages the outcome of invoking a generated proxy method: the returned value or the exception,
 * the SOAP request and response text, and timing. One constructor chain builds success results and
 * another builds failures, and derived types can take over an existing instance with CopyFrom. A
 * NullMethodResult marks an absent return value, so Value is not null by default.
 */
using System;
using System.Reflection;

namespace AllaRia.WebServices.ProxyGen
{
    [Serializable]
    public class NullMethodResult
    {
        private string _value = "Null";
        public string Value
        {
            get { return _value; }
        }

        public NullMethodResult()
        {
        }

        public NullMethodResult(string val)
        {
            _value = val;
        }
    }

    [Serializable]
    public class ProxyMethodExecResult
    {
        private Exception _ex;
        private string _soapRequest;
        private string _soapResponse;
        private bool _hasNoLockClasses;

        /// <summary>
        /// Initialized to a NullMethodResult, but every constructor overwrites it with its
        /// argument, which may itself be null.
        /// </summary>
        private object _resultValue = new NullMethodResult();	// no objects should be null!!!
        private DateTime _requestTime = DateTime.MinValue;
        private TimeSpan _responseTime = TimeSpan.Zero;

        #region Public Accessors
        public object Value
        {
            get { return _resultValue; }
        }

        /// <summary>
        /// Counts both a null value and a NullMethodResult as no value, so callers need not check
        /// for both.
        /// </summary>
        public bool IsNullValue
        {
            get { return _resultValue == null || _resultValue is NullMethodResult; }
        }

        public Exception Exception
        {
            get { return _ex; }
        }

        public string SoapRequest
        {
            get { return _soapRequest; }
        }

        public string SoapResponse
        {
            get { return _soapResponse; }
        }

        public bool HasError
        {
            get { return (Exception != null); }
        }

        public bool HasNoLockClasses
        {
            get { return _hasNoLockClasses; }
            set { _hasNoLockClasses = value; }
        }

        public DateTime RequestTime
        {
            get { return _requestTime; }
            set { _requestTime = value; }
        }

        public TimeSpan ResponseTime
        {
            get { return _responseTime; }
            set { _responseTime = value; }
        }

        /// <summary>
        /// Length in characters of the response text, or 0 when it is null or empty; RequestSize
        /// below works the same way.
        /// </summary>
        public int ResponseSize
        {
            get 
            {
                if (!String.IsNullOrEmpty(SoapResponse))
                    return SoapResponse.Length;
                else return 0;
            }
        }

        public int RequestSize
        {
            get
            {
                if (!String.IsNullOrEmpty(SoapRequest))
                    return SoapRequest.Length;
                else return 0;
            }
        }
        #endregion

        public ProxyMethodExecResult(object result)
            : this(result, null, null, DateTime.MinValue, TimeSpan.Zero)
        {

        }

        public ProxyMethodExecResult(object result, string soapRequest, string soapResponse, 
            DateTime requestTime, TimeSpan responseTime)
        {
            _resultValue = result;
            _soapRequest = soapRequest;
            _soapResponse = soapResponse;
            _responseTime = responseTime;
            _requestTime = requestTime;
        }

        /// <summary>
        /// Failure chain: (ex) passes null SOAP text, which in turn passes a null result, so Value
        /// is null and the timing fields keep MinValue and Zero.
        /// </summary>
        public ProxyMethodExecResult(Exception ex)
            : this(ex, null, null) { }

        public ProxyMethodExecResult(Exception ex, string soapRequest, string soapResponse)
            : this(ex, null, soapRequest, soapResponse) { }

        public ProxyMethodExecResult(Exception ex, object result, string soapRequest, string soapResponse)
        {
            _ex = ex;

            // if target invocation exception, store inner
            if (_ex is TargetInvocationException && _ex.InnerException != null)
                _ex = _ex.InnerException;

            _resultValue = result;

            _soapRequest = soapRequest;
            _soapResponse = soapResponse;
        }

        /// <summary>
        /// Copies every field of the given instance, including the settable flag and timings, so a
        /// derived result can mirror one already built.
        /// </summary>
        protected void CopyFrom(ProxyMethodExecResult result)
        {
            _ex = result.Exception;
            _hasNoLockClasses = result.HasNoLockClasses;
            _resultValue = result.Value;
            _soapRequest = result.SoapRequest;
            _soapResponse = result.SoapResponse;
            _responseTime = result.ResponseTime;
            _requestTime = result.RequestTime;
        }
    }
}
