// Stand-in for the UDDI registry behind the SDK: the registry file an inquiry URL names, and the
// UDDI v2 rules (names, keys, find qualifiers) by which a find request filters it.
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Uddi.Api;
using Microsoft.Uddi.ServiceType;

namespace Microsoft.Uddi.Model
{
	/// <summary>A registry file: tModel and businessEntity/businessService/bindingTemplate/
	/// tModelInstanceInfo elements, their keys, names and URLs as attributes.</summary>
	public class Registry
	{
		private readonly XmlDocument _doc = new XmlDocument();

		public static Registry Load(string inquiryUrl)
		{
			if (string.IsNullOrEmpty(inquiryUrl)) throw new InvalidOperationException("No UDDI inquiry URL is set.");
			Registry reg = new Registry();
			reg._doc.Load(inquiryUrl);
			return reg;
		}

		public IEnumerable<XmlElement> Elements(string name)
		{
			foreach (XmlElement e in _doc.GetElementsByTagName(name)) yield return e;
		}

		public static BusinessService ToService(XmlElement e)
		{
			BusinessService s = new BusinessService
			{
				ServiceKey = e.GetAttribute("serviceKey"),
				BusinessKey = ((XmlElement)e.ParentNode).GetAttribute("businessKey"),
				Name = e.GetAttribute("name")
			};
			if (e.HasAttribute("description")) s.Descriptions.Add(e.GetAttribute("description"));
			foreach (XmlElement b in e.GetElementsByTagName("bindingTemplate"))
			{
				BindingTemplate t = new BindingTemplate { BindingKey = b.GetAttribute("bindingKey"), AccessPoint = b.GetAttribute("accessPoint") };
				foreach (XmlElement i in b.GetElementsByTagName("tModelInstanceInfo"))
					t.TModelInstanceInfos.Add(new TModelInstanceInfo { TModelKey = i.GetAttribute("tModelKey"), OverviewURL = i.GetAttribute("overviewURL") });
				s.BindingTemplates.Add(t);
			}
			return s;
		}

		public static List<string> TModelKeysOf(XmlElement service)
		{
			List<string> keys = new List<string>();
			foreach (XmlElement i in service.GetElementsByTagName("tModelInstanceInfo")) keys.Add(i.GetAttribute("tModelKey"));
			return keys;
		}
	}
}

namespace Microsoft.Uddi.Sdk
{
	public static class Match
	{
		/// <summary>True when no names are given or any name matches: whole name with
		/// ExactNameMatch, else its start; case counts only with CaseSensitiveMatch.</summary>
		public static bool Name(string value, IList<string> names, IList<FindQualifier> qualifiers)
		{
			if (names == null || names.Count == 0) return true;
			StringComparison cmp = qualifiers != null && qualifiers.Contains(FindQualifier.CaseSensitiveMatch)
				? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			bool exact = qualifiers != null && qualifiers.Contains(FindQualifier.ExactNameMatch);
			foreach (string n in names)
				if (exact ? string.Equals(value, n, cmp) : value.StartsWith(n, cmp)) return true;
			return false;
		}

		/// <summary>True when the wanted keys are all among the present ones, or any of them with
		/// OrAllKeys; no wanted keys match everything.</summary>
		public static bool Keys(IList<string> wanted, IList<string> present, IList<FindQualifier> qualifiers)
		{
			if (wanted == null || wanted.Count == 0) return true;
			bool any = qualifiers != null && qualifiers.Contains(FindQualifier.OrAllKeys);
			foreach (string w in wanted)
			{
				bool found = false;
				foreach (string p in present) found |= Key(w, p);
				if (found == any) return found;
			}
			return !any;
		}

		/// <summary>UDDI keys compare without regard to case.</summary>
		public static bool Key(string a, string b)
		{
			return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
		}
	}
}
