/*
 * Fetches the current WSDL for one proxy descriptor and reports whether it is outdated.
 * WSDLChangeChecker supplies one WSDLUpdateParams per location and reads the WSDLUpdateResult from
 * the completion event; failures are captured in the result's Error field rather than thrown.
 */
using System;
using AllaRia.Core;
using System.ComponentModel;
using AllaRia.WebServices.ProxyGen;

namespace AllaRia.WebServices.Auto
{
    public class WSDLUpdateParams
    {
        public ProxyDescriptor Descriptor;
        public CredentialInfo CredInfo;
        public ProxyServerInfo ProxyServer;

        /// <summary>
        /// Defaults to false and is passed straight to the retriever.
        /// </summary>
        public bool IgnoreSSLErrors = false;

        public WSDLUpdateParams(ProxyDescriptor descriptor, CredentialInfo credInfo, ProxyServerInfo proxyServer)
        {
            Descriptor = descriptor;
            CredInfo = credInfo;
            ProxyServer = proxyServer;
        }
    }

    public class WSDLUpdateResult
    {
        public ProxyDescriptor Descriptor;
        public CredentialInfo CredInfo;
        public Exception Error;

        public string NewWSDLSource;
        public bool IsWSDLOutdated;

        public DateTime TimeRetrieved = DateTime.Now;
    }

    public class WSDLUpdateWorker : BaseWorker<WSDLUpdateParams>
    {
        public override void OnDoWork(object sender, DoWorkEventArgs e)
        {
            WSDLUpdateResult result = new WSDLUpdateResult();

            try
            {
                result.Descriptor = ExecParams.Descriptor;
                result.CredInfo = ExecParams.CredInfo;

                WSDLRetriever retriever = new WSDLRetriever();
                // Credentials are built for the WSDL location itself; a null CredInfo throws here
                // and ends up in result.Error like any other failure.
                result.NewWSDLSource = retriever.Retrieve(ExecParams.Descriptor.WSDLLocation, ExecParams.CredInfo.Create(ExecParams.Descriptor.WSDLLocation), ExecParams.ProxyServer, ExecParams.IgnoreSSLErrors);

                // The new source is assigned before IsOutdated is read so that check sees it; when
                // it reports not outdated the copy is cleared, leaving a latest source stored only
                // on outdated descriptors.
                ExecParams.Descriptor.LatestWSDLSource = result.NewWSDLSource;

                // if wsdl is not outdated, nullify stored one
                if (!ExecParams.Descriptor.IsOutdated)
                    ExecParams.Descriptor.LatestWSDLSource = null;

                result.IsWSDLOutdated = ExecParams.Descriptor.IsOutdated;
            }
            catch (Exception ex)
            {
                result.Error = ex;
            }
            finally
            {
                e.Result = result;
            }
        }
    }
}
