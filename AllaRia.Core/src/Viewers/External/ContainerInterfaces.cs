using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AllaRia.Core.Controls.Graph;

namespace AllaRia.Core.Viewers.External
{
	/// <summary>
	/// A control that shows and edits plain text, optionally with a source language.
	/// </summary>
	public interface ITextContainer
	{
		string Text { get; set; }
		Color BackColor { get; set; }
		bool WordWrap { get; set; }
		int MaxLength { get; set; }
		bool ReadOnly { get; set; }
		int SelectionStart { get; set; }
		int SelectionLength { get; set; }
		bool SupportsLanguage { get; }
		object TextLanguage { get; set; }
		void LoadLanguages(ToolStripComboBox box);
		object GetLanguageFromExtension(string extension);
		void Clear();
		event EventHandler TextChanged;
	}

	/// <summary>
	/// A control that shows HTML pages.
	/// </summary>
	public interface IHtmlContainer
	{
		void Navigate(string url);
		event WebBrowserDocumentCompletedEventHandler DocumentCompleted;
	}

	/// <summary>
	/// A control that shows one or more line graphs; graphIndex picks the graph and seriesIndex a
	/// series drawn on it.
	/// </summary>
	public interface ILineGraphContainer
	{
		void BeginUpdate();
		void Update(int graphIndex, int seriesIndex);
		void EndUpdate();
		void SetOptions(int graphIndex, int seriesIndex, SparkLineRenderOptions options);
		SparkLineRenderOptions GetOptions(int graphIndex, int seriesIndex);
		void SetAxes(int graphIndex, int seriesIndex, GraphXYAxes axes);
		GraphXYAxes GetAxes(int graphIndex, int seriesIndex);
		void SetValueFormat(int graphIndex, int seriesIndex, string format);
		int AddSeries(string name, string shortName, string description, Array values);
		int AddSeries(string name, string shortName, string description, Array values, Color color);
		int OverlaySeries(int seriesIndex, string name, string shortName, string description, Array values, Color color);
		int AddMultipleSeries(string name, string shortName, string description, List<SparkLineDataPoint[]> values);
		int AddMultipleSeries(string name, string shortName, string description, List<SparkLineDataPoint[]> values, string format);
	}

	/// <summary>
	/// Creates the control used to show text; the control implements ITextContainer.
	/// </summary>
	public interface ITextContainerProvider
	{
		Control Create();
	}

	/// <summary>
	/// Creates the control used to show HTML; the control implements IHtmlContainer.
	/// </summary>
	public interface IHtmlContainerProvider
	{
		Control Create();
	}

	/// <summary>
	/// Creates the control used to show line graphs; the control implements ILineGraphContainer.
	/// </summary>
	public interface ILineGraphContainerProvider
	{
		Control Create();
	}
}
