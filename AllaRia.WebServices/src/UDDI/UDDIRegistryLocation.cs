/*
 * Describes a named UDDI registry endpoint, and a list of such endpoints that can be seeded with
 * one built-in registry entry.
 */
using System;

using System.Drawing;

using AllaRia.Core;

namespace AllaRia.WebServices.UDDI
{
	[Serializable]
	public class UDDIRegistryLocation : BaseNamedObject
	{
		private string _url;

		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}

		public UDDIRegistryLocation()
			: this(null, null)
		{
		}

		public UDDIRegistryLocation(string name, string url)
			: base(name)
		{
			this.Url = url;
			this.Image = Properties.Resources.uddi16b;
		}

		public override string Description
		{
			get
			{
				// Falls back to Url when no description has been set or it is empty.
				if (string.IsNullOrEmpty(base.Description))
				{
					return Url;
				}

				return base.Description;
			}
			set
			{
				base.Description = value;
			}
		}
	}

	[Serializable]
	public class UDDIRegistryList : NamedObjectList<UDDIRegistryLocation>
	{
		public UDDIRegistryList()
			: this(false)
		{
		}

		/// <summary>
		/// The parameterless constructor passes false, so only this overload called with true
		/// starts the list with the built-in entry.
		/// </summary>
		public UDDIRegistryList(bool loadDefaults)
		{
			if (loadDefaults)
			{
				LoadDefaultLocations();
			}
		}

		public void LoadDefaultLocations()
		{
			this.Add(new UDDIRegistryLocation("XMethods", "http://www.xmethods.net/inquire"));
		}
	}
}
