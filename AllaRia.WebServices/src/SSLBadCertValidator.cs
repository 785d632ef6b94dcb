/*
 * Supplies a certificate validation callback that accepts a server certificate only when SSL
 * policy reports no errors, unless IgnoreErrors is set, in which case it accepts every
 * certificate.
 */
using System.Net.Security;

namespace AllaRia.WebServices
{
    public class SSLBadCertValidator
    {
        private bool _ignoreErrors = false;

        public bool IgnoreErrors
        {
            get { return _ignoreErrors; }
            set { _ignoreErrors = value; }
        }

        public SSLBadCertValidator() : this(false) { }
        public SSLBadCertValidator(bool ignoreErrors)
        {
            IgnoreErrors = ignoreErrors;
        }

        /// <summary>
        /// Signature matches RemoteCertificateValidationCallback; the certificate and chain are not
        /// inspected, only the reported policy errors.
        /// </summary>
        public bool VerifyWSDLCert(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            if (IgnoreErrors)
                return true;    // ignore errors, do not check anything

            return errors == SslPolicyErrors.None;
        }
    }
}
