using System;
namespace AllaRia.WebServices.ProxyGen
{
    /// <summary>
    /// Contains information about a WSDL service to communicate 
    /// with.
    /// </summary>
    [Serializable]
    public class ProxyWSDLServiceInfo
    {
        /// <summary>
        /// Either value may be null: the parameterless constructor passes null for both, and
        /// nothing here fills them in later.
        /// </summary>
        string _serviceClassTypeName;
        string _defaultUrl;

        /// <summary>
        /// The type name to use when building a proxy class
        /// for the service with the wsdl.exe tool.
        /// </summary>
        public string ClassTypeName
        {
            get { return _serviceClassTypeName; }
            set { _serviceClassTypeName = value; }
        }

        /// <summary>
        /// A hard-coded default endpoint to prefer. This will
        /// most likely be used only for UDDI services, and is set 
        /// programmatically.
        /// </summary>
        public string DefaultEndpointURL
        {
            get { return _defaultUrl; }
            set { _defaultUrl = value; }
        }

        /// <summary>
        /// The default constructor
        /// </summary>
        public ProxyWSDLServiceInfo()
            : this(null, null)
        { }

        /// <summary>
        /// Convenience overload
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="defaultUrl"></param>
        public ProxyWSDLServiceInfo(string typeName, string defaultUrl)
        {
            // Goes through the property setters, which only store the values as given.
            ClassTypeName = typeName;
            DefaultEndpointURL = defaultUrl;
        }
    }
}
