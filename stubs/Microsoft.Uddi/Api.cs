// Stand-in for the UDDI SDK's request-building types (Microsoft.Uddi.Api): find qualifiers and the
// name and key lists a find request takes.
using System.Collections.Generic;

namespace Microsoft.Uddi.Api
{
	/// <summary>UDDI find qualifiers: without any, names match by prefix ignoring case and all
	/// tModel keys must be present.</summary>
	public enum FindQualifier
	{
		ExactNameMatch,
		CaseSensitiveMatch,
		OrAllKeys
	}

	public class FindQualifierCollection : List<FindQualifier>
	{
	}

	/// <summary>Names of a find request; an entity matches if any of them matches.</summary>
	public class NameCollection : List<string>
	{
	}

	public class StringCollection : List<string>
	{
	}
}
