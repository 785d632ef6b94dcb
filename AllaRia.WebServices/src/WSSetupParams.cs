/*
 * Holds the settings a web service is set up with: file locations, a temporary assembly path,
 * proxy details, provider and factory objects, a license level and Office 2007 color choices. The
 * only constructor takes every value as an argument and copies each one into a public field of the
 * same meaning, so callers can read or change the fields freely afterwards.
 */
namespace AllaRia.WebServices
{
    using System;
    using System.Xml.Serialization;
    using System.Drawing;
    using AllaRia.Core;
    using AllaRia.Core.Controls.Collection;
    using AllaRia.Core.Security;
    using AllaRia.Core.Viewers.External;
    using AllaRia.Scripting;
	
	/// <summary>
	/// Serializable web service setup parameters.
	/// </summary>
	[Serializable]
    public class WSSetupParams
    {
        public string ParameterFiles;
        public string DataFiles;                
        public string AssemblyTempPath;
        public ProxyServerInfo ProxyServer;
        public ICollectionEditorProvider CustomCollectionEditor;
        public ISecureSignatureProvider SignatureProvider;
        public ITextContainerProvider TextContainerProvider;
        public IScriptFactory ScriptFactory;
        /// <summary>
        /// This initial value lasts only until the constructor body runs, because the constructor
        /// always assigns this field, as it does the two fields below.
        /// </summary>
        public int LicenseLevel = -1;
        public int Office2007ColorScheme = -1;
        public Color Office2007CustomColor = Color.Empty;

        /// <summary>
        /// Creates WSSetupParams structure for use by web services.
        /// </summary>
        /// <param name="paramFilesLoc">Location of parameter files.</param>
        /// <param name="dataFilesLoc">Location of data files.</param>
        /// <param name="licenseLevel">License restriction level.</param>
        /// <param name="proxy">Proxy server information.</param>
        public WSSetupParams(string paramFilesLoc, string dataFilesLoc,
            int licenseLevel, string assemblyTempPath, ProxyServerInfo proxy,
            ICollectionEditorProvider customProvider,
            ISecureSignatureProvider sigProvider,
            ITextContainerProvider textProvider,
            IScriptFactory scriptFactory,
            int office2007ColorScheme, Color office2007CustomColor)
        {
            // Each argument is stored as given, with no checks, so null paths or providers and any
            // integer level or scheme number pass through unchanged.
            ParameterFiles = paramFilesLoc;
            DataFiles = dataFilesLoc;
            LicenseLevel = licenseLevel;
            AssemblyTempPath = assemblyTempPath;
            ProxyServer = proxy;
            CustomCollectionEditor = customProvider;
            SignatureProvider = sigProvider;
            TextContainerProvider = textProvider;
            ScriptFactory = scriptFactory;
            Office2007ColorScheme = office2007ColorScheme;
            Office2007CustomColor = office2007CustomColor;
        }
    } // class WSSetupParams
}
