using System;

namespace AllaRia.Core
{
	/// <summary>
	/// Creates T in a private AppDomain and hands back its proxy, so the assemblies it loads can
	/// be freed by unloading that domain.
	/// </summary>
	public class ShimCaller<T> where T : MarshalByRefObject
	{
		private AppDomain _domain;
		private T _shim;

		/// <param name="asmName">Assembly that holds the shim type.</param>
		/// <param name="typeName">Full name of the shim type.</param>
		/// <param name="domainName">Friendly name of the new domain.</param>
		/// <param name="privateBinPath">Extra probing folders for the new domain; may be null.</param>
		public ShimCaller(string asmName, string typeName, string domainName, string privateBinPath)
		{
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
			setup.PrivateBinPath = privateBinPath;
			setup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

			_domain = AppDomain.CreateDomain(domainName, AppDomain.CurrentDomain.Evidence, setup);
			try
			{
				_shim = (T)_domain.CreateInstanceAndUnwrap(asmName, typeName);
			}
			catch
			{
				AppDomain.Unload(_domain);
				_domain = null;
				throw;
			}
		}

		/// <summary>
		/// The shim living in the private domain; null after Unload.
		/// </summary>
		public T Shim
		{
			get { return _shim; }
		}

		public AppDomain Domain
		{
			get { return _domain; }
		}

		/// <summary>
		/// Unloads the private domain and everything loaded into it.
		/// </summary>
		public void Unload()
		{
			_shim = null;
			if (_domain != null)
			{
				AppDomain d = _domain;
				_domain = null;
				AppDomain.Unload(d);
			}
		}
	}
}
