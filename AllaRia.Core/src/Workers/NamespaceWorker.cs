using System;
using System.Collections.Generic;
using System.Reflection;

using AllaRia.Core;

namespace AllaRia.Core.Workers
{
	/// <summary>
	/// Input for NamespaceWorker, passed as the DoWork argument and cast to this type by BaseWorker
	/// before OnDoWork runs.
	/// </summary>
	public class NamespaceWorkerParams
	{
		public List<string> AssemblyFiles;
		public NamespaceWorkerParams()
		{
		}
	}


	/// <summary>
	/// Output placed in DoWorkEventArgs.Result. Namespaces is keyed by the lower-cased file path,
	/// so paths differing only in case share one entry.
	/// </summary>
	public class NamespaceWorkerResult
	{
		public Boolean Success;
		public Exception Error;

		public List<string> AssemblyFiles;
		public Dictionary<string, List<string>> Namespaces;

		public NamespaceWorkerResult()
		{
		}
	}


	/// <summary>
	/// Lists the distinct namespaces of the exported types in each assembly file, loading them
	/// reflection-only so no code runs.
	/// </summary>
	public class NamespaceWorker : BaseWorker<NamespaceWorkerParams>
	{
		public override void OnDoWork(Object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			NamespaceWorkerResult result = new NamespaceWorkerResult();
			result.Namespaces = new Dictionary<string, List<string>>();

			// action to load a given referenced assembly in the case of various
			// ReflectionOnly dependencies. We use a co-located dll from the same filepath.
			ResolveEventHandler CurrentDomainAssemblyResolve = new ResolveEventHandler(CurrentDomain_ReflectionOnlyAssemblyResolve);
			// The handler must be attached before any load and is detached in finally, so a failed
			// run leaves no handler on the shared AppDomain.
			AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += CurrentDomainAssemblyResolve;

			try
			{
				string lc_assemblyName;
				List<string> namespaces;
				Assembly assemblyInfo;
				Type[] types;

				foreach (string s in ExecParams.AssemblyFiles)
				{
					lc_assemblyName = s.ToLower();
					// A repeated file path is interrogated only once; later duplicates are
					// skipped.
					if (!result.Namespaces.ContainsKey(lc_assemblyName))
					{
						namespaces = new List<string>();

						// not already loaded, so interrogate the assembly and building a list of namespaces
						try
						{
							// Recorded before loading so the resolve handler can look for
							// dependencies beside this file.
							_currentAssemblyName = s;
							assemblyInfo = Assembly.ReflectionOnlyLoadFrom(s);
							types = assemblyInfo.GetExportedTypes();
							foreach (Type t in types)
							{
								// A type in the global namespace adds a null entry here.
								if (!namespaces.Contains(t.Namespace)) namespaces.Add(t.Namespace);
							}
						}
						catch (Exception)
						{
							// bad file image
						}
						// assign this assembly to the cached map
						result.Namespaces[lc_assemblyName] = namespaces;
					}
				}
				// Success stays true even when single files failed; those files just map to an
				// empty list.
				result.Success = true;
			}
			catch (Exception exc)
			{
				result.Error = exc;
			}
			finally
			{
				// The result is always assigned, so a caller can read Error instead of relying on
				// the worker's own exception.
				e.Result = result;
				AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= CurrentDomainAssemblyResolve;
			}
		}


		#region Private Methods
		/// <summary>
		/// Tries a .dll named after the dependency in the same folder as the assembly being read,
		/// then falls back to a load by full name, which throws if nothing is found.
		/// </summary>
		private Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
		{
			AssemblyName assemblyName = new AssemblyName(args.Name);
			string path = System.IO.Path.GetDirectoryName(_currentAssemblyName) + System.IO.Path.DirectorySeparatorChar + assemblyName.Name + ".dll";

			if (System.IO.File.Exists(path))
			{
				// Load up the local version of our specified dependency:
				return Assembly.ReflectionOnlyLoadFrom(path);
			}
			// attempt load by name
			return Assembly.ReflectionOnlyLoad(args.Name);
		}
		#endregion


		#region private data
		private string _currentAssemblyName;
		#endregion
	}
}
