namespace AllaRia.Scripting.Properties {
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
					resourceMan = new global::System.Resources.ResourceManager("AllaRia.Scripting.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static global::System.Drawing.Bitmap undo16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("undo16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap redo16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("redo16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap cut16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("cut16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Copy16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Copy16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap paste16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("paste16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Find16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Find16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Replace16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Replace16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Goto16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Goto16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap save {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("save", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Printer16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Printer16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Reformat16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Reformat16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Compile16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Compile16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap ScriptExec16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ScriptExec16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap codetemplate6_16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("codetemplate6_16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Remove16 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Remove16", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap warn12 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("warn12", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap error12 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("error12", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap ok12 {
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ok12", resourceCulture))); }
		}
	}
}
