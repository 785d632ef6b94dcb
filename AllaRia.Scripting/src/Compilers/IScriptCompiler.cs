using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;

namespace AllaRia.Scripting.Compilers
{
  /// <summary>
  /// Base for script compilers
  /// </summary>
  public interface IScriptCompiler
  {
    /// <summary>
    /// Builds an assembly from the script. The signature leaves failure reporting to the
    /// implementation.
    /// </summary>
    Assembly Compile(Script script);
  }
}
