// Namespaces that Core files import but that hold no type; declared so those imports resolve
// inside Core. (An empty namespace is not visible to other assemblies.)
namespace AllaRia.Core.Collections { }
namespace AllaRia.Core.Controls.Dialog.Bind { }
namespace AllaRia.Core.Message { }
namespace AllaRia.Core.Controls.Design { }
namespace AllaRia.Utilities { }
