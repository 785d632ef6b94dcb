namespace AllaRia.Core.Properties {
	/// <summary>
	/// Strongly typed access to the images in Resources.resx (blank placeholders).
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Resources() {
		}

		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::System.Resources.ResourceManager("AllaRia.Core.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static global::System.Drawing.Bitmap Add16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Add16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Remove16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Remove16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap SigDecrypt16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SigDecrypt16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap SigDecrypto16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SigDecrypto16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap SigEncrypt16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SigEncrypt16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap SigPubKey16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SigPubKey16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap SigPubKeyDecrypt16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SigPubKeyDecrypt16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap SigSign16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SigSign16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap SigVerify16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SigVerify16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Stop16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Stop16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Stop24 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Stop24", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Stop32 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Stop32", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap _null {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("_null", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap binaryfile {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("binaryfile", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap column_modify {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("column_modify", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap delete {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("delete", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap down16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("down16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap edit {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("edit", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap grid1 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("grid1", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap grid2 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("grid2", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap guid_empty {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("guid_empty", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap guid_new {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("guid_new", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap loading16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("loading16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap loading32 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("loading32", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap loading4 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("loading4", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap nullValue {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("nullValue", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap openfile {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("openfile", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap save {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("save", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap savetofile {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("savetofile", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap signtext16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("signtext16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap table_add {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("table_add", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap table_clear {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("table_clear", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap table_del {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("table_del", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap table_from_query {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("table_from_query", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap up16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("up16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap wrap {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("wrap", resourceCulture))); }
		}
	}
}
