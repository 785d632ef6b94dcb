using System;
using System.Collections.Generic;

namespace AllaRia.Scripting
{
	/// <summary>
	/// An assembly a script is compiled against. Framework assemblies are named by file name
	/// only; others by full path.
	/// </summary>
	[Serializable]
	public class ReferencedAssemblyInfo
	{
		public enum ReferenceType
		{
			SystemAssembly,
			ApplicationAssembly
		}

		private string _path;
		private ReferenceType _type = ReferenceType.ApplicationAssembly;
		private bool _copyLocal = true;

		public ReferencedAssemblyInfo()
		{
		}

		public ReferencedAssemblyInfo(string path)
			: this(path, ReferenceType.ApplicationAssembly, true)
		{
		}

		public ReferencedAssemblyInfo(string path, ReferenceType type, bool copyLocal)
		{
			_path = path;
			_type = type;
			_copyLocal = copyLocal;
		}

		public string Path
		{
			get { return _path; }
			set { _path = value; }
		}

		public ReferenceType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// False for framework assemblies, which are never copied beside the application.
		/// </summary>
		public bool CopyLocal
		{
			get { return _copyLocal; }
			set { _copyLocal = value; }
		}
	}

	[Serializable]
	public class ReferenceAssemblyInfoList : List<ReferencedAssemblyInfo>
	{
	}
}
