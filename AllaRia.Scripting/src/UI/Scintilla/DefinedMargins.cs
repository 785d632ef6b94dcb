namespace AllaRia.Scripting.UI.Scintilla
{
  /// <summary>
  /// Child controls visible margins (don't change this values unless you have to)
  /// </summary>
  public enum DefinedMargins
  {
		/// <summary>
		/// These are editor margin indexes; renumbering moves which margin each role uses.
		/// </summary>
		LineNumbers = 0,
		NonFolding = 1,
		Folding = 2
  }
}
