// Stand-in for the UDDI SDK's inquiry messages (find_tModel, find_business, find_service,
// get_serviceDetail). No UDDI registry can be reached here: Send() answers from the registry file
// that Inquire.Url names (file:// or http://, see registry.xml), filtered by the request.
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Uddi.Api;
using Microsoft.Uddi.Model;
using Microsoft.Uddi.ServiceType;
using Microsoft.Uddi.Sdk;

namespace Microsoft.Uddi
{
	/// <summary>Where every Send() goes: the registry's inquiry URL.</summary>
	public static class Inquire
	{
		public static string Url { get; set; }
	}

	public class TModelList
	{
		public List<TModelInfo> TModelInfos { get; } = new List<TModelInfo>();
	}

	public class BusinessList
	{
		public List<BusinessInfo> BusinessInfos { get; } = new List<BusinessInfo>();
	}

	public class ServiceList
	{
		public List<ServiceInfo> ServiceInfos { get; } = new List<ServiceInfo>();
	}

	public class ServiceDetail
	{
		public List<BusinessService> BusinessServices { get; } = new List<BusinessService>();
	}

	/// <summary>find_tModel: tModels whose name matches Name (all when Name is empty).</summary>
	public class FindTModel
	{
		public string Name { get; set; }
		public FindQualifierCollection FindQualifiers { get; set; } = new FindQualifierCollection();

		public TModelList Send()
		{
			TModelList list = new TModelList();
			NameCollection names = new NameCollection();
			if (!string.IsNullOrEmpty(Name)) names.Add(Name);
			foreach (XmlElement e in Registry.Load(Inquire.Url).Elements("tModel"))
				if (Match.Name(e.GetAttribute("name"), names, FindQualifiers))
					list.TModelInfos.Add(new TModelInfo { TModelKey = e.GetAttribute("tModelKey"), Name = e.GetAttribute("name") });
			return list;
		}
	}

	/// <summary>find_business: businesses whose name matches any of Names.</summary>
	public class FindBusiness
	{
		public NameCollection Names { get; set; } = new NameCollection();
		public FindQualifierCollection FindQualifiers { get; set; } = new FindQualifierCollection();

		public BusinessList Send()
		{
			BusinessList list = new BusinessList();
			foreach (XmlElement e in Registry.Load(Inquire.Url).Elements("businessEntity"))
				if (Match.Name(e.GetAttribute("name"), Names, FindQualifiers))
					list.BusinessInfos.Add(new BusinessInfo { BusinessKey = e.GetAttribute("businessKey"), Name = e.GetAttribute("name") });
			return list;
		}
	}

	/// <summary>find_service: services of BusinessKey (any business when empty) whose name matches
	/// any of Names and whose bindings reference the tModel keys (all, or any with OrAllKeys).</summary>
	public class FindService
	{
		public string BusinessKey { get; set; }
		public NameCollection Names { get; set; } = new NameCollection();
		public StringCollection TModelKeys { get; set; } = new StringCollection();
		public FindQualifierCollection FindQualifiers { get; set; } = new FindQualifierCollection();

		public ServiceList Send()
		{
			ServiceList list = new ServiceList();
			foreach (XmlElement e in Registry.Load(Inquire.Url).Elements("businessService"))
			{
				ServiceInfo info = Registry.ToService(e);
				if ((string.IsNullOrEmpty(BusinessKey) || Match.Key(BusinessKey, info.BusinessKey))
					&& Match.Name(info.Name, Names, FindQualifiers)
					&& Match.Keys(TModelKeys, Registry.TModelKeysOf(e), FindQualifiers))
					list.ServiceInfos.Add(new ServiceInfo { ServiceKey = info.ServiceKey, BusinessKey = info.BusinessKey, Name = info.Name });
			}
			return list;
		}
	}

	/// <summary>get_serviceDetail: the full entries of the given service keys.</summary>
	public class GetServiceDetail
	{
		public StringCollection ServiceKeys { get; set; } = new StringCollection();

		public ServiceDetail Send()
		{
			ServiceDetail detail = new ServiceDetail();
			Registry reg = Registry.Load(Inquire.Url);
			foreach (string key in ServiceKeys)
			{
				BusinessService found = null;
				foreach (XmlElement e in reg.Elements("businessService"))
					if (Match.Key(key, e.GetAttribute("serviceKey"))) found = Registry.ToService(e);
				if (found == null) throw new ArgumentException("E_invalidKeyPassed: no service has the key " + key + ".");
				detail.BusinessServices.Add(found);
			}
			return detail;
		}
	}
}
