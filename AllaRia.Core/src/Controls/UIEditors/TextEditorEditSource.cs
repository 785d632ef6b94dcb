using AllaRia.Core.Viewers;

namespace AllaRia.Core.Controls.UIEditors
{
	/// <summary>
	/// Carries text edited in a StringDisplayForm back into the TextEditor that opened it.
	/// </summary>
	public class TextEditorEditSource : IDataEditSource
	{
		private TextEditor _editor;

		public TextEditorEditSource(TextEditor editor)
		{
			_editor = editor;
		}

		public TextEditor Editor
		{
			get { return _editor; }
		}

		public object Value
		{
			get { return _editor.Value; }
		}

		/// <summary>
		/// A null value is applied as empty text.
		/// </summary>
		public bool SetEditedValue(object editedValue)
		{
			return _editor.OnSetValueFromEditor(editedValue == null ? string.Empty : editedValue.ToString());
		}
	}
}
