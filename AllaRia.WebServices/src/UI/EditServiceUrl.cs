namespace AllaRia.WebServices.UI
{
	/// <summary>
	/// Edits the name and address of one endpoint URL of a web service connection.
	/// </summary>
	public class EditServiceUrl : NameUrlEditForm
	{
		IWSConnection _conn;
		WebServiceUrl _url;

		public EditServiceUrl()
			: base("url", "Url", "http://server/service.asmx")
		{
			this.Name = "EditServiceUrl";
			this.Text = "Web Service Url";
		}

		/// <summary>
		/// The connection whose URLs are edited; null while a new connection is being created.
		/// </summary>
		public IWSConnection Connection
		{
			get { return _conn; }
			set { _conn = value; }
		}

		/// <summary>
		/// On add a new URL is created when the dialog is accepted; on edit the given one is
		/// changed in place.
		/// </summary>
		public WebServiceUrl Url
		{
			get { return _url; }
			set { _url = value; }
		}

		protected override bool HasItem { get { return Url != null; } }
		protected override string ItemName { get { return Url.Name; } }
		protected override string ItemUrl { get { return Url.Url; } }

		protected override bool NameInUse(string name)
		{
			return Connection != null && Connection.Urls.ContainsName(name);
		}

		protected override void CreateItem(string name, string url)
		{
			Url = new WebServiceUrl(url, name);
		}

		protected override void UpdateItem(string name, string url)
		{
			Url.Name = name;
			Url.Url = url;
		}
	}
}
