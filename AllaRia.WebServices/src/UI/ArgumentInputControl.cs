using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using AllaRia.Core;
using AllaRia.Core.Data;
using AllaRia.Core.Controls.UIEditors;

namespace AllaRia.WebServices.UI
{
    /// <summary>
    /// An argument input panel, which provides inputs to all of the parameters
    /// of a method. It can also import and export parameter sets.
    /// </summary>
    public partial class ArgumentInputControl : UserControl
    {
        WebMethodToExecute _action;
        string _customNamespace;
        string _filelocParams;
        DBConnectionDefList _dbConnections;
        bool _enableImportExport = false;

        /// <summary>
        /// Whether or not to display extra method info
        /// </summary>
        [System.ComponentModel.Description("Whether or not to display extra method info")]
        [System.ComponentModel.Category("Display")]
        [System.ComponentModel.DefaultValue(true)]
        public bool ShowMethodInfo
        {
            get { return grpMethod.Visible; }
            set { grpMethod.Visible = value; }
        }

        /// <summary>
        /// Whether or not to display the button area
        /// </summary>
        [System.ComponentModel.Category("Display")]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Description("Whether or not to display the button area")]
        public bool ShowButtons
        {
            get { return panButtons.Visible; }
            set { panButtons.Visible = value; }
        }

        /// <summary>
        /// The web method the input controls are tied to
        /// </summary>
        public WebMethodToExecute Action
        {
            get { return _action; }
            set
            {
                // Arguments entered for the same method are kept; another method starts afresh.
                if ((_action == null) || (value == null) || (_action.MethodDefinition != value.MethodDefinition))
                    _arguments = null;
                _action = value;
                ToScreen();
            }
        }

        /// <summary>
        /// A custom binary serialization namestpace
        /// </summary>
        public string CustomArgNamespace
        {
            get { return _customNamespace; }
            set { _customNamespace = value; }
        }

        /// <summary>
        /// Where serialized params should end up.
        /// If left blank, it will go to 'ParamSets' under the application root folder
        /// </summary>
        public string FileLocParams
        {
            get
            {
                if (_filelocParams == null)
                {
                    _filelocParams = Utils.GetAppRootFolder() + "\\ParamSets";
                }
                return _filelocParams;
            }
            set { _filelocParams = value; }
        }

        /// <summary>
        /// DB connections
        /// </summary>
        DBConnectionDefList DBConnections
        {
            get { return _dbConnections; }
            set { _dbConnections = value; }
        }

        /// <summary>
        /// Determines if the edited method supports serialization of parameter sets.
        /// </summary>
        public bool EnableImportExport
        {
            get { return _enableImportExport; }
            set { _enableImportExport = value; }
        }

        /// <summary>
        /// The current method's arguments
        /// </summary>
        public object[] Arguments
        {
            get
            {
                if (_arguments == null)
                {
                    _arguments = new object[Action.MethodDefinition.Parameters.Length];
                    for (int i = 0; i < _arguments.Length; i++)
                    {
                        if ((Action.Args != null) && (i < Action.Args.Length) 
                            && (Action.Args[i] != null)
                            && (Action.MethodDefinition.Parameters[i].ParameterType == Action.Args[i].GetType()))
                        {
                            _arguments[i] = Action.Args[i];
                        }
                        else
                        {
                            _arguments[i] = CreateDefaultValue(Action.MethodDefinition.Parameters[i].ParameterType, true);
                        }
                    }
                }
                return _arguments;
            }
            set { _arguments = value; }
        }

        private object[] _arguments;

        private List<Type> _defaultsInProgress = new List<Type>();

        /// <summary>
        /// Gets the default value for an object, based off
        /// its default constructor
        /// </summary>
        /// <param name="t">The object to generate the default for</param>
        /// <param name="recursive">Whether or not to recursively generate defaults
        /// for composite objects</param>
        /// <returns>An object default for the given type</returns>
        public object CreateDefaultValue(Type t, bool recursive)
        {
            object retVal = null;
            if (t == typeof(Guid))
            {
                retVal = Guid.Empty;
            }
            else if (t == typeof(string))
            {
                retVal = "";
            }
            else if (t == typeof(bool))
            {
                retVal = false;
            }
            else
            {
                try
                {
                    retVal = Activator.CreateInstance(t);
                }
                catch (Exception)
                {
                    retVal = null;
                }
            }

