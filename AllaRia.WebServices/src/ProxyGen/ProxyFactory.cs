/*
 * Builds a SOAP client proxy from a WSDL document. Create resets the shared importer and schema
 * set and gets the WSDL text, either by download or from the parameters. BuildAssemblyFromWsdl
 * parses that text, imports it through ServiceDescriptionImporter into a CodeDom namespace, and
 * moves the generated client classes onto a configured base type. Compile then adds typed DataSet
 * classes and extension changes, writes the source, and compiles an assembly file only when one is
 * requested. ImportSchemas fills _sdImporter and _schemas before Import and Compile read them, so
 * this order must hold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Text;
using System.Web.Services.Description;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using System.Data.Design;
using System.Data;
using System.IO;
using System.Globalization;
using AllaRia.WebServices.Properties;
using AllaRia.Core;

namespace AllaRia.WebServices.ProxyGen
{
	public class ProxyFactory
	{
		/// <summary>
		/// Schemas gathered by ImportSchemas; Compile scans them for DataSet schemas.
		/// </summary>
		private XmlSchemas _schemas = null;
		private ServiceDescriptionImporter _sdImporter = null;

		public XmlSchemas Schemas
		{
			// Reading this never returns null, because a missing set is created on demand.
			// Assigning null therefore means a fresh empty set on the next read.
			get
			{
				if (_schemas == null)
				{
					_schemas = new XmlSchemas();
				}
				return _schemas;
			}
			set
			{
				_schemas = value;
			}
		}
		protected ServiceDescriptionImporter ServiceDescImp
		{
			get
			{
				if (_sdImporter == null)
				{
					_sdImporter = new ServiceDescriptionImporter();
				}
				return _sdImporter;
			}
			set
			{
				_sdImporter = value;
			}
		}

		public ProxyDescriptor Create(ProxyCreateParams createParams)
		{
			// Clears descriptions and schemas left by an earlier call so they are not imported
			// twice. The lazy getters create empty ones again.
			ServiceDescImp = null;
			Schemas = null;

			if (createParams.AllowSOAPMessageAccess)
			{
				// Requesting message access also makes BuildAssemblyFromWsdl use CustomBaseType
				// for the client classes.
				PipelineConfiguration.InjectExtension(typeof(SoapMessageAccessClientExtension));
			}
			WSDLRetriever.ExtendedWSDLInfo wsdlInfo = RetrieveWSDL(createParams);
			ProxyDescriptor result = BuildAssemblyFromWsdl(createParams, wsdlInfo.Source);
			if (result != null)
			{
				// With supplied source, wsdlInfo is a new object with only Source set.
				result.ServerDescription = wsdlInfo.ToString();
			}
			return result;
		}

		protected virtual WSDLRetriever.ExtendedWSDLInfo RetrieveWSDL(ProxyCreateParams createParams)
		{
			WSDLRetriever.ExtendedWSDLInfo wsdlInfo = null;
			if (createParams.RetrieveWSDL)
			{
				// Credentials are built for the WSDL location itself.
				wsdlInfo = WSDLRetriever.RetrieveExt(createParams.WSDLLocation, createParams.Credentials.Create(createParams.WSDLLocation), createParams.ProxyServer, createParams.IgnoreSSLErrors);
			}
			else
			{
				wsdlInfo = new WSDLRetriever.ExtendedWSDLInfo();
				wsdlInfo.Source = createParams.WSDLSource;
			}
			return wsdlInfo;
		}
		protected virtual ProxyDescriptor BuildAssemblyFromWsdl(ProxyCreateParams createParams, string strWSDLSource)
		{
			ProxyDescriptor result = new ProxyDescriptor();
			result.WSDLSource = strWSDLSource;
			result.WSDLLocation = createParams.WSDLLocation;
			StringReader wSDLReader = new StringReader(strWSDLSource);
			XmlTextReader reader = new XmlTextReader(wSDLReader);
			// With no resolver, the reader does not fetch external resources while parsing.
			// Referenced documents come only from ImportSchemas.
			reader.XmlResolver = null;
			ServiceDescription desc = ServiceDescription.Read(reader);
			reader.Close();

			CodeNamespace cns = new CodeNamespace();

			// This must run before Import, because it is the step that fills the importer with
			// descriptions and schemas. Without retrieval it adds nothing, so the parsed
			// description is added here instead.
			ImportSchemas(createParams);
			if (!createParams.RetrieveWSDL)
			{
				ServiceDescImp.AddServiceDescription(desc, null, null);
			}

			// Only bindings for the SOAP protocol are turned into client classes.
			ServiceDescImp.ProtocolName = "Soap";
			if (createParams.TurnFieldsIntoProperties)
			{
				ServiceDescImp.CodeGenerationOptions = CodeGenerationOptions.GenerateProperties;
			}
			ServiceDescImp.Import(cns, null);

			// Matches are collected first and changed afterwards, because cns.Types cannot be
			// changed while the foreach enumerates it.
			ArrayList typesToFix = new ArrayList();
			string strServiceName = null;
			foreach (CodeTypeDeclaration type in cns.Types)
			{
				// A client class is recognised by the base type the importer gave it. If several
				// match, strServiceName keeps the last one's name.
				if (type.BaseTypes.Count > 0 && type.BaseTypes[0].BaseType == "System.Web.Services.Protocols.SoapHttpClientProtocol")
				{
					typesToFix.Add(type);
					strServiceName = type.Name;
				}
			}

			string strNamespace = createParams.CodeNamespace;
			if (createParams.AppendServiceNameToNamespace && !string.IsNullOrEmpty(strServiceName))
			{
				// For example, CodeNamespace "Proxies" and service "Stock" give "Proxies.Stock".
				strNamespace = string.Format("{0}.{1}", createParams.CodeNamespace, strServiceName);
			}
			cns.Name = strNamespace;
			result.Namespace = strNamespace;
			foreach (CodeTypeDeclaration type in typesToFix)
			{
				// Each client class is removed, given its new base type, and added back at the end
				// of the namespace's type list.
				cns.Types.Remove(type);
				type.BaseTypes[0] = new CodeTypeReference(createParams.AllowSOAPMessageAccess ? createParams.CustomBaseType : createParams.DefaultBaseType);
				cns.Types.Add(type);
			}

			Compile(createParams, cns, desc, result);
			return result;
		}
		protected virtual void Compile(ProxyCreateParams createParams, CodeNamespace cns, ServiceDescription sd, ProxyDescriptor result)
		{
			CodeDomProvider cdp = null;
			ProxyCreateParams.CodeLanguage lang = createParams.Language;
			// Every language other than VisualBasic gets the C# provider.
			if (lang == ProxyCreateParams.CodeLanguage.VisualBasic)
			{
				cdp = new VBCodeProvider();
			}
			else
			{
				cdp = new CSharpCodeProvider();
			}

			try
			{
				StringBuilder sbSource = new StringBuilder();
				StringWriter codeWriter = new StringWriter(sbSource, CultureInfo.CurrentCulture);
				// implement data sets if there are any in the schema
				if (this.Schemas != null)
				{
					foreach (XmlSchema schema in this.Schemas)
					{
						if (XmlSchemas.IsDataSet(schema))
						{
							MemoryStream ms = new MemoryStream();
							// Write leaves the stream at its end, so it is rewound before
							// ReadXmlSchema reads it.
							ms.Position = 0;
							schema.Write(ms);
							ms.Position = 0;
							DataSet dataSet = new DataSet();
							dataSet.Locale = CultureInfo.InvariantCulture;
							dataSet.ReadXmlSchema(ms);
							// The typed DataSet classes go into the same namespace, so they are
							// part of the generated source and the assembly.
							System.Data.Design.TypedDataSetGenerator.Generate(dataSet, cns, cdp);
						}
					}
				}

				// Extensions change cns before source is generated, so their changes appear in
				// SourceCode.
				ProcessExtensions(createParams, cns, sd, result);

				cdp.GenerateCodeFromNamespace(cns, codeWriter, null);
				result.SourceCode = sbSource.ToString();
				codeWriter.Close();

				CompilerParameters cp = new CompilerParameters();
				cp.ReferencedAssemblies.Add("System.dll");
				cp.ReferencedAssemblies.Add("System.Xml.dll");
				cp.ReferencedAssemblies.Add("System.Web.Services.dll");
				cp.ReferencedAssemblies.Add("System.Data.dll");
				// The custom editor extension produces code that needs these assemblies, including
				// AllaRia.Core.dll from the application folder.
				if (createParams.AddCustomUIEditors)
				{
					cp.ReferencedAssemblies.Add("System.Drawing.dll");
					cp.ReferencedAssemblies.Add("System.Windows.Forms.dll");
					cp.ReferencedAssemblies.Add(AllaRia.Core.Utils.GetAppRootFolder() + Path.DirectorySeparatorChar + "AllaRia.Core.dll");
				}

				cp.GenerateExecutable = false;
				cp.GenerateInMemory = !createParams.GenerateAssemblyFile;
				cp.IncludeDebugInformation = false;
				// The output folder is created even when no file is compiled, and the compiler's
				// temporary files go there too.
				Directory.CreateDirectory(Path.GetDirectoryName(createParams.AssemblyOutputFilename));
				cp.OutputAssembly = createParams.AssemblyOutputFilename;
				string tempPath = Path.GetDirectoryName(createParams.AssemblyOutputFilename);
				cp.TempFiles = new TempFileCollection(tempPath);

				// The injected text goes in front of the first generated remarks comment, which is
				// the marker each language emits. If the marker is absent, nothing is injected.
				if (createParams.SourceCodeToInject != null)
				{
					int remarksIdx = -1;
					if (createParams.Language == ProxyCreateParams.CodeLanguage.VisualBasic)
					{
						remarksIdx = result.SourceCode.IndexOf("    '''<remarks/>");
					}
					else
					{
						remarksIdx = result.SourceCode.IndexOf("/// <remarks/>");
					}
					if (remarksIdx >= 0)
					{
						result.SourceCode = result.SourceCode.Insert(remarksIdx, createParams.SourceCodeToInject + "\r\n\r\n    ");
					}
				}

				// Without a file request nothing is compiled: the result carries only source code,
				// and AssemblyFilename stays unset.
				if (createParams.GenerateAssemblyFile)
				{
					CompilerResults cr = cdp.CompileAssemblyFromSource(cp, result.SourceCode);
					// The Errors collection also holds warnings, so a warning alone makes the
					// build throw.
					if (cr.Errors.Count > 0)
					{
						throw new DynamicCompilationException(string.Format(CultureInfo.CurrentCulture, "Building dynamic assembly failed: {0} errors", cr.Errors.Count), null, cr.Errors);
					}
					else
					{
						if (cr.PathToAssembly != createParams.AssemblyOutputFilename)
						{
							// The compiled file is moved to the requested name if the compiler
							// wrote it elsewhere.
							File.Move(cr.PathToAssembly, createParams.AssemblyOutputFilename);
						}
					}
					result.AssemblyFilename = createParams.AssemblyOutputFilename;
				}

			}
			finally
			{
				// The provider is disposed whether generation and compilation succeed or throw.
				if (cdp != null)
				{
					cdp.Dispose();
				}
			}
		}

		/// <summary>
		/// Optional extensions run in a fixed order: security headers, then comments, then UI
		/// editors. Service extraction always runs, and its results are appended to
		/// result.Services.
		/// </summary>
		protected virtual void ProcessExtensions(ProxyCreateParams createParams, CodeNamespace cns, ServiceDescription sd, ProxyDescriptor result)
		{
			if (createParams.AddExtraSecurityHeaders)
			{
				SecurityHeaderExtension ext = new SecurityHeaderExtension();
				ext.Process(cns, createParams);
			}
			if (createParams.ExtractComments)
			{
				CommentExtractorExtension ext = new CommentExtractorExtension();
				ext.Process(cns, sd, createParams.AddCommentAttribs);
			}
			if (createParams.AddCustomUIEditors)
			{
				UIEditorDecoratorExtension ext = new UIEditorDecoratorExtension();
				ext.Process(cns);
			}
			ServiceTypeExtractorExtension serviceExt = new ServiceTypeExtractorExtension();
			List<ProxyWSDLServiceInfo> services = serviceExt.Process(cns);
			if (services != null)
			{
				result.Services.AddRange(services);
			}
		}

		private void ImportSchemas(ProxyCreateParams createParams)
		{
			// Supplied WSDL source has no location to discover from, so the importer stays empty
			// here.
			if (!createParams.RetrieveWSDL)
				return;

			// The proxy server and the SSL setting apply here as they did to the WSDL retrieval.
			System.Web.Services.Discovery.DiscoveryClientProtocol dcp = createParams.IgnoreSSLErrors ? new SSLIgnoringDiscoveryClient() : new System.Web.Services.Discovery.DiscoveryClientProtocol();
			dcp.Credentials = createParams.Credentials.Create(createParams.WSDLLocation);
			if (createParams.ProxyServer != null && createParams.ProxyServer.Enabled)
			{
				dcp.Proxy = createParams.ProxyServer.Create();
			}
			// DiscoverAny loads the document at the location, and ResolveAll then fetches the
			// documents it references.
			dcp.DiscoverAny(createParams.WSDLLocation.ToString());
			dcp.ResolveAll();
			// Service descriptions go to the importer, and schemas go both to Schemas (for DataSet
			// detection) and to the importer.
			foreach (object o in dcp.Documents.Values)
			{
				if (o is ServiceDescription)
				{
					ServiceDescImp.AddServiceDescription((ServiceDescription)o, null, null);
				}
				if (o is XmlSchema)
				{
					Schemas.Add((XmlSchema)o);
					ServiceDescImp.Schemas.Add((XmlSchema)o);
				}
			}
		}

		/// <summary>
		/// Discovery whose requests accept any server certificate.
		/// </summary>
		private class SSLIgnoringDiscoveryClient : System.Web.Services.Discovery.DiscoveryClientProtocol
		{
			/// <summary>
			/// Every HTTP request made during discovery gets a certificate callback that accepts
			/// the server's certificate.
			/// </summary>
			protected override System.Net.WebRequest GetWebRequest(Uri uri)
			{
				System.Net.WebRequest req = base.GetWebRequest(uri);
				if (req is System.Net.HttpWebRequest)
				{
					((System.Net.HttpWebRequest)req).ServerCertificateValidationCallback = new SSLBadCertValidator(true).VerifyWSDLCert;
				}
				return req;
			}
		}
	}

}
