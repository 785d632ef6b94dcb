using System.CodeDom.Compiler;
using System.Text;

using Microsoft.VisualBasic;

namespace AllaRia.Scripting.Compilers
{
  /// <summary>
  /// Compiles VB.Net scripts. Mono has no VB compiler (vbnc) here, so there every compile ends in
  /// one error saying so.
  /// </summary>
  public class VBScriptCompiler : BaseDotNetScriptCompiler
  {
    protected override CodeDomProvider CreateProvider()
    {
      return new VBCodeProvider();
    }

    /// <summary>
    /// The header leaves Namespace and Class open and the footer closes both, so the script text
    /// must be class members.
    /// </summary>
    protected override void GetWrapperCode(Script script, out string header, out string footer)
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("Imports System\n");
      sb.Append("Imports System.Windows.Forms\n");
      sb.Append("Imports AllaRia.Scripting.External\n");
      foreach (string ns in script.References.Namespaces)
        sb.AppendFormat("Imports {0}\n", ns);
      sb.AppendFormat("Namespace {0}\n", script.CodeNamespace);
      sb.AppendFormat("Public Class {0}\n", script.CodeWrapperClassName);
      // Inherits has to be the first statement after the Class line, so it comes before Sub New.
      sb.AppendFormat("Inherits {0}\n", script.BaseWrapperClassName);
      sb.Append("Public Sub New(ByVal context As IScriptExecutionContext, ByVal progHandler As IScriptProgressHandler, ByVal eventRecorder As IScriptEventRecorder)\n");
      // MyBase.New has to be the first statement in the constructor.
      sb.Append("MyBase.New(context, progHandler, eventRecorder)\n");
      sb.Append("End Sub\n");
      header = sb.ToString();
      footer = "End Class\nEnd Namespace\n";
    }
  }
}
