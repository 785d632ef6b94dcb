// Program.cs imports these namespaces; nothing is left in them (caching is in
// AllaRia.WebServices.ProxyGen.ProxyDescriptorCache and WebServiceCallerCache), so they are
// declared empty here.
namespace AllaRia.Core.Constants
{
}

namespace DALNORA.Cache
{
}
