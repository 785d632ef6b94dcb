using System;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using AllaRia.Core;
using AllaRia.Scripting.UI.Scintilla;

namespace AllaRia.Scripting
{
	/// <summary>
	/// BackgroundWorker which processes Script wordlist for autocomplete using reflection
	/// </summary>
	public class ScriptACWorker : BaseWorker<ScriptACWorkerParams>
	{
		/// <summary>
		/// Main routine that executes in the background
		/// </summary>
		public override void OnDoWork(object sender, DoWorkEventArgs e)
		{
			// create the result object
			ScriptACWorkerResult result = new ScriptACWorkerResult();

			// populate with parameter class ref
			result.WrapperClassType = this.ExecParams.WrapperClassType;

			// create the word source
			result.WordSource = new AutoCompleteWordSource();

			// add them up
			AutoCompeleteWords rootWordList = new AutoCompeleteWords();
			// The root list is attached before any reflection runs, so the result always carries a
			// word source, even an empty one after a failure.
			result.WordSource.Add(rootWordList);

			// Failures are stored on the result rather than thrown, so the completion handler sees
			// Error set and Success still false.
			try
			{
				_schemaDone.Clear();
				// reflect the wrapper class
				Type rootType = ExecParams.WrapperClassType;
				// self reference keyword
				string keywordText = (ExecParams.LanguageType == ScriptLanguage.CSharp) ? "this" : "Me";

				// create a root item
				AutoCompleteItem wordItem = new AutoCompleteItem();
				wordItem.DisplayWord = keywordText;
				// MatchWord is always the upper-cased display word, so lookups ignore case.
				wordItem.MatchWord = wordItem.DisplayWord.ToUpper();
				// This is null when the wrapper type yields no matching members.
				wordItem.SubItems = GetSchema(rootType);

				// add it to leaf node of word list
				AutoCompeleteWords leafItemList = GetLeafList(rootWordList, null, rootType.Name);
				leafItemList.Add(wordItem);

				// mark result as success
				result.Success = true;
			}
			catch (Exception ex)
			{
				result.Error = ex;
			}
			finally
			{
				// end word list updates
				rootWordList.EndUpdates();
				// assign result to event args for OnCompleted() handler
				e.Result = result;
			}
		}

		// split by namespace character
		private static readonly char[] _namespaceSplit = new char[] { '.', '+' };

		// types currently being expanded by GetSchema on the present path
		private readonly HashSet<Type> _schemaPath = new HashSet<Type>();
		// word lists of the types GetSchema has finished, shared by every later use of the type
		private readonly Dictionary<Type, AutoCompeleteWords> _schemaDone = new Dictionary<Type, AutoCompeleteWords>();

		/// <summary>
		/// Walks or creates one namespace item per segment except the last. For "A.B+C", A and B
		/// become items and B's sub items are returned. A name without '.' or '+' returns the root
		/// list.
		/// </summary>
		private AutoCompeleteWords GetLeafList(AutoCompeleteWords rootWordList, AutoCompeleteWords currentList, string qualifiedName)
		{
			string[] splitStr = qualifiedName.Split(_namespaceSplit);
			if (splitStr.Length <= 1)
				return rootWordList;

			AutoCompeleteWords workList = rootWordList;
			// The last segment is the type's own name, so it gets no namespace item.
			for (int i = 0; i < splitStr.Length - 1; i++)
			{
				AutoCompleteItem nameSpace = null;

				// try to retrieve namespace from root list
				string ns = splitStr[i].ToUpper();
				if (!workList.ContainsKey(ns))
				{
					// create a new namespace item
					nameSpace = new AutoCompleteItem();
					nameSpace.DisplayWord = splitStr[i];
					nameSpace.MatchWord = ns;
					workList.Add(nameSpace);
					workList = nameSpace.SubItems;
				}
				else
				{
					// get the nested items
					nameSpace = workList[ns];
					workList = workList[ns].SubItems;
				}

				// Every namespace segment is also placed at root level, so for "A.B.C" both A and
				// B can be typed directly. The key check stops duplicates.
				if (!rootWordList.ContainsKey(ns))
					rootWordList.Add(nameSpace);
			}

			// return the leaf node
			return workList;
		}

