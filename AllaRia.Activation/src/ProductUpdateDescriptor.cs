/*
 * Carries one product update record (ids, kind, version text, release date and three download
 * addresses), each stored in a private field behind a get/set property that checks nothing.
 */
#region Using

using System;

using AllaRia.Core;

#endregion

namespace AllaRia.Activation
{
	[Serializable()]
	public class ProductUpdateDescriptor : BaseNamedObject
	{
		#region ProductUpdateType

		public enum ProductUpdateType
		{
			/// <summary>
			/// Unknown is -1 and the named kinds start at 1, so the value 0 names no member.
			/// </summary>
			Unknown = -1,
			NewVersion = 1,
			Upgrade = 2,
			Hotfix = 3,
			NewInstall = 4
		}


		#endregion


		#region Variables

		/// <summary>
		/// Ids start at -1 and strings at String.Empty until a caller assigns them.
		/// </summary>
		private int _updateId = -1;
		private int _productId = -1;
		private ProductUpdateType _updateType = ProductUpdateType.Unknown;
		private string _productVersion = String.Empty;
		/// <summary>
		/// Starts at DateTime.MinValue until a date is assigned.
		/// </summary>
		private DateTime _releaseDate = DateTime.MinValue;
		private string _downloadUrl1 = String.Empty;
		private string _downloadUrl2 = String.Empty;
		private string _downloadUrl3 = String.Empty;


		#endregion


		#region Properties

		public int UpdateId
		{
			set { _updateId = value; }
			get { return _updateId; }
		}


		public int ProductId
		{
			set { _productId = value; }
			get { return _productId; }
		}


		public ProductUpdateType UpdateType
		{
			set { _updateType = value; }
			get { return _updateType; }
		}

		/// <summary>
		/// Reads and writes the inherited Name, so VersionName and Name share one stored value.
		/// </summary>
		public string VersionName
		{
			set { Name = value; }
			get { return Name; }
		}

		public string ProductVersion
		{
			set { _productVersion = value; }
			get { return _productVersion; }
		}

		public DateTime ReleaseDate
		{
			set { _releaseDate = value; }
			get { return _releaseDate; }
		}

		public string DownloadUrl1
		{
			set { _downloadUrl1 = value; }
			get { return _downloadUrl1; }
		}

		public string DownloadUrl2
		{
			set { _downloadUrl2 = value; }
			get { return _downloadUrl2; }
		}

		public string DownloadUrl3
		{
			set { _downloadUrl3 = value; }
			get { return _downloadUrl3; }
		}


		#endregion
	}
}
