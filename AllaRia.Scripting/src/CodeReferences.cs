/*
 * Holds the assembly references and namespace list that a script is compiled against, and builds
 * the default set used when a script has none. Both collections are created on first read, so
 * callers can add to them without a null check. Assigning null only makes the next read start a
 * fresh empty collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AllaRia.Core;
namespace AllaRia.Scripting
{
    [Serializable]
    public class CodeReferences
    {
        private ReferenceAssemblyInfoList _referencedAssemblies;

        public ReferenceAssemblyInfoList Assemblies
        {
            get
            {
                if (_referencedAssemblies == null)
                    _referencedAssemblies = new ReferenceAssemblyInfoList();
                return _referencedAssemblies;
            }
            set
            {
                _referencedAssemblies = value;
            }
        }
        
        private List<string> _namespaces;

        public List<string> Namespaces
        {
            get
            {
                if (_namespaces == null)
                {
                    _namespaces = new List<string>();
                }
                return _namespaces;
            }
            set
            {
                _namespaces = value;
            }
        }

        /// <summary>
        /// Framework assemblies are given by bare file name with the SystemAssembly kind. The three
        /// application binaries get a full path under the folder from Utils.GetAppRootFolder, and
        /// that folder prefix is what Script.NormalizeRefs can later swap for a token.
        /// </summary>
        public static CodeReferences CreateDefault()
        {
            CodeReferences refs = new CodeReferences();
            refs.Assemblies.Add(new ReferencedAssemblyInfo("System.dll", ReferencedAssemblyInfo.ReferenceType.SystemAssembly,false));
            refs.Assemblies.Add(new ReferencedAssemblyInfo("System.Xml.dll", ReferencedAssemblyInfo.ReferenceType.SystemAssembly, false));
            refs.Assemblies.Add(new ReferencedAssemblyInfo("System.Data.dll", ReferencedAssemblyInfo.ReferenceType.SystemAssembly, false));
            refs.Assemblies.Add(new ReferencedAssemblyInfo("System.Web.Services.dll", ReferencedAssemblyInfo.ReferenceType.SystemAssembly, false));
            refs.Assemblies.Add(new ReferencedAssemblyInfo("System.Windows.Forms.dll", ReferencedAssemblyInfo.ReferenceType.SystemAssembly, false));
            refs.Assemblies.Add(new ReferencedAssemblyInfo(Utils.GetAppRootFolder() + Path.DirectorySeparatorChar + "DALNORA.exe"));
            refs.Assemblies.Add(new ReferencedAssemblyInfo(Utils.GetAppRootFolder() + Path.DirectorySeparatorChar + "AllaRia.Core.dll"));
            refs.Assemblies.Add(new ReferencedAssemblyInfo(Utils.GetAppRootFolder() + Path.DirectorySeparatorChar + "AllaRia.Scripting.dll"));
            return refs;
        }
    }
}
