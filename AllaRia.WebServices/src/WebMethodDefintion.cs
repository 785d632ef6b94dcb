/*
 * Wraps a reflected web service proxy method as a named, described entry. It takes an alias from
 * the SOAP request element name and a description from a Description attribute, and supplies a
 * string-keyed dictionary type for looking such entries up.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;

using AllaRia.WebServices.ProxyGen;
using AllaRia.Core;

namespace AllaRia.WebServices
{
	[Serializable]
	public class WebMethodDefintion : ProxyNamedMethod
	{
		public ParameterInfo ReturnParam = null;
		public ParameterInfo[] Parameters = null;

		public WebMethodDefintion(string operationName, ParameterInfo returnParam, ParameterInfo[] parameters)
		{
			this.Name = operationName;
			this.ReturnParam = returnParam;
			this.Parameters = parameters;
		}

		public WebMethodDefintion(MethodInfo info)
		{
			// Alias is null unless the method carries a SoapDocumentMethod attribute with a
			// non-empty RequestElementName; the other constructor leaves both Alias and
			// Description unset.
			Alias = GetMethodAlias(info);
			Name = info.Name;
			ReturnParam = info.ReturnParameter;
			Parameters = info.GetParameters();
			
			// get the comments
			object[] comments = info.GetCustomAttributes(typeof (DescriptionAttribute), false);
			// Only Description attributes declared directly on the method are read, since inherit
			// is false, and only the first one is used.
			if (comments != null && comments.Length > 0)
			{
				DescriptionAttribute attrib = (DescriptionAttribute) comments[0];
				this.Description = attrib.Description;
			}
		}

		protected string GetMethodAlias(MethodInfo info)
		{
			object[] methodAttribs = info.GetCustomAttributes(typeof(SoapDocumentMethodAttribute), false);
			if (methodAttribs != null && methodAttribs.Length > 0)
			{
				// get the first one (should only ever be one...)
				SoapDocumentMethodAttribute methodAttrib = (SoapDocumentMethodAttribute)methodAttribs[0];

				if (!string.IsNullOrEmpty(methodAttrib.RequestElementName))
				{
					return methodAttrib.RequestElementName;
				}
			}

			return null;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(DisplayName);
			sb.Append("\r\n");
			
			// ReturnParam is null only when the first constructor receives null. A reflected void
			// method still has a ReturnParameter, so it prints Returns: System.Void rather than
			// none.
			if (ReturnParam == null)
			{
				sb.Append("none");
			}
			else
			{
				sb.Append(string.Format("Returns: {0}", ReturnParam.ParameterType.ToString()));
			}
			
			return sb.ToString();
		}
	}

	[Serializable]
	public class WebMethodDefinitionLookup : Dictionary<string, WebMethodDefintion>
	{
		public WebMethodDefinitionLookup()
		{
		}
	}
}
