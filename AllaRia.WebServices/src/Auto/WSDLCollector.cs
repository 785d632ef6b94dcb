/*
 * Runs asynchronously to gather, for every connection that has a proxy descriptor, that descriptor
 * and its credentials into a WSDLCollectorResult, which WSDLChangeChecker reads on completion.
 * Connections without a descriptor are skipped.
 */
using System;
using System.Collections.Generic;
using AllaRia.WebServices.ProxyGen;
using System.ComponentModel;

namespace AllaRia.WebServices.Auto
{
    public class WSDLCollectorParams
    {
        public WSConnectionList Connections;

        public WSDLCollectorParams(WSConnectionList connections)
        {
            Connections = connections;
        }
    }

    public class WSDLCollectorResult
    {
        public Exception Error;
        public List<ProxyGen.ProxyDescriptor> Locations = new List<AllaRia.WebServices.ProxyGen.ProxyDescriptor>();
        /// <summary>
        /// Keyed by descriptor; a descriptor found on two connections appears twice in Locations
        /// but keeps only the later connection's credentials here.
        /// </summary>
        public Dictionary<ProxyGen.ProxyDescriptor, CredentialInfo> Credentials = new Dictionary<AllaRia.WebServices.ProxyGen.ProxyDescriptor, CredentialInfo>();
    }

    public class WSDLCollector : AllaRia.Core.BaseWorker<WSDLCollectorParams>
    {
        public override void OnDoWork(object sender, DoWorkEventArgs e)
        {
            WSDLCollectorResult result = new WSDLCollectorResult();

            try
            {
                foreach (WSDLConnection conn in ExecParams.Connections)
                {
                    if (conn.ProxyDescriptor != null)
                    {
                        result.Locations.Add(conn.ProxyDescriptor);
                        result.Credentials[conn.ProxyDescriptor] = conn.CredInfo;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop; entries gathered before it remain, and the finally
                // block hands the result back in every case.
                result.Error = ex;
            }
            finally
            {
                e.Result = result;
            }
        }
    }
}
