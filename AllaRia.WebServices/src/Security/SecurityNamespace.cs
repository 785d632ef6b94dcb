namespace AllaRia.WebServices.Security
{
	/// <summary>
	/// The program imports this namespace; no web service security type is defined in it yet.
	/// </summary>
	internal static class SecurityNamespace
	{
	}
}
