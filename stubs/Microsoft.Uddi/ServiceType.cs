// Stand-in for the UDDI SDK's result types (Microsoft.Uddi.ServiceType): the parts of a registry
// answer, named after the UDDI v2 elements they hold.
using System.Collections.Generic;
using Microsoft.Uddi.Api;

namespace Microsoft.Uddi.ServiceType
{
	public class TModelInfo
	{
		public string TModelKey { get; set; }
		public string Name { get; set; }
	}

	public class BusinessInfo
	{
		public string BusinessKey { get; set; }
		public string Name { get; set; }
	}

	public class ServiceInfo
	{
		public string ServiceKey { get; set; }
		public string BusinessKey { get; set; }
		public string Name { get; set; }
	}

	public class BusinessService : ServiceInfo
	{
		public StringCollection Descriptions { get; } = new StringCollection();
		public List<BindingTemplate> BindingTemplates { get; } = new List<BindingTemplate>();
	}

	/// <summary>One endpoint of a service; its tModel instances carry the WSDL as overview URL.</summary>
	public class BindingTemplate
	{
		public string BindingKey { get; set; }
		public string AccessPoint { get; set; }
		public List<TModelInstanceInfo> TModelInstanceInfos { get; } = new List<TModelInstanceInfo>();
	}

	public class TModelInstanceInfo
	{
		public string TModelKey { get; set; }
		public string OverviewURL { get; set; }
	}
}
