using System.CodeDom.Compiler;
using System.Text;

using Microsoft.CSharp;

namespace AllaRia.Scripting.Compilers
{
  /// <summary>
  /// Compiles C# scripts (csc on .NET Framework, mcs under Mono).
  /// </summary>
  public class CSharpScriptCompiler : BaseDotNetScriptCompiler
  {
    protected override CodeDomProvider CreateProvider()
    {
      return new CSharpCodeProvider();
    }

    /// <summary>
    /// The header leaves the namespace and class open and the footer closes both, so the script
    /// text must be class members.
    /// </summary>
    protected override void GetWrapperCode(Script script, out string header, out string footer)
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("using System;\n");
      sb.Append("using System.Windows.Forms;\n");
      sb.Append("using AllaRia.Scripting.External;\n");
      foreach (string ns in script.References.Namespaces)
        sb.AppendFormat("using {0};\n", ns);
      // "{{" is AppendFormat's escape for a literal brace.
      sb.AppendFormat("namespace {0}\n{{\n", script.CodeNamespace);
      sb.AppendFormat("public class {0} : {1}\n{{\n", script.CodeWrapperClassName, script.BaseWrapperClassName);
      // The base class named by BaseWrapperClassName must take these three arguments in this
      // order.
      sb.AppendFormat("public {0}(IScriptExecutionContext context, IScriptProgressHandler progHandler, IScriptEventRecorder eventRecorder) : base(context, progHandler, eventRecorder) {{ }}\n", script.CodeWrapperClassName);
      header = sb.ToString();
      footer = "}\n}\n";
    }
  }
}
