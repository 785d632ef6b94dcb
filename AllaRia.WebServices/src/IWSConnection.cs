/*
 * Declares the contract for one named web service connection: its address list and selected URL,
 * credentials, proxy server and SSL setting, cached WSDL text, and the method names it offers.
 * Callers create or clear the service instance, then run methods by name or by definition, with
 * events raised around each run.
 */
using AllaRia.WebServices.ProxyGen;

namespace AllaRia.WebServices
{
    public interface IWSConnection
    {
        string Name { get; set; }
        string FullName { get; }

        string ClassTypeName { get; set; }

        string CachedWSDL { get; }
        string CachedNewWSDL { get; }

        bool IgnoreSSLErrors { get; set; }

        CredentialInfo CredInfo { get; set; }
        ProxyServerInfo ProxyServer { get; set; }
        WebServiceUrlList Urls { get; set; }
        /// <summary>
        /// The position in Urls of the address to use; SelectedUrl gives the entry at that
        /// position.
        /// </summary>
        int SelectedUrlIndex { get; set; }
        WebServiceUrl SelectedUrl { get; }
        ProxyNamedMethodList MethodNames { get; }
        void ClearMethodNames();
        void ReloadMethodNames();
        /// <summary>
        /// The flag says whether cached data is discarded before creating; the return value reports
        /// success.
        /// </summary>
        bool CreateWebService(bool clearCache);
        bool ClearServiceInstance();

        bool ServiceFailedToCreate { get; }
        bool ServiceExists { get; }

        void SetSetupParams(WSSetupParams setupParams);

        /// <summary>
        /// Two overloads for two argument forms: serialized bytes or an object array.
        /// </summary>
        void ExecuteMethod(string methodName, byte[] binaryArgs);
        void ExecuteMethod(string methodName, object[] args);

        ProxyMethodExecResult ExecuteOperation(WebMethodDefintion methodDef, object[] args);

        event WebMethodExecuter.ExecStartedEventHandler ExecStarted;
        event WebMethodExecuter.ExecEndedEventHandler ExecEnded;
        event WebMethodExecuter.ExecExceptionEventHandler ExecException;
        event WebMethodExecuter.HandleResultsEventHandler HandleResults;
    }
}
