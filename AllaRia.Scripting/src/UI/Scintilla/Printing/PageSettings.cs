namespace AllaRia.Scripting.UI.Scintilla.Printing
{
    /// <summary>
    /// Page settings for an editor's PrintDocument (the printer's defaults).
    /// </summary>
    public class PageSettings : System.Drawing.Printing.PageSettings
    {
        public PageSettings()
        {
        }
    }
}
