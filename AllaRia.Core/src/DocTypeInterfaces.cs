namespace AllaRia.Core
{
	/// <summary>
	/// A document view that can be printed.
	/// </summary>
	public interface IDocTypePrintable
	{
		bool IsPrintable();
		bool IsPrintPreviewable();
		bool DoPrint();
		bool DoPrintPreview();
	}

	/// <summary>
	/// A document view that can be saved; saveAs asks the user for a new file.
	/// </summary>
	public interface IDocTypeSaveable
	{
		bool IsDirty();
		bool DoSave(bool saveAs);
	}

	/// <summary>
	/// A document view that may refuse to close.
	/// </summary>
	public interface IDocTypeCloseable
	{
		bool CanClose();
	}
}
