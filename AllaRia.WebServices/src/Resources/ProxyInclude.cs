/// <summary>
    /// Base of the generated clients: holds the last SOAP request and response as UTF-8 text,
    /// filled in by the application's SOAP message extension.
    /// </summary>
    public class SoapMessageCaptureProtocol : SoapHttpClientProtocol
    {
        private string _soapRequestUTF8;
        private string _soapResponseUTF8;

        public string SoapRequestUTF8
        {
            get { return _soapRequestUTF8; }
            set { _soapRequestUTF8 = value; }
        }

        public string SoapResponseUTF8
        {
            get { return _soapResponseUTF8; }
            set { _soapResponseUTF8 = value; }
        }
    }
