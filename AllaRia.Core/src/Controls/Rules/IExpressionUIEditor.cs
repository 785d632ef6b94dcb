namespace AllaRia.Core.Controls.Rules
{
	/// <summary>
	/// A dialog that edits one rule expression; Expression is the value before and after editing.
	/// </summary>
	public interface IExpressionUIEditor
	{
		object Expression { get; set; }
	}
}