            if (retVal != null)
            {
                if (recursive && (t.FullName.IndexOf("System.") < 0) && !_defaultsInProgress.Contains(t))
                {
                    _defaultsInProgress.Add(t);
                    try
                    {
                    PropertyInfo[] pis = retVal.GetType().GetProperties();
                    foreach (PropertyInfo pi in pis)
                    {
                        if (pi.CanWrite)
                        {
                            try
                            {
                                pi.SetValue(retVal, 
                                    CreateDefaultValue(pi.PropertyType, recursive), 
                                    null);
                            }
                            catch (Exception)
                            {
                                ; //don't worry about if if it fails, just continue with the loop
                            }
                        }
                    }
                    }
                    finally
                    {
                        _defaultsInProgress.Remove(t);
                    }
                }
            }

            return retVal;
        }

        Hashtable _argIndexes = new Hashtable();
        /// <summary>
        /// An indexer for retrieving params
        /// </summary>
        /// <param name="propName"></param>
        /// <returns></returns>
        public object this[string propName]
        {
            get { return _argIndexes[propName]; }
            set { _argIndexes[propName] = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ArgumentInputControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the display up based on the current method 
        /// definition.
        /// </summary>
        private void ToScreen()
        {
            if (Action == null)
            {
                return;
            }

            grpMethod.Text = string.Format("{0} [returns {1}]",
                Action.MethodDefinition.DisplayName,
                Action.MethodDefinition.ReturnParam.ParameterType.ToString());
            
            lblMethodInfo.Text = Action.MethodDefinition.Description;

            DynamicProps = new PropertyBag();

            DynamicProps.GetValue += new PropertySpecEventHandler(DynamicProps_GetValue);
            DynamicProps.SetValue += new PropertySpecEventHandler(DynamicProps_SetValue);

            for (int i = 0; i < Action.MethodDefinition.Parameters.Length; i++)
            {
                ParameterInfo pi = Action.MethodDefinition.Parameters[i];
                PropertySpec ps = new PropertySpec(pi.Name, pi.ParameterType,
                    "Arguments", null, null);
                
                if (pi.ParameterType == typeof(Guid))
                {
                    ps.EditorTypeName = typeof(GuidUIEditor).FullName;
                }
                else if (pi.ParameterType == typeof(byte[]))
                {
                    ps.EditorTypeName = typeof(ByteArrayUIEditor).FullName;
                }
                else if (pi.ParameterType == typeof(DataSet))
                {
                    ps.EditorTypeName = typeof(DataSetUIEditor).FullName;
                    ps.ConverterTypeName = typeof(CustomDSConverter).FullName;
                }
                else if ((pi.ParameterType == typeof(string)) || (pi.ParameterType.FullName == "System.String&"))
                {
                    ps.EditorTypeName = typeof(TextUIEditor).FullName;
                }
                else if (pi.ParameterType.IsArray)
                {
                    ps.EditorTypeName = typeof(CustomCollectionUIEditor).FullName;
                    ps.ConverterTypeName = typeof(CustomCollConverter).FullName;
                }

                ps.OptionalType = pi.ParameterType;

                ps.Description = pi.ParameterType.FullName;

                DynamicProps.Properties.Add(ps);

                this[pi.Name] = i;
            }
        
            this.pgProps.SelectedObject = DynamicProps;
        }

        void DynamicProps_GetValue(object sender, PropertySpecEventArgs e)
        {
            int index = (int)this[e.Property.Name];
            e.Value = Arguments[index];
        }

        void DynamicProps_SetValue(object sender, PropertySpecEventArgs e)
        {
            int index = (int)this[e.Property.Name];
            Arguments[index] = e.Value;
        }

        public PropertyBag DynamicProps;

        /// <summary>
        /// Copy data from the screen to the current method definition
        /// </summary>
        /// <returns>Whether or not the copy was successful</returns>
        public bool FromScreen()
        {
            bool retVal = false;

            try
            {
                Action.Args = Arguments;
                retVal = true;
            }
            catch (Exception ex)
            {
                Core.AppServices.LogService.Instance.Write(ex);
                MessageBoxProvider.Instance.Show(ex.Message, "Save Error");
                retVal = false;
            }

            return retVal;
        }

        #region Import/Export to Bin

        OpenFileDialog _opendlg;

        private void btnImport_Click(object sender, EventArgs e)
        {
            DoImport();
        }

        public void DoImport()
        {
            if (!EnableImportExport)
            {
                MessageBoxProvider.Instance.Show("The feature 'Import Method Parameters' is not available at your license level." +
                    "\r\nPlease upgrade for full functionality.", "Feature Not Available");
                return;
            }

            if (CustomArgNamespace == null)
            {
                MessageBoxProvider.Instance.Show("Before importing, please refresh your web service.", "Refresh Necessary");
                return;
            }

            if (_opendlg == null)
            {
                _opendlg = new OpenFileDialog();
                _opendlg.Multiselect = false;
                _opendlg.DefaultExt = "*.binobj";
                _opendlg.Filter = string.Format("Binary parameter file (*{0})|*{0};*.obp|All (*.*)|*.*", ".binobj");
                _opendlg.FileName = Action.MethodDefinition.Name + ".binobj";
                _opendlg.InitialDirectory = FileLocParams;
                _opendlg.Title = "Import Arguments from File";
            }
            if (_opendlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            object[] args = LoadArgumentsFromFile(_opendlg.FileName, false, CustomArgNamespace, Action.MethodDefinition);
            if (args != null)
            {
                _arguments = args;
                ToScreen();
            }

        }

        /// <summary>
        /// A serialization binder which redirects automatic assembly 
        /// searches to another custom proxy DLL.
        /// </summary>
        sealed class DynamicDLLBinder : SerializationBinder
        {
            string _customAssemblyPath = null;
            string _proxyNamespace;

            /// <summary>
            /// The path to the proxy dll (not the name). This does not have
            /// to be where the default executable lives.
            /// </summary>
            public string AssemblyPath
            {
                get { return _customAssemblyPath; }
                set { _customAssemblyPath = value; }
            }

            /// <summary>
            /// The namespace of the proxy class
            /// </summary>
            public string ProxyNamespace
            {
                get { return _proxyNamespace; }
                set { _proxyNamespace = value; }
            }

            /// <summary>
            /// Constructs a new binder
            /// </summary>
            /// <param name="assemblyPath">The path to the proxy dll - just the path - not the name itself</param>
            /// <param name="proxyNamespace">The namespace that any proxy classes belongs to.
            /// if assemblyPath is not supplied, then this property does nothing.
            /// It is used defensively to prevent accidental overridding of comparable, built-in app functionality.</param>
            public DynamicDLLBinder(string assemblyPath, string proxyNamespace)
            {
                AssemblyPath = assemblyPath;
                ProxyNamespace = proxyNamespace;
            }

            Dictionary<string, System.Reflection.Assembly> _asmLookup;
            /// <summary>
            /// An dictionary of assembly names to assembly entities
            /// </summary>
            public Dictionary<string, Assembly> AsmLookup
            {
                get
                {
                    if (_asmLookup == null)
                    {
                        _asmLookup = new Dictionary<string, Assembly>();
                    }
                    return _asmLookup;
                }
            }

            /// <summary>
            /// Binds the serialized objects to types
            /// </summary>
            /// <param name="assemblyName"></param>
            /// <param name="typeName"></param>
            /// <returns></returns>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type retVal = null;

                if (typeName.StartsWith(ProxyNamespace) && !String.IsNullOrEmpty(AssemblyPath))
                {
                    if (!AsmLookup.ContainsKey(assemblyName))
                    {
                        Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();

                        foreach (Assembly a in asms)
                        {
                            if (a.FullName.StartsWith(assemblyName))
                            {
                                AsmLookup[assemblyName] = a;
                            }
                        }
                    }

                    retVal = AsmLookup[assemblyName].GetType(typeName);
                }
                else
                {
                    retVal = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                    // Outside the proxy namespace only the types the method's parameters can hold
                    // are read; a null result would let the formatter load the type itself.
                    if ((retVal == null) || !_allowedTypes.Contains(retVal))
                    {
                        throw new SerializationException("The parameter file holds a type that the method's parameters do not take: " + typeName);
                    }
                }

                return retVal;
            }

            List<Type> _allowedTypes = new List<Type>();

            /// <summary>
            /// Lets the binder read a type that a parameter can hold, with its element, generic
            /// argument and serialized field types.
            /// </summary>
            /// <param name="t">A parameter type</param>
            public void AllowType(Type t)
            {
                if ((t == null) || _allowedTypes.Contains(t))
                {
                    return;
                }
                if (t.IsByRef)
                {
                    AllowType(t.GetElementType());
                    return;
                }

                _allowedTypes.Add(t);
                AllowType(t.GetElementType());
                foreach (Type arg in t.GetGenericArguments())
                {
                    AllowType(arg);
                }
                if (t.IsSerializable && !typeof(ISerializable).IsAssignableFrom(t))
                {
                    for (Type b = t; b != null; b = b.BaseType)
                    {
                        foreach (FieldInfo fi in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (!fi.IsNotSerialized)
                            {
                                AllowType(fi.FieldType);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads a set of saved arguments from a file
        /// </summary>
        /// <param name="filename">The path to a file containing the method's
        /// saved arguments.</param>
        /// <param name="silent">Whether or not to raise exceptions when an incompatible parameter
        /// set is supplied</param>
        /// <param name="customArgNamespace">A generated proxy method custom namespace</param>
        /// <param name="def">The method definition used to verify the match to supplied parameters.</param>
        /// <returns>Arguments if successful, or null is not</returns>
        public static object[] LoadArgumentsFromFile(string filename, bool silent, 
            string customArgNamespace, WebMethodDefintion def)
        {
            try
            {
                object o = null;
                bool useBin = false;
                try
                {
                    DynamicDLLBinder binder = new DynamicDLLBinder(
                        WSBaseConnection.AssemblyTemporaryPath, customArgNamespace);
                    foreach (ParameterInfo pi in def.Parameters)
                    {
                        binder.AllowType(pi.ParameterType);
                    }
                    o = BasicObjectFile.Load(filename, binder);
                    useBin = true;
                }
                catch (Exception)
                {
                    useBin = false;
                }

                if (!useBin)
                {
                    System.IO.StreamReader sr = System.IO.File.OpenText(filename);
                    
                    string rawdata = sr.ReadToEnd();

                    o = AllaRia.Core.Utils.XML.DeserializeObject(rawdata, typeof(object[]));

                    sr.Close();
                }

                if ((o == null) || (o.GetType() != typeof(object[])))
                {
                    string err = "The imported parameters do not match with the current parameters.";
                    if (!silent)
                    {
                        MessageBoxProvider.Instance.Show(err);
                    }
                    else
                    {
                        throw new Exception(err);
                    }

                    return null;
                }

                object[] args = (object[])o;

                if (args.Length != def.Parameters.Length)
                {
                    string err = "The number of imported parameters does not match the current parameter count.";
                    if (!silent)
                    {
                        MessageBoxProvider.Instance.Show(err);
                    }
                    else
                    {
                        throw new Exception(err); ;
                    }

                    return null;
                }

                for (int i = 0; i < args.Length; i++)
                {
                    bool match = (args[i] == null) || (args[i].GetType().FullName + "&" == def.Parameters[i].ParameterType.FullName);
                    if (!match && (args[i].GetType() != def.Parameters[i].ParameterType))
                    {
                        string err = "Imported parameters values do not match current parameters types";
                        if (!silent)
                        {
                            MessageBoxProvider.Instance.Show(err);
                        }
                        else
                        {
                            throw new Exception(err); ;
                        }

                        return null;
                    }
                }

                return args;
            }
            catch (Exception ex)
            {
                Core.AppServices.LogService.Instance.Write(ex);
                if (!silent)
                {
                    MessageBoxProvider.Instance.Show(ex.Message, "Import error");
                }
                else
                {
                    throw;
                }
            }

            return null;
        }

        SaveFileDialog _savedlg;

        private void btnExport_Click(object sender, EventArgs e)
        {
            DoExport();
        }

        /// <summary>
        /// Carries out an export set of current method arguments
        /// </summary>
        public void DoExport()
        {
            if (!EnableImportExport)
            {
                MessageBoxProvider.Instance.Show("The feature 'Export Method Parameters' is not available at your license level." +
                    "\r\nPlease upgrade for full functionality.", "Feature Not Available");
                return;
            }

            if (_savedlg == null)
            {
                _savedlg = new SaveFileDialog();
                _savedlg.DefaultExt = "*.binobj";
                _savedlg.Filter = string.Format("Binary parameter file (*{0})|*{0};*.obp|All (*.*)|*.*", ".binobj");
                _savedlg.FileName = Action.MethodDefinition.Name + ".binobj";
                _savedlg.InitialDirectory = FileLocParams;
                _savedlg.Title = "Export Arguments to File";
            }
            if (_savedlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            try
            {
                BasicObjectFile.Save(_savedlg.FileName, Arguments);
            }
            catch (Exception ex)
            {
                Core.AppServices.LogService.Instance.Write(ex);
                MessageBoxProvider.Instance.Show(ex.Message, "Export error");
            }
        }
        #endregion
    }
}
