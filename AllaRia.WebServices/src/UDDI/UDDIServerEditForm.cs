using AllaRia.WebServices.UI;

namespace AllaRia.WebServices.UDDI
{
	/// <summary>
	/// Edits the name and inquiry address of one UDDI registry server.
	/// </summary>
	public class UDDIServerEditForm : NameUrlEditForm
	{
		UDDIRegistryList _servers;
		UDDIRegistryLocation _server;

		public UDDIServerEditForm()
			: base("server", "Inquiry Url", "http://server/inquire")
		{
			this.Name = "UDDIServerEditForm";
			this.Text = "UDDI Registry Server";
		}

		/// <summary>
		/// The registered servers, used to keep names unique.
		/// </summary>
		public UDDIRegistryList Servers
		{
			get { return _servers; }
			set { _servers = value; }
		}

		/// <summary>
		/// On add a new server is created when the dialog is accepted; on edit the given one is
		/// changed in place.
		/// </summary>
		public UDDIRegistryLocation Server
		{
			get { return _server; }
			set { _server = value; }
		}

		protected override bool HasItem { get { return Server != null; } }
		protected override string ItemName { get { return Server.Name; } }
		protected override string ItemUrl { get { return Server.Url; } }

		protected override bool NameInUse(string name)
		{
			return Servers != null && Servers.ContainsName(name);
		}

		protected override void CreateItem(string name, string url)
		{
			Server = new UDDIRegistryLocation(name, url);
		}

		protected override void UpdateItem(string name, string url)
		{
			Server.Name = name;
			Server.Url = url;
		}
	}
}
