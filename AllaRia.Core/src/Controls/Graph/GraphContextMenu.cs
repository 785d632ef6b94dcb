using System;
using System.Windows.Forms;

namespace AllaRia.Core.Controls.Graph
{
	/// <summary>
	/// Right-click menu of a SparkLineGraph: copy, export, print, print preview and page setup.
	/// </summary>
	public class GraphContextMenu : ContextMenuStrip
	{
		private SparkLineGraph _graph;

		public GraphContextMenu(SparkLineGraph graph)
		{
			_graph = graph;
			Items.Add("Copy", null, delegate { _graph.CopyToClipboard(); });
			Items.Add("Export Image...", null, delegate { _graph.ExportImage(); });
			Items.Add(new ToolStripSeparator());
			Items.Add("Print...", null, delegate { _graph.DoPrint(); });
			Items.Add("Print Preview...", null, delegate { _graph.DoPrintPreview(); });
			Items.Add("Page Setup...", null, delegate { _graph.DoPageSetup(); });
		}

		public SparkLineGraph Graph
		{
			get { return _graph; }
		}
	}
}
