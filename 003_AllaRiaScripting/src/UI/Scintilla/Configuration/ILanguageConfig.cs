namespace AllaRia.Scripting.UI.Scintilla.Configuration
{
}
