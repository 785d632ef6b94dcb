/*
 * Asks the update web service which updates are available for a product and turns the reply into a
 * list of display-ready descriptors inside a background work handler. AppUpdateWorkerParams
 * carries the request inputs, which OnDoWork reads through ExecParams. OnDoWork always places an
 * AppUpdateWorkerResult in e.Result: Success is true only when the call and the conversion both
 * finished, and Error holds the exception otherwise.
 */
using System;
using System.ComponentModel;
using AllaRia.Activation;
using AllaRia.Core;
using AllaRia.WebServices;
using DALNORA.Properties;

namespace DALNORA.AppUpdates
{
    public class AppUpdateWorkerParams
    {
        #region Fields
        public string ProductId;
        public string SerialNumber;
        public string CurrentProductVersion;
        public ProxyServerInfo ProxyServer;
        public bool OnlyEligibleUpdates = true;
        public bool IncludeNewVersions = true;
        #endregion

        #region Constructors
        public AppUpdateWorkerParams(string productId, string serialNumber, string currentProductVersion, bool onlyEligible, bool includeNew, ProxyServerInfo proxyOptions)
        {
            ProductId = productId;
            SerialNumber = serialNumber;
            CurrentProductVersion = currentProductVersion;
            OnlyEligibleUpdates = onlyEligible;
            IncludeNewVersions = includeNew;
            ProxyServer = proxyOptions;
        }
        #endregion
    }

    public class AppUpdateWorkerResult
    {
        #region Fields
        /// <summary>
        /// Stays false unless OnDoWork reaches the end of its try block.
        /// </summary>
        public bool Success;
        #endregion

        #region Constructors
        public AppUpdateWorkerResult()
        {}
        #endregion

        #region Fields
        /// <summary>
        /// Null if the service call threw; empty when the service returned no updates; possibly
        /// only partly filled if an exception hit during conversion.
        /// </summary>
        public ProductUpdateDescriptorList AvailableUpdates;
        public Exception Error;
        #endregion
    }

    public class AppUpdateWorker : BaseWorker<AppUpdateWorkerParams>
    {
        private const string WS_ACTIVATION_URL = "https://updates.example/activation.asmx";

        public override void OnDoWork(object sender, DoWorkEventArgs e)
        {
            AppUpdateWorkerResult result = new AppUpdateWorkerResult();
            try
            {                
                AppUpdateService.Activation webService = new AppUpdateService.Activation();
                // The endpoint is set on every new client object, so each run talks to the same
                // fixed service address.
                webService.Url = WS_ACTIVATION_URL;

                // A proxy is applied only when one is configured and enabled; otherwise the client
                // keeps its default connection settings.
                if(ExecParams.ProxyServer != null && ExecParams.ProxyServer.Enabled)
                    webService.Proxy = ExecParams.ProxyServer.Create();

                AppUpdateService.ProductUpdateDescriptor[] updates =
                    webService.GetAvailableUpdates(ExecParams.ProductId, ExecParams.SerialNumber, ExecParams.CurrentProductVersion,
                                                   ExecParams.OnlyEligibleUpdates, ExecParams.IncludeNewVersions);

                result.AvailableUpdates = new ProductUpdateDescriptorList();
                // A null reply leaves an empty list rather than null, and the run still counts as
                // a success.
                if (updates != null)
                {
                    ProductUpdateDescriptor item;
                    foreach (AppUpdateService.ProductUpdateDescriptor update in updates)
                    {
                        item = new ProductUpdateDescriptor();
                        item.UpdateId = update.UpdateId;
                        item.Description = update.Description;
                        item.DownloadUrl1 = update.DownloadUrl1;
                        item.DownloadUrl2 = update.DownloadUrl2;
                        item.DownloadUrl3 = update.DownloadUrl3;
                        item.ProductVersion = update.ProductVersion;
                        item.Name = update.Name;
                        item.ProductId = update.ProductId;
                        item.ReleaseDate = update.ReleaseDate;
                        // The cast maps by numeric value, so the service enum and the local enum
                        // must keep their members in the same order for each type to land on the
                        // right member.
                        item.UpdateType = (ProductUpdateDescriptor.ProductUpdateType) update.UpdateType;

                        // Format display name
                        item.VersionName = string.Format("{0:d} - {1}", update.ReleaseDate, update.VersionName);

                        // Only Hotfix and NewVersion get their own icons; Unknown, Upgrade,
                        // NewInstall and any other value share the generic update icon.
                        switch(item.UpdateType)
                        {
                            case ProductUpdateDescriptor.ProductUpdateType.Hotfix:
                                item.Image = Resources.Download_hotfix;
                                break;
                            case ProductUpdateDescriptor.ProductUpdateType.NewVersion:
                                item.Image = Resources.Download_green;
                                break;
                            default:
                                item.Image = Resources.Download_update;
                                break;
                        }
                        result.AvailableUpdates.Add(item);
                    }
                }

                result.Success = true;
            }
            catch(Exception ex)
            {
                // Every exception is captured here instead of propagating, so the completion side
                // must check Success or Error rather than rely on an exception.
                result.Error = ex;
            }
            finally
            {
                // Running in finally guarantees the result object is handed back on both the
                // success path and the failure path.
                e.Result = result;
            }
        }
    }
}
