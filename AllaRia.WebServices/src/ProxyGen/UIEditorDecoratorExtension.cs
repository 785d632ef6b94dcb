using System;
using System.CodeDom;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using AllaRia.Core.Data;
using AllaRia.Core.Controls.UIEditors;

namespace AllaRia.WebServices.ProxyGen
{
	/// <summary>
	/// Decorates the members of the generated data classes with the application's UI editors and
	/// converters, so that property grids edit them as they edit method arguments.
	/// </summary>
	public class UIEditorDecoratorExtension
	{
		/// <summary>
		/// The client classes (those bound to a service) are left alone.
		/// </summary>
		public void Process(CodeNamespace cns)
		{
			foreach (CodeTypeDeclaration type in cns.Types)
			{
				if (!type.IsClass || IsServiceClass(type))
					continue;

				foreach (CodeTypeMember member in type.Members)
				{
					if (member is CodeMemberProperty)
					{
						Decorate(member, ((CodeMemberProperty)member).Type);
					}
					else if (member is CodeMemberField && (member.Attributes & MemberAttributes.AccessMask) == MemberAttributes.Public)
					{
						Decorate(member, ((CodeMemberField)member).Type);
					}
				}
			}
		}

		protected bool IsServiceClass(CodeTypeDeclaration type)
		{
			foreach (CodeAttributeDeclaration cad in type.CustomAttributes)
			{
				if (cad.Name.IndexOf("WebServiceBindingAttribute") >= 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Same mapping as the argument input control: Guid, byte[], DataSet, string and arrays.
		/// </summary>
		protected void Decorate(CodeTypeMember member, CodeTypeReference typeRef)
		{
			Type editor = null;
			Type converter = null;
			if (typeRef.ArrayRank == 0 && typeRef.BaseType == typeof(Guid).FullName)
			{
				editor = typeof(GuidUIEditor);
			}
			else if (typeRef.ArrayRank == 1 && typeRef.ArrayElementType.ArrayRank == 0 && typeRef.BaseType == typeof(byte).FullName)
			{
				editor = typeof(ByteArrayUIEditor);
			}
			else if (typeRef.ArrayRank == 0 && typeRef.BaseType == typeof(DataSet).FullName)
			{
				editor = typeof(DataSetUIEditor);
				converter = typeof(CustomDSConverter);
			}
			else if (typeRef.ArrayRank == 0 && typeRef.BaseType == typeof(string).FullName)
			{
				editor = typeof(TextUIEditor);
			}
			else if (typeRef.ArrayRank > 0)
			{
				editor = typeof(CustomCollectionUIEditor);
				converter = typeof(CustomCollConverter);
			}

			if (editor != null)
			{
				member.CustomAttributes.Add(new CodeAttributeDeclaration(
					new CodeTypeReference(typeof(EditorAttribute)),
					new CodeAttributeArgument(new CodeTypeOfExpression(editor)),
					new CodeAttributeArgument(new CodeTypeOfExpression(typeof(UITypeEditor)))));
			}
			if (converter != null)
			{
				member.CustomAttributes.Add(new CodeAttributeDeclaration(
					new CodeTypeReference(typeof(TypeConverterAttribute)),
					new CodeAttributeArgument(new CodeTypeOfExpression(converter))));
			}
		}
	}
}
