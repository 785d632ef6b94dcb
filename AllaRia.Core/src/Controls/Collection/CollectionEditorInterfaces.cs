using System;
using System.Collections;
using System.Windows.Forms;

namespace AllaRia.Core.Controls.Collection
{
	/// <summary>
	/// Creates the dialog used to edit collections in a property grid.
	/// </summary>
	public interface ICollectionEditorProvider
	{
		ICustomCollectionEditor Create();
	}

	/// <summary>
	/// A modal dialog that edits the items of Collection, whose items are of CollectionType.
	/// </summary>
	public interface ICustomCollectionEditor
	{
		IList Collection { get; set; }
		Type CollectionType { get; set; }
		bool AllowNullCollections { get; set; }
		bool ShowPropertyGridToolbar { get; set; }
		DialogResult ShowDialog(IWin32Window owner);
	}
}
