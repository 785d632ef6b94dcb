// Namespaces that UDDIServerManagementForm imports but that hold no type anywhere; declared so
// those imports resolve.
namespace AllaRia.Core.SimpleDialogs { }
namespace AllaRia.Core.Controls.ExtraEditors { }
