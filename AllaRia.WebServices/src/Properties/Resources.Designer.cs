namespace AllaRia.WebServices.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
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
                    resourceMan = new global::System.Resources.ResourceManager("AllaRia.WebServices.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        internal static string SecurityHeaderWebRequestOverride {
            get { return ResourceManager.GetString("SecurityHeaderWebRequestOverride", resourceCulture); }
        }
        
        internal static string SecurityHeaderWebRequestOverrideVB {
            get { return ResourceManager.GetString("SecurityHeaderWebRequestOverrideVB", resourceCulture); }
        }
        
        internal static System.Drawing.Bitmap Compile_smaller {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Compile_smaller", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap none24 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("none24", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap Stop24 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Stop24", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap Stop16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Stop16", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap Magnifier16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Magnifier16", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap uddi_Manage16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("uddi_Manage16", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap uddi16b {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("uddi16b", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap uddi_edit16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("uddi_edit16", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap uddi_del16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("uddi_del16", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap uddi_add16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("uddi_add16", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap save {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("save", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap import16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("import16", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap export16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("export16", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap link_del {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("link_del", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap link {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("link", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap link_new {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("link_new", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap test2 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("test2", resourceCulture))); }
        }
    }
}
