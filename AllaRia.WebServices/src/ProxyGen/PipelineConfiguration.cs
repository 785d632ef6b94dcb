using System;
using System.Reflection;
using System.Web.Services.Configuration;

namespace AllaRia.WebServices.ProxyGen
{
	/// <summary>
	/// Registers SOAP extensions for every client in the current AppDomain without an
	/// application configuration file.
	/// </summary>
	public static class PipelineConfiguration
	{
		private static readonly object _sync = new object();

		/// <summary>
		/// Adds the extension type to the web services configuration section once per AppDomain.
		/// A client type reads the section when it is first used, so this must run before that.
		/// </summary>
		public static void InjectExtension(Type soapExtensionType)
		{
			lock (_sync)
			{
				// Mono builds a new section on the first read and caches it only from the second
				// read on, so the first one is discarded.
				WebServicesSection section = WebServicesSection.Current;
				section = WebServicesSection.Current;
				SoapExtensionTypeElementCollection types = section.SoapExtensionTypes;
				foreach (SoapExtensionTypeElement element in types)
				{
					if (element.Type == soapExtensionType)
						return;
				}

				// The .NET Framework hands out the section read-only; Mono does not
				if (types.IsReadOnly())
				{
					FieldInfo readOnly = typeof(System.Configuration.ConfigurationElement).GetField("_bReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);
					readOnly.SetValue(types, false);
				}
				types.Add(new SoapExtensionTypeElement(soapExtensionType, 1, PriorityGroup.High));
			}
		}
	}
}
