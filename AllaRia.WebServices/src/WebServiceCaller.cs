namespace AllaRia.WebServices
{
    /// <summary>
    /// A class that invokes methods on the WebServiceShim as required to 
    /// execute SOAP calls into the Web Service.
    /// </summary>
    public class WebServiceCaller : AllaRia.Core.ShimCaller<WebServiceShim>
    {
        public WebServiceCaller(string domainName, string privateBinPath)
            : base("AllaRia.WebServices", "AllaRia.WebServices.WebServiceShim", domainName, privateBinPath)
        {        
        }
    }
}
