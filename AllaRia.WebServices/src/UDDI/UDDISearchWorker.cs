using System;
using System.ComponentModel;
using AllaRia.Core;
using Microsoft.Uddi;
using Microsoft.Uddi.ServiceType;

namespace AllaRia.WebServices.UDDI
{
	/// <summary>
	/// Inputs of one registry search.
	/// </summary>
	public class UDDISearchWorkerParams
	{
		public UDDIRegistryLocation Location;
		public UDDISearchParams SearchParams;
		public CredentialInfo CredInfo;
		public ProxyServerInfo ProxyServer;

		public UDDISearchWorkerParams(UDDIRegistryLocation location, UDDISearchParams searchParams,
			CredentialInfo credInfo, ProxyServerInfo proxyServer)
		{
			Location = location;
			SearchParams = searchParams;
			CredInfo = credInfo;
			ProxyServer = proxyServer;
		}
	}

	/// <summary>
	/// Outcome of a search; the matches themselves are reported as they are found.
	/// </summary>
	public class UDDISearchWorkerResult
	{
		public Exception Error;
	}

	/// <summary>
	/// Searches a UDDI registry in the background: finds the services matching the criteria,
	/// then reads each one's access point and WSDL location and reports it as a match.
	/// </summary>
	public class UDDISearchWorker : BaseWorker<UDDISearchWorkerParams>
	{
		public class MatchFoundEventArgs : EventArgs
		{
			public UDDIMatchingService Match;

			public MatchFoundEventArgs(UDDIMatchingService match)
			{
				Match = match;
			}
		}

		public class ServiceListAvailableEventArgs : EventArgs
		{
			public ServiceList List;

			public ServiceListAvailableEventArgs(ServiceList list)
			{
				List = list;
			}
		}

		public delegate void MatchFoundEventHandler(object sender, MatchFoundEventArgs e);
		public delegate void ServiceListAvailableEventHandler(object sender, ServiceListAvailableEventArgs e);

		/// <summary>
		/// These events are raised on the worker thread.
		/// </summary>
		public event MatchFoundEventHandler MatchFound;
		public event MatchFoundEventHandler InvalidMatchFound;
		public event ServiceListAvailableEventHandler ServiceListAvailable;

		public UDDISearchWorker()
		{
			WorkerReportsProgress = true;
			WorkerSupportsCancellation = true;
		}

		/// <summary>
		/// Errors go into the result rather than the completion's Error, and a cancelled search
		/// just stops early, so the completion handler can always read Result.
		/// </summary>
		public override void OnDoWork(object sender, DoWorkEventArgs e)
		{
			UDDISearchWorkerResult result = new UDDISearchWorkerResult();
			try
			{
				UDDISearchParams parms = ExecParams.SearchParams;
				Inquire.Url = ExecParams.Location.Url;

				FindService find = new FindService();
				find.Names = parms.GetKeywords();
				find.FindQualifiers = parms.GetQualifiers();
				find.TModelKeys = parms.GetTModelKeys();
				find.BusinessKey = GetBusinessKey(parms);
				ServiceList list = find.Send();
				OnServiceListAvailable(new ServiceListAvailableEventArgs(list));

				int count = list.ServiceInfos.Count;
				for (int i = 0; i < count && !CancellationPending; i++)
				{
					ReportProgress(i * 100 / count);
					UDDIMatchingService match = GetMatch(list.ServiceInfos[i]);
					// A match without a usable endpoint is kept apart when asked to
					if (!IsValid(match) && parms.HideInvalidAccessPoints)
						OnInvalidMatchFound(new MatchFoundEventArgs(match));
					else
						OnMatchFound(new MatchFoundEventArgs(match));
				}
				if (!CancellationPending)
					ReportProgress(100);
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

		/// <summary>
		/// A key given outright wins; else the first business found by the provider name. A
		/// provider name that finds nothing finds no services either.
		/// </summary>
		protected string GetBusinessKey(UDDISearchParams parms)
		{
			if (!string.IsNullOrEmpty(parms.BusinessKey) || string.IsNullOrEmpty(parms.BusinessProvider))
				return parms.BusinessKey;

			FindBusiness findBiz = new FindBusiness();
			findBiz.Names.Add(parms.BusinessProvider);
			findBiz.FindQualifiers = parms.GetQualifiers();
			BusinessList businesses = findBiz.Send();
			if (businesses.BusinessInfos.Count == 0)
				throw new Exception(string.Format("No business named '{0}' was found in the registry.", parms.BusinessProvider));
			return businesses.BusinessInfos[0].BusinessKey;
		}

		/// <summary>
		/// The first binding with an access point gives the endpoint; its tModel instances give
		/// the WSDL location (the overview URL).
		/// </summary>
		protected UDDIMatchingService GetMatch(ServiceInfo info)
		{
			UDDIMatchingService match = new UDDIMatchingService();
			match.Name = info.Name;
			match.ServiceKey = info.ServiceKey;
			match.BusinessKey = info.BusinessKey;

			GetServiceDetail getDetail = new GetServiceDetail();
			getDetail.ServiceKeys.Add(info.ServiceKey);
			ServiceDetail detail = getDetail.Send();
			foreach (BusinessService service in detail.BusinessServices)
			{
				if (service.Descriptions.Count > 0)
					match.Description = service.Descriptions[0];
				foreach (BindingTemplate binding in service.BindingTemplates)
				{
					if (string.IsNullOrEmpty(binding.AccessPoint))
						continue;
					match.AccessPointUrl = binding.AccessPoint;
					foreach (TModelInstanceInfo instance in binding.TModelInstanceInfos)
					{
						if (!string.IsNullOrEmpty(instance.OverviewURL))
						{
							match.WSDLUrl = instance.OverviewURL;
							break;
						}
					}
					return match;
				}
			}
			return match;
		}

		/// <summary>
		/// Usable when it has a WSDL location and an http or https access point.
		/// </summary>
		protected bool IsValid(UDDIMatchingService match)
		{
			Uri uri;
			return !string.IsNullOrEmpty(match.WSDLUrl)
				&& Uri.TryCreate(match.AccessPointUrl, UriKind.Absolute, out uri)
				&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
		}

		protected virtual void OnMatchFound(MatchFoundEventArgs e)
		{
			if (MatchFound != null)
				MatchFound(this, e);
		}

		protected virtual void OnInvalidMatchFound(MatchFoundEventArgs e)
		{
			if (InvalidMatchFound != null)
				InvalidMatchFound(this, e);
		}

		protected virtual void OnServiceListAvailable(ServiceListAvailableEventArgs e)
		{
			if (ServiceListAvailable != null)
				ServiceListAvailable(this, e);
		}
	}
}