		/// <summary>
		/// Only properties recurse into their own type; fields and members get no sub items. The
		/// result is null rather than an empty list.
		/// </summary>
		public AutoCompeleteWords GetSchema(Type classType)
		{
			AutoCompeleteWords done;
			if (_schemaDone.TryGetValue(classType, out done))
				return done;
			// a type already being expanded further up the path gets no sub items
			if (!_schemaPath.Add(classType))
				return null;

			// we're going to put this lot in there
			AutoCompeleteWords wordList = new AutoCompeleteWords();
			
			try
			{
				wordList.BeginUpdates();

				if (this.ExecParams.IncludeProps)
				{
					// add properties
					PropertyInfo[] props = classType.GetProperties(this.ExecParams.PropertyFlags);
					foreach (PropertyInfo prop in props)
					{
						AutoCompleteItem wordItem = new AutoCompleteItem();
						wordItem.DisplayWord = prop.Name;
						wordItem.MatchWord = wordItem.DisplayWord.ToUpper();
						
						// dwell tip
						Object[] attrs = prop.GetCustomAttributes(typeof(DescriptionAttribute), true);
						// Inherited attributes count, but only the first Description is used.
						if (attrs != null && attrs.Length > 0)
						{
							DescriptionAttribute descAttr = (DescriptionAttribute)attrs[0];
							wordItem.DwellTip = new DwellTipItem(descAttr.Description);
						}

						// list of sub items
						wordItem.SubItems = GetSchema(prop.PropertyType);

						// add it to list
						wordList.Add(wordItem);
					}
				}
				if (this.ExecParams.IncludeFields)
				{
					// add fields
					FieldInfo[] fields = classType.GetFields(this.ExecParams.FieldFlags);
					foreach (FieldInfo field in fields)
					{
						// create a new auto complete item
						AutoCompleteItem wordItem = new AutoCompleteItem();
						wordItem.DisplayWord = field.Name;
						wordItem.MatchWord = wordItem.DisplayWord.ToUpper();

						// dwell tip
						Object[] attrs = field.GetCustomAttributes(typeof(DescriptionAttribute), true);
						if (attrs != null && attrs.Length > 0)
						{
							DescriptionAttribute descAttr = (DescriptionAttribute)attrs[0];
							wordItem.DwellTip = new DwellTipItem(descAttr.Description);
						}

						// no sub items for fields

						// add it to list
						wordList.Add(wordItem);
					}
				}
				if (this.ExecParams.IncludeMembers)
				{
					// add members
					MemberInfo[] members = classType.GetMembers(this.ExecParams.MemberFlags);
					foreach (MemberInfo member in members)
					{
						// create a new auto complete item
						AutoCompleteItem wordItem = new AutoCompleteItem();
						wordItem.DisplayWord = member.Name;
						wordItem.MatchWord = wordItem.DisplayWord.ToUpper();

						// dwell tip
						Object[] attrs = member.GetCustomAttributes(typeof(DescriptionAttribute), true);
						if (attrs != null && attrs.Length > 0)
						{
							DescriptionAttribute descAttr = (DescriptionAttribute)attrs[0];
							wordItem.DwellTip = new DwellTipItem(descAttr.Description);
						}
						// calltip
						wordItem.CallTip = new CallTipItem(member.ToString());

						// no sub items for members

						// add it to list
						wordList.Add(wordItem);
					}
				}
			}
			catch (Exception)
			{
				// Rethrown unchanged; the finally block still closes the update pair begun above.
				throw;
			}
			finally
			{
				wordList.EndUpdates();
				_schemaPath.Remove(classType);
			}

			// do not return an empty word list
			_schemaDone[classType] = (wordList.Count != 0) ? wordList : null;
			return _schemaDone[classType];
		}
	}
}
