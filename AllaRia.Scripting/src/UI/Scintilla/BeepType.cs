/*
 * Sound kinds as fixed integers; only Default is negative, at -1.
 */
namespace AllaRia.Scripting.UI.Scintilla
{
	public enum BeepType
	{
		Default = -1,
		Ok = 0,
		Error = 16,
		Question = 32,
		Warning = 48,
		Information = 64
	}
}
