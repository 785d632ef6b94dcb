/*
 * Holds the entries shown for a UDDI search: a found service with its keys and URLs, a placeholder
 * for an empty search, and an error entry that shows an exception's message. The list type gathers
 * these entries.
 */
using System;
using AllaRia.Core;
using AllaRia.WebServices.Properties;

namespace AllaRia.WebServices.UDDI
{
    public class UDDIMatchingService : BaseNamedObject
    {
        private string _serviceKey = null;
        public string ServiceKey
        {
            get { return _serviceKey; }
            set { _serviceKey = value; }
        }
        private string _businessKey = null;
        public string BusinessKey
        {
            get { return _businessKey; }
            set { _businessKey = value; }
        }
        private string _wsdlUrl = null;
        public string WSDLUrl
        {
            get { return _wsdlUrl; }
            set { _wsdlUrl = value; }
        }
        private string _accessPointUrl = null;
        public string AccessPointUrl
        {
            get { return _accessPointUrl; }
            set { _accessPointUrl = value; }
        }

        public UDDIMatchingService()
        {
            Image = Resources.Compile_smaller;
        }
    }

    /// <summary>
    /// Sets fixed text and an image so an empty search still shows one entry.
    /// </summary>
    public class UDDINullMatchingService : UDDIMatchingService
    {
        public UDDINullMatchingService()
        {
            Name = "No matching service found";
            Description = "No services found using the criteria specified";
            Image = Resources.none24;
        }
    }

    /// <summary>
    /// The base constructors run first and set their own values, which this constructor then
    /// replaces. The exception must not be null, because its Message is read.
    /// </summary>
    public class UDDIMatchError : UDDINullMatchingService
    {
        public UDDIMatchError(Exception ex)
        {
            Name = "An error occurred during the UDDI search.";
            Description = ex.Message;
            Image = Resources.Stop24;
        }
    }

    public class UDDIMatchingServiceList : NamedObjectList<UDDIMatchingService>
    {
    }
}
