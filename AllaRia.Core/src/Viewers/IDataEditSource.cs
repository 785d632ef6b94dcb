namespace AllaRia.Core.Viewers
{
	/// <summary>
	/// The origin of a value opened in an editor; the editor hands the edited value back through
	/// SetEditedValue, which returns false when the value was refused.
	/// </summary>
	public interface IDataEditSource
	{
		object Value { get; }
		bool SetEditedValue(object editedValue);
	}
}
