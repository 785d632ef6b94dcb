/*
 * Represents a user script (its source, language, wrapper naming and references) and the steps to
 * compile it and call into the result. Compile hands the script to an IScriptCompiler chosen from
 * Language and keeps the returned assembly. ExecuteMethod compiles on demand, builds and caches
 * one wrapper from the class named by QualifiedCodeWrapperClassName, then invokes a method on it
 * by reflection. Load and Save move scripts to and from XML or plain source files, rewriting
 * reference paths through the shared NormalizationKeys table. PreCompiledScript skips compilation
 * and runs a supplied wrapper object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using AllaRia.Core;
using System.IO;
using System.Reflection;
using AllaRia.Scripting.External;
using System.Xml;
using AllaRia.Scripting.Compilers;
using AppServices = AllaRia.Core.AppServices;

namespace AllaRia.Scripting
{
    /// <summary>
    /// The assembly and compiler fields are NonSerialized, so a binary-serialized copy comes back
    /// uncompiled and picks its compiler again from Language on first use.
    /// </summary>
    [Serializable]
    public class Script : BaseNamedObject
    {
        public class Constants
        {
            public const string DefaultNamespace = "Temp.Script";
            public const string DefaultWrapperClassName = "ScriptSpace";
            public const string DefaultBaseWrapperClassName = "AllaRia.Scripting.External.ScriptWrapper";
        }

        public enum CodeLanguage
        {
            Custom,CSharp,VisualBasic,Default
        }

        // Member vars
        private Guid _templateId = Guid.Empty;
        private int _warningLevel = 4;
        private string _codeText = null;
        private CodeLanguage _language = CodeLanguage.Default;
        /// <summary>
        /// With these defaults QualifiedCodeWrapperClassName is "Temp.Script.ScriptSpace", the type
        /// CreateNewWrapperInstance looks up in the compiled assembly.
        /// </summary>
        private string _namespace = Constants.DefaultNamespace;
        private string _baseWrapperClassName=Constants.DefaultBaseWrapperClassName;
        private string _wrapperClassName = Constants.DefaultWrapperClassName;
        private bool _shouldWrap = true;
        private int _wrappedCodeOffset =0;
        [NonSerialized]
        private Assembly _compiledASM = null;

        [NonSerialized]
        private IScriptCompiler _compiler = null;
        private CodeReferences _references = null;
        
        private ScriptWrapper _scriptWrapper = null;

        public Script()
        {
            UniqueId = System.Guid.NewGuid();
        }

        // Properties
        private Guid _uniqueId;
        /// <summary>
        /// Identity of the script, new for each script created and kept through XML save and load.
        /// </summary>
        public Guid UniqueId
        {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }

        public Guid TemplateId
        {
            get
            {
                return this._templateId;
            }
            set
            {
                _templateId = value;
            }
        }

        public string CodeText
        {
            get
            {
                return _codeText;
            }
            // Setting the source drops the compiled assembly, so the next ExecuteMethod compiles
            // again. That Compile also clears the cached wrapper through ClearInternal.
            set
            {
                _codeText = value;
                _compiledASM = null;                
            }
        }

        public int WarningLevel
        {
            get
            {
                return _warningLevel;
            }
            set
            {
                _warningLevel = value;
            }
        }

        public CodeLanguage Language
        {
            get
            {
                return _language;
            }
            set
            {
                _language = value;
            }
        }

        public string CodeNamespace
        {
            get
            {
                return _namespace;
            }
            set
            {
                _namespace = value;
            }
        }

        public string BaseWrapperClassName
        {
            get
            {
                return _baseWrapperClassName;
            }
            set
            {
                _baseWrapperClassName = value;
            }

        }



        public string CodeWrapperClassName
        {
            get
            {
                return _wrapperClassName;
            }
            set
            {
                _wrapperClassName = value;
            }
        }

        public string QualifiedCodeWrapperClassName
        {
            get
            {
                return String.Format("{0}.{1}", CodeNamespace, CodeWrapperClassName);
            }
        }

        public bool ShouldWrapScript
        {
            get
            {
                return _shouldWrap;
            }
            // Like CodeText, this clears the compiled assembly. The namespace, class-name,
            // warning-level and reference setters do not, so changes to those after a compile only
            // apply once Compile is called explicitly.
            set
            {
                _shouldWrap = value;
                _compiledASM = null;
            }

        }
        public int WrappedCodeOffset
        {
            get
            {
                return _wrappedCodeOffset;
            }
            set
            {
                _wrappedCodeOffset = value;
            }
        }

        public Assembly CompiledAssembly
        {
            get
            {
                return _compiledASM;
            }
        }

        [XmlIgnore]
        public IScriptCompiler Compiler
        {
            // The compiler is picked once, on first read. VisualBasic gets the VB compiler, and
            // CSharp and Default get the C# one. Custom has no case, so it throws
            // ScriptCompilerNotFoundException unless a compiler was assigned first. Changing
            // Language later keeps the compiler already chosen.
            get
            {
                if (_compiler == null)
                {
                    switch (Language)
                    {
                        case Script.CodeLanguage.VisualBasic:
                            _compiler = new VBScriptCompiler();
                            break;
                        case Script.CodeLanguage.CSharp:
                        case CodeLanguage.Default:
                            _compiler = new CSharpScriptCompiler();
                            break;
                    }
                    if (_compiler == null)
                        throw new ScriptCompilerNotFoundException(String.Format("Compiler not found for languge of type '{0}'",Language.ToString()));
                }
                return _compiler;
            }
            set
            {
                _compiler = value;
            }

        }

        public virtual string DefaultEntryPointMethodName
        {
            get
            {
                return "Execute";
            }
        }

        public CodeReferences References
        {
            get
            {
                if (_references == null)
                    _references = CodeReferences.CreateDefault();
                return _references;
            }
            set
            {
                _references = value;
            }
        }

        public CodeReferences GetNormalizedReferenceCopy()
        {
            CodeReferences copy = (CodeReferences)ObjectCloner.Instance.Clone(References);
            NormalizeRefs(copy, true);
            return copy;
        }

        public virtual void NormalizeRefs(bool normalize)
        {
            NormalizeRefs(References, normalize);
        }

        /// <summary>
        /// Shared by all scripts. Each key is a token and its value is the folder it stands for,
        /// used by NormalizeRefs in both directions.
        /// </summary>
        private static Dictionary<string,string> _normalizationKeys= new Dictionary<string,string>();

        public static Dictionary<string, string> NormalizationKeys
        {
            get { return Script._normalizationKeys; }
            set { Script._normalizationKeys = value; }
        }

        /// <summary>
        /// With normalize true, a path whose lower-cased folder starts with a lower-cased folder
        /// value gets that prefix replaced by the key. For example, with "$APP" mapped to "C:\App",
        /// "C:\App\Lib\X.dll" becomes "$APP\Lib\X.dll". With normalize false, that path turns back
        /// into "C:\App\Lib\X.dll".
        /// </summary>
        public virtual void NormalizeRefs(CodeReferences refs, bool normalize)
        {
            foreach (ReferencedAssemblyInfo nfo in refs.Assemblies)
            {
                if (normalize)
                {
                    string dirName = Path.GetDirectoryName(nfo.Path).ToLower();
         
                    foreach (string s in NormalizationKeys.Keys)
                    {
                        // Keys are tried in turn and the first match rewrites the path and ends
                        // the search; key order in the dictionary can change the result when
                        // folders overlap.
                        if (nfo.Path != null && dirName.StartsWith(NormalizationKeys[s].ToLower()))
                        {
                            // The cut uses the stored folder value's length, so the rest of the
                            // path keeps its original casing.
                            nfo.Path = s + nfo.Path.Substring(NormalizationKeys[s].Length);
                            break;
                        }
                    }
                }
                else
                {
                    // Restoring compares case-sensitively and has no break, so later keys are
                    // still checked against a path an earlier key already rewrote.
                    foreach (string s in NormalizationKeys.Keys)
                    {
                        if (nfo.Path.StartsWith(s))
                        {
                            nfo.Path = NormalizationKeys[s] + nfo.Path.Substring(s.Length);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// scriptType must be Script or a subclass that XmlSerializer can build. After reading,
        /// token paths are expanded back to real folders. A non-XML file is read whole as source
        /// into a script from ScriptFactory, with the language taken from the extension.
        /// </summary>
        public static Script Load(string filename,bool fromXML,Type scriptType)
        {
            Script scr=null;
            if (fromXML)
            {
                try
                {
                    using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        XmlTextReader reader = new XmlTextReader(fs);
                        // With no resolver, the reader does not fetch external resources such as
                        // DTDs or entities named in the file.
                        reader.XmlResolver = null;
                        XmlSerializer xmlSerializer = new XmlSerializer(scriptType);
                        scr = (Script)xmlSerializer.Deserialize(reader);
                        scr.NormalizeRefs(false);
                    }
                }
                catch (Exception ex)
                {
                    AppServices.LogService.Instance.Write(ex);
                    throw;
                }
            }
            else
            {
                scr =(Script)ScriptFactory.Instance.Create();
                scr.Language = scr.LanguageFromFilename(filename);
                scr.CodeText = File.ReadAllText(filename);
            }
            return scr;
        }

        public virtual void Save(string filename, bool toXML)
        {
            if (toXML)
            {
                try
                {
                    using (FileStream fs = new FileStream(filename, FileMode.Create))
                    {
                        XmlTextWriter writer = new XmlTextWriter(fs, System.Text.Encoding.UTF8);
                        writer.Formatting = Formatting.Indented;
                        XmlSerializer xmlSerializer = new XmlSerializer(GetType());
                        // References are tokenized in place only around Serialize, so the XML
                        // holds token paths while the live script returns to real folders
                        // afterwards.
                        NormalizeRefs(true);
                        xmlSerializer.Serialize(writer, this);
                        NormalizeRefs(false);
                    }
                }
                catch (Exception ex)
                {
                    AppServices.LogService.Instance.Write(ex);
                    throw;
                }
            }
            else
            {
                // Plain save writes only CodeText, so language, references and other settings are
                // lost; Load rebuilds the language from the extension.
                using (TextWriter writer = new StreamWriter(filename))
                {
                    writer.Write(this.CodeText);
                }
            }
        }

        /// <summary>
        /// Only a ".vb" ending, after trimming and lower-casing, selects VisualBasic. Every other
        /// name, ".cs" included, maps to Default, which the Compiler property treats as C#.
        /// </summary>
        public virtual CodeLanguage LanguageFromFilename(string filename)
        {
            if (filename.Trim().ToLower().EndsWith(".vb"))
            {
                return CodeLanguage.VisualBasic;
            }
            else
            {
                return CodeLanguage.Default;
            }
        }

        /// <summary>
        /// ClearInternal runs first so a wrapper built from an older assembly is never reused. If
        /// Compiler.Compile throws, the previous assembly stays in place.
        /// </summary>
        public virtual Assembly Compile()
        {
            ClearInternal();
            _compiledASM = Compiler.Compile(this);
            return CompiledAssembly;
        }

        public virtual void ClearInternal()
        {
            _scriptWrapper = null;
        }

        public object Execute(IScriptExecutionContext context, IScriptProgressHandler progHandler,IScriptEventRecorder recorder,params object[] inputParams)
        {
            return ExecuteMethod(context, progHandler, recorder, DefaultEntryPointMethodName, inputParams);
        }

        /// <summary>
        /// Compiles only when no assembly is held, then reuses one cached wrapper across calls. The
        /// context, progress handler and recorder passed here therefore take effect only on the
        /// call that creates the wrapper; PreCompiledScript reapplies them every time.
        /// </summary>
        public virtual object ExecuteMethod(IScriptExecutionContext context, IScriptProgressHandler progHandler,IScriptEventRecorder recorder, string methodName, params object[] inputParams)
        {
            object result = null;
            try
            {
                if (CompiledAssembly == null)
                    Compile();
                // Now create an instance of the wrapper class
                object inst = GetCompiledScriptWrapper(context, progHandler, recorder);
                Type t = inst.GetType();
                // With no arguments the lookup asks for the parameterless overload. With arguments
                // it searches by name alone, which throws AmbiguousMatchException when the wrapper
                // has several overloads of that name.
                MethodInfo meth = (inputParams == null || inputParams.Length==0) ? t.GetMethod(methodName,new Type[0]) : t.GetMethod(methodName);
                if (meth == null)
                {
                    throw new ScriptMissingMethodException(String.Format("Attempted to execute missing method '{0}'", methodName));
                }
                result = meth.Invoke(inst, inputParams);
            }
            catch(Exception)
            {
                throw;
            }
            return result;
        }

        public ScriptWrapper ScriptWrapper
        {
            get
            {
                return _scriptWrapper;
            }

        }

        protected virtual object GetCompiledScriptWrapper(IScriptExecutionContext context, IScriptProgressHandler progHandler,IScriptEventRecorder recorder)
        {
            if (_scriptWrapper == null)
                _scriptWrapper = CreateNewWrapperInstance(context,progHandler,recorder);
            return _scriptWrapper;
        }

        /// <summary>
        /// The named type must exist in the compiled assembly and have a constructor taking
        /// context, progress handler and recorder in that order.
        /// </summary>
        public virtual ScriptWrapper CreateNewWrapperInstance(IScriptExecutionContext context, IScriptProgressHandler progHandler,IScriptEventRecorder recorder)
        {
            Type t = CompiledAssembly.GetType(this.QualifiedCodeWrapperClassName);
            
            return (ScriptWrapper)Activator.CreateInstance(t, context, progHandler,recorder);
        }
    }

    /// <summary>
    /// Compile returns null here, so CompiledAssembly stays null and ExecuteMethod calls this no-op
    /// Compile on every run before using the supplied wrapper.
    /// </summary>
    [Serializable]
    public class PreCompiledScript : Script
    {
        private ScriptWrapper _wrapperClass;

        public PreCompiledScript(ScriptWrapper wrapperClass)
        {
            this.Wrapper = wrapperClass;
        }

        public PreCompiledScript(Type wrapperClassType)
        {
            // The type needs a constructor accepting three null arguments; the real context,
            // handler and recorder are bound later in GetCompiledScriptWrapper.
            Wrapper = (ScriptWrapper)Activator.CreateInstance(wrapperClassType, null, null, null);
        }

        public ScriptWrapper Wrapper
        {
            get
            {
                return _wrapperClass;
            }
            set
            {
                _wrapperClass = value;
            }
        }

        public override Assembly Compile()
        {
            return null;
        }


        /// <summary>
        /// Unlike the base, the same wrapper is rebound to each call's arguments, so every
        /// execution sees its own context, handler and recorder.
        /// </summary>
        protected override object GetCompiledScriptWrapper(IScriptExecutionContext context, IScriptProgressHandler progHandler,IScriptEventRecorder recorder)
        {
            Wrapper.Context = context;
            Wrapper.ProgHandler = progHandler;
            Wrapper.EventRecorder = recorder;
            return Wrapper;
        }

    }
}
