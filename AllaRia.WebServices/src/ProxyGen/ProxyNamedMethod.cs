using System;
using System.ComponentModel;
using System.Drawing;
using AllaRia.Core;

namespace AllaRia.WebServices.ProxyGen
{
	[Serializable]
	public class ProxyNamedMethod : BaseNamedObject
	{
		private string _aliasName;

		/// <summary>
		/// Returns/Sets the alias name.
		/// </summary>
		public string Alias
		{
			get { return _aliasName; }
			set { _aliasName = value; }
		}

		/// <summary>
		/// Shown in method lists. With Name "GetData" and Alias "GetDataV2" it reads "GetData -
		/// (GetDataV2)".
		/// </summary>
		public override string DisplayName
		{
			get
			{
				if( !string.IsNullOrEmpty( Alias ) )
				{
					return string.Format( "{0} - ({1})", Name, Alias );
				}

				return Name;
			}
		}
		
		/// <summary>
		/// Returns the appropriate method name to execute this method call.
		/// This will be either the alias, if available, or the name of the 
		/// method.
		/// </summary>
		public virtual string MethodName
		{
			get
			{
				// Prefers the alias, matching how MethodDefinitions keys methods that have one.
				if( !string.IsNullOrEmpty( Alias ) )
				{
					return Alias;
				}
				return Name;
			}
		}


		#region >> MSL Overrides

		/// <summary>
		/// Create a new default instance.
		/// </summary>
		public ProxyNamedMethod() : base(null, null, null) {}
		public ProxyNamedMethod(string name) : base(name, null, null) {}
		public ProxyNamedMethod(string name, string desc) : base(name, desc, null) {}
		public ProxyNamedMethod(string name, string desc, Image img) : base(name, desc, img) {}

		#endregion

		#region >> Overrides
		/// <summary>
		/// Uses the same format as DisplayName.
		/// </summary>
		public override string FullName
		{
			get
			{
				if(!string.IsNullOrEmpty(Alias))
				{
					return string.Format("{0} - ({1})", Name, Alias);
				}

				return Name;
			}
		}
		#endregion

	}
}
