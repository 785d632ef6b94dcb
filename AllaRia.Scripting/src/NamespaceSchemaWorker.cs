using System;
using System.ComponentModel;
using System.Reflection;

using AllaRia.Core;
using AllaRia.Scripting.External;
using AllaRia.Scripting.UI.Scintilla;

namespace AllaRia.Scripting
{
	/// <summary>
	/// Execution parameters for the NamespaceSchemaWorker class
	/// </summary>
	public class NamespaceSchemaWorkerParams
	{
		/// <summary>
		/// Assembly whose public types are listed under their namespaces
		/// </summary>
		public Assembly Assembly;

		/// <summary>
		/// Type whose members are listed under "this" (scripts derive from it)
		/// </summary>
		public Type WrapperClassType = typeof(ScriptWrapper);

		public NamespaceSchemaWorkerParams(Assembly assembly)
		{
			Assembly = assembly;
		}
	}

	/// <summary>
	/// Represents the result of a finished NamespaceSchemaWorker
	/// </summary>
	public class NamespaceSchemaWorkerResult
	{
		public bool Success;
		public Exception Error;
		public AutoCompleteWordSource WordSource;
	}

	/// <summary>
	/// Builds, in the background, the auto complete words of a script editor: namespaces, their
	/// public types and each type's public members, plus "this" with the script wrapper's members.
	/// </summary>
	public class NamespaceSchemaWorker : BaseWorker<NamespaceSchemaWorkerParams>
	{
		private const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		public override void OnDoWork(object sender, DoWorkEventArgs e)
		{
			NamespaceSchemaWorkerResult result = new NamespaceSchemaWorkerResult();
			result.WordSource = new AutoCompleteWordSource();
			AutoCompeleteWords root = new AutoCompeleteWords();
			result.WordSource.Add(root);
			root.BeginUpdates();
			try
			{
				if (ExecParams.WrapperClassType != null)
					root.Add(CreateItem("this", ExecParams.WrapperClassType.FullName, ExecParams.WrapperClassType));

				foreach (Type type in ExecParams.Assembly.GetExportedTypes())
				{
					if (type.IsNested)
						continue;
					AutoCompeleteWords list = root;
					if (!String.IsNullOrEmpty(type.Namespace))
					{
						foreach (string part in type.Namespace.Split('.'))
						{
							string key = part.ToUpper();
							if (!list.ContainsKey(key))
								list.Add(CreateItem(part, null, null));
							list = list[key].SubItems;
						}
					}
					list.Add(CreateItem(type.Name, type.FullName, type));
				}
				result.Success = true;
			}
			catch (Exception ex)
			{
				result.Error = ex;
			}
			finally
			{
				root.EndUpdates();
				e.Result = result;
			}
		}

		private static AutoCompleteItem CreateItem(string word, string tip, Type membersOf)
		{
			AutoCompleteItem item = new AutoCompleteItem();
			item.DisplayWord = word;
			item.MatchWord = word.ToUpper();
			if (tip != null)
				item.DwellTip = new DwellTipItem(tip);
			if (membersOf != null)
			{
				item.SubItems.BeginUpdates();
				foreach (MemberInfo member in membersOf.GetMembers(MemberFlags))
				{
					if (member is ConstructorInfo || (member is MethodInfo && ((MethodInfo)member).IsSpecialName))
						continue;
					AutoCompleteItem sub = new AutoCompleteItem();
					sub.DisplayWord = member.Name;
					sub.MatchWord = member.Name.ToUpper();
					sub.CallTip = new CallTipItem(member.ToString());
					item.SubItems.Add(sub);
				}
				item.SubItems.EndUpdates();
			}
			return item;
		}
	}
}
