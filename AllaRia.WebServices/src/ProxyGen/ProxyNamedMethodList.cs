/*
 * Matches a string against each method's name or its non-null alias, ignoring case, and stops at
 * the first match.
 */
using System;

using AllaRia.Core;

namespace AllaRia.WebServices.ProxyGen
{
	[Serializable]
	public class ProxyNamedMethodList : NamedObjectList<ProxyNamedMethod>
	{
		public bool NamedMethodExists( string nameOrAlias )
		{
			nameOrAlias = nameOrAlias.ToLower();

			foreach( ProxyNamedMethod m in this )
			{
				if( m.Name.ToLower() == nameOrAlias ||
					( m.Alias != null && m.Alias.ToLower() == nameOrAlias ) )
				{
					return true;
				}
			}
			return false;
		}
	}
}
