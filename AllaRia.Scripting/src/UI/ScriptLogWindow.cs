/*
 * Shows script compiler errors, warnings and messages as rows in a read-only grid, and raises
 * ActivateEntry when a row holding a ScriptEntryTag is double-clicked. Every Log overload ends in
 * the seven-argument Log, which turns one entry into a ScriptLogRow and appends it to the lazily
 * created Rows list that DoSetup binds as the grid's data source. The designer columns bind by
 * property name to the row's Image, Name, Line, Col and Filename. A double-click passes the bound
 * row to OnActivateRow, which wraps its tag in ScriptEntryEventArgs for OnActivateEntry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AllaRia.Core;
using AllaRia.Core.AppServices;
using System.CodeDom.Compiler;

namespace AllaRia.Scripting.UI {
	public partial class ScriptLogWindow : UserControl {
		private IComparer<ScriptLogRow> _rowComparer = new ScriptLogRowLocationComparer();
		private ScriptLogRows _rows;

		/// <summary>
		/// Carries context for a logged entry back to ActivateEntry handlers: the script, the raw
		/// error object in Data, and the control that showed the source.
		/// </summary>
		public class ScriptEntryTag {
			public Script Script;
			public object Data;
			public Control AssociatedControl;

			/// <summary>
			/// Null when AssociatedControl is missing or is not a CodeEditor.
			/// </summary>
			public CodeEditor Editor {
				get { return AssociatedControl as CodeEditor; }
			}

			/// <summary>
			/// The casts of null pick the intended overload, since a bare null would match both the
			/// Control and the Script parameter.
			/// </summary>
			public ScriptEntryTag( object data ) : this( ( Script )null, data ) {}
			public ScriptEntryTag( Control associatedControl, object data ) : this( associatedControl, ( Script )null, data ) {}
			public ScriptEntryTag( Script script, object data ) : this( ( Control )null, script, data ) {}
			public ScriptEntryTag( Control associatedControl, Script script, object data ) {
				this.AssociatedControl = associatedControl;
				this.Data = data;
				this.Script = script;
			}
		}


		/// <summary>
		/// Line and Col are held as text so that an entry with no location shows blank cells
		/// instead of -1.
		/// </summary>
		public class ScriptLogRow : BaseNamedObject {
			private string _line		= string.Empty;
			private string _col			= string.Empty;
			private string _filename;
			private object _tag;

			public string Line {
				get { return _line; }
				set { _line = value; }
			}
			public string Col {
				get { return _col; }
				set { _col = value; }
			}
			public string Filename {
				get { return _filename; }
				set { _filename = value; }
			}
			public object Tag {
				get { return this._tag; }
				set { this._tag = value; }
			}
		}

		public class ScriptLogRows : SortableBindingList<ScriptLogRow> {}

		#region Sorters 

		/// <summary>
		/// Orders rows by Filename, then Line, then Col, comparing each as text, so line "10"
		/// orders before line "9".
		/// </summary>
		private class ScriptLogRowLocationComparer : IComparer<ScriptLogRow> {
			#region IComparer<ScriptLogRow> Members

			public int Compare(ScriptLogRow ip1, ScriptLogRow ip2) {
				int result = ip1.Filename.CompareTo( ip2.Filename );
				if ( result != 0 ) return result;

				result = ip1.Line.CompareTo( ip2.Line );
				if ( result != 0 ) return result;

				result = ip1.Col.CompareTo( ip2.Col );

				return result;
			}

			#endregion
		}


		#endregion

		public ScriptLogWindow() {
			InitializeComponent();
			DoSetup();
		}

		protected virtual void DoSetup() {
			dgvGrid.GridColor = System.Drawing.SystemColors.ControlLight;
			dgvGrid.AutoGenerateColumns = false;
			dgvGrid.DataSource = this.Rows;
		}

		public void Log( DynamicCompilationException ex, Script script, Control associatedControl ) {
			for ( int i = 0; i < ex.Errors.Count; i++ ) {
				Log( ex.Errors[i], script, associatedControl );
			}
		}

		public void Log( CompilerErrorCollection errors, Script script, Control associatedControl ) {
			for ( int i = 0; i < errors.Count; i++ ) {
				CompilerError err = errors[i];
				Log( err, script, associatedControl );
			}
		}

		public void Log( CompilerError error, Script script, Control associatedControl ) {
			// Warnings get the warning icon and every other compiler entry is logged as an error;
			// the tag keeps the error itself in Data so a handler can read its location.
			this.Log( error.ErrorText, error.ErrorNumber, error.FileName, error.IsWarning ? Logger.OutputVerbosity.Warnings : Logger.OutputVerbosity.Errors, error.Line, error.Column, new ScriptEntryTag( associatedControl, script, error ) );
		}

		public void Log( DynamicCompilationException.DynamicCompilerError error, Script script, Control associatedControl) {
			this.Log( error.ErrorText, error.ErrorNumber, error.FileName, error.IsWarning ? Logger.OutputVerbosity.Warnings : Logger.OutputVerbosity.Errors, error.Line, error.Column, new ScriptEntryTag( associatedControl, script, error ) );
		}

		public void Log( string msg, object details ) {
			// Passing -1 leaves Line and Col blank, and Debug verbosity falls through to the ok
			// icon in GetImage.
			this.Log( msg, string.Empty, string.Empty, Logger.OutputVerbosity.Debug, -1, -1, details );
		}

		public void Log( string text, string errorNumber, string filename, Logger.OutputVerbosity entryType, int lineNumber, int column ) {
			Log( text, errorNumber, filename, entryType, lineNumber, column, null );
		}

		public void Log( string text, string errorNumber, string filename, Logger.OutputVerbosity entryType, int lineNumber, int column, object tag ) {
			ScriptLogRow row = new ScriptLogRow();
			row.Image = this.GetImage( entryType );
			row.Name = text;
			// Negative numbers mean no location and become empty strings, e.g. lineNumber -1 gives
			// "" while 0 gives "0".
			row.Line = lineNumber >= 0 ? lineNumber.ToString() : string.Empty;
			row.Col = column >= 0 ? column.ToString() : string.Empty;
			row.Filename = filename;
			row.Tag = tag;

			// Adding to the bound list is what puts the row in the grid.
			this.Rows.Add( row );
		}

		/// <summary>
		/// Rebinding from null back to Rows makes the grid rebuild its rows from the list.
		/// </summary>
		public void RefreshData() {
			//will not refresh rows without this
			dgvGrid.DataSource = null;
			dgvGrid.DataSource = this.Rows;
		}


		/// <summary>
		/// Any verbosity other than Warnings or Errors, such as Debug, gets the ok icon.
		/// </summary>
		public System.Drawing.Image GetImage( Logger.OutputVerbosity entryType ) {
			switch ( entryType ) {
				case Logger.OutputVerbosity.Warnings:
					return Properties.Resources.warn12;
				case Logger.OutputVerbosity.Errors:
					return Properties.Resources.error12;
			}
			return Properties.Resources.ok12;
		}
		/// <summary>
		/// Same mapping as GetImage but as indexes: Warnings 1, Errors 2, anything else -1.
		/// </summary>
		public int GetImageIndex( Logger.OutputVerbosity entryType ) {
			switch ( entryType ) {
				case Logger.OutputVerbosity.Warnings:
					return 1;
				case Logger.OutputVerbosity.Errors:
					return 2;
			}
			return -1;
		}

		/// <summary>
		/// A right-click does not select a row on its own, so this selects the row under the
		/// pointer; header cells report RowIndex -1 and are excluded.
		/// </summary>
		private void dgvGrid_CellMouseDown( object sender, DataGridViewCellMouseEventArgs e ) {
			//select row when doing a right-click
			if ( e.Button == MouseButtons.Right
				&& this.Rows.Count >= 0
				&& e.RowIndex >= 0
				&& e.RowIndex <= this.Rows.Count ) {
				dgvGrid.Rows[e.RowIndex].Selected = true;
			}
		}

		private void dgvGrid_CellMouseDoubleClick( object sender, DataGridViewCellMouseEventArgs e ) {
			bool isValid = this.Rows.Count >= 0 && e.RowIndex >= 0 && e.RowIndex <= this.Rows.Count;
			if ( !isValid ) return;

			// DataBoundItem is the ScriptLogRow behind the grid row; a null result still reaches
			// OnActivateRow, which returns early.
			ScriptLogRow row = dgvGrid.Rows[e.RowIndex].DataBoundItem as ScriptLogRow;
			this.OnActivateRow( row );
		}

		/// <summary>
		/// Only rows tagged with a ScriptEntryTag raise ActivateEntry; rows logged with other
		/// details, or none, are ignored.
		/// </summary>
		public virtual void OnActivateRow( ScriptLogRow row ) {
			if ( row == null ) return;
			if ( row.Tag == null ) return;
			if ( !( row.Tag is ScriptEntryTag ) ) return;

			OnActivateEntry( new ScriptEntryEventArgs( row.Tag as ScriptEntryTag ) );
		}

		#region Event: ActivateEntry

		public delegate void ActivateEntryEventHandler( object sender, ScriptEntryEventArgs e );
		private ActivateEntryEventHandler _activateEntry;

		[System.ComponentModel.Category("Script")]
		[Description("Triggered when a log entry is activated.")]
		public event ActivateEntryEventHandler ActivateEntry {
			// Synchronized add and remove lock on this control, so subscribing from several
			// threads does not lose handlers.
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized ) ]
			add { _activateEntry += value; }
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized ) ]
			remove { _activateEntry -= value; }
		}

		/// <summary>
		/// Handlers run on the thread that called this, which for double-clicks is the grid's UI
		/// thread.
		/// </summary>
		protected virtual void OnActivateEntry( ScriptEntryEventArgs e ) {
			if ( _activateEntry != null ) {
				_activateEntry( this, e );
			}
		}

		public class ScriptEntryEventArgs : EventArgs {
			public ScriptEntryTag Entry;

			public ScriptEntryEventArgs( ScriptEntryTag tag ) {
				this.Entry = tag;
			}
		}

		#endregion

		/// <summary>
		/// Created on first access, so the DoSetup call in the constructor creates the list the
		/// grid is bound to.
		/// </summary>
		public ScriptLogRows Rows {
			get {
				if ( null == _rows ) {
					_rows = new ScriptLogRows();
				}
				return _rows;
			}
		}
	}
}
