using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Text;

using AllaRia.Scripting.External;

namespace AllaRia.Scripting.Compilers
{
  /// <summary>
  /// Compiles a script in memory with a CodeDom provider. A wrapped script's code becomes the body
  /// of the class Script.CodeWrapperClassName (in Script.CodeNamespace, derived from
  /// Script.BaseWrapperClassName), and Script.WrappedCodeOffset is set to the number of lines
  /// put before it.
  /// </summary>
  public abstract class BaseDotNetScriptCompiler : IScriptCompiler
  {
    private CompilerResults _results;

    /// <summary>
    /// Results of the last compile, warnings included.
    /// </summary>
    public CompilerResults Results
    {
      get { return _results; }
    }

    protected abstract CodeDomProvider CreateProvider();

    /// <summary>
    /// The lines put before and after the script's code when it is wrapped.
    /// </summary>
    protected abstract void GetWrapperCode(Script script, out string header, out string footer);

    /// <summary>
    /// Throws ScriptCompileErrorException, with Results, when there are errors.
    /// </summary>
    public virtual Assembly Compile(Script script)
    {
      CompilerParameters parameters = new CompilerParameters();
      parameters.GenerateInMemory = true;
      parameters.GenerateExecutable = false;
      parameters.WarningLevel = script.WarningLevel;
      foreach (ReferencedAssemblyInfo nfo in script.References.Assemblies)
      {
        if (!String.IsNullOrEmpty(nfo.Path))
          parameters.ReferencedAssemblies.Add(nfo.Path);
      }

      string source = script.CodeText ?? String.Empty;
      script.WrappedCodeOffset = 0;
      if (script.ShouldWrapScript)
      {
        string header, footer;
        GetWrapperCode(script, out header, out footer);
        script.WrappedCodeOffset = header.Split('\n').Length - 1;
        source = header + source + "\n" + footer;
      }

      try
      {
        using (CodeDomProvider provider = CreateProvider())
        {
          _results = provider.CompileAssemblyFromSource(parameters, source);
        }
      }
      catch (Exception ex)
      {
        // a provider whose compiler cannot be run reports it as a compile error
        _results = new CompilerResults(new TempFileCollection());
        _results.Errors.Add(new CompilerError(String.Empty, 0, 0, String.Empty, ex.Message));
      }

      if (_results.Errors.HasErrors)
      {
        StringBuilder msg = new StringBuilder("The script could not be compiled.");
        foreach (CompilerError err in _results.Errors)
        {
          if (!err.IsWarning)
            msg.AppendFormat("\n{0}({1}): {2}", err.ErrorNumber, err.Line - script.WrappedCodeOffset, err.ErrorText);
        }
        throw new ScriptCompileErrorException(msg.ToString(), _results);
      }
      return _results.CompiledAssembly;
    }
  }
}
