// Namespaces that files import but that hold no type (yet); declared so those imports resolve.
namespace AllaRia.Core.Collections { }
namespace AllaRia.Core.Controls.Dialog.Bind { }
namespace AllaRia.Core.Message { }
namespace AllaRia.Core.Controls.Design { }
namespace AllaRia.Core.Constants { }
namespace AllaRia.Core.SimpleDialogs { }
namespace AllaRia.Core.Controls.ExtraEditors { }
namespace AllaRia.Utilities { }
