/*
 * Lets a Windows Forms form accept dropped files, but only files whose extension has a matching
 * entry in the document type definitions. Attach hooks the form's drag events. On drag enter,
 * GetFilenames filters the dragged names, and the result decides whether the cursor shows a copy
 * or a refusal. On drop, the same filter runs again and each file that passes goes to OpenFile,
 * which hands it to the definitions list. DocumentDefinitions must be set before any drag event
 * reaches the form, because both paths read it.
 */
using System ;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms ;

namespace AllaRia.Core
{
	/// 
	/// Object that can be assigned to a form for Multi File Drop
	/// to allow dropping multiple file types on a form..
	/// 
	public class DocDragDropManager
	{
		private DocTypeDefinitionList _docDefinitions ;
		private Form _dragTargetForm = null ;

		public DocTypeDefinitionList DocumentDefinitions
		{
			get { return _docDefinitions ;  }
			set { _docDefinitions = value ;  }
		}

		public Form TargetForm
		{
			get { return _dragTargetForm ;  }
			set { _dragTargetForm = value ; }
		}

		/// 
		/// Creates  new drag drop manager.
		/// 
		/// Defined document types.
		public DocDragDropManager( DocTypeDefinitionList docDefinitions )
			: this( null, docDefinitions )
		{ }

		/// 
		/// Creates a drag drop manager for a specific form.
		/// 
		public DocDragDropManager( Form targetForm, DocTypeDefinitionList docDefinitions )
		{
			// Set before Attach so the definitions are in place before any hooked drag event can
			// reach GetFilenames.
			DocumentDefinitions = docDefinitions ;
			Attach( targetForm );
		}

		/// 
		/// Attaches the drag drop handling to a form
		/// 
		public void Attach( Form targetForm )
		{
			TargetForm = targetForm ;
			// A null form only clears TargetForm and hooks nothing, so the manager stays idle
			// until Attach is called with a real form.
			if ( targetForm == null )
				return ;

			TargetForm.DragDrop += new DragEventHandler( TargetForm_DragDrop );
			TargetForm.DragEnter += new DragEventHandler( TargetForm_DragEnter );
			TargetForm.DragLeave += new EventHandler( TargetForm_DragLeave );
			TargetForm.DragOver += new DragEventHandler( TargetForm_DragOver );
		}

		#region EventHandlers

		private void TargetForm_DragOver( object sender, DragEventArgs e )
		{
		}

		private void TargetForm_DragLeave( object sender, EventArgs e )
		{
		}

		private void TargetForm_DragEnter( object sender, DragEventArgs e )
		{
			// The Copy effect is offered only if at least one dragged file passes the filter;
			// otherwise None makes the form refuse the drop.
			List<string> sources = GetFilenames( e.Data );
			if ( sources.Count > 0 )
				e.Effect = DragDropEffects.Copy ;
			else e.Effect = DragDropEffects.None ;
		}

		private void TargetForm_DragDrop( object sender, DragEventArgs e )
		{
			// The filter is applied again here, so only accepted files reach OpenFile, in the
			// order the drag data lists them.
			List<string> sources = GetFilenames( e.Data );
			foreach( string filename in sources )
				OpenFile( filename ) ;
		}
		#endregion

		public virtual bool OpenFile( string filename )
		{
			// Returns whatever the definitions list reports for the file, and subclasses can
			// override this.
			return DocumentDefinitions.OpenFile( filename ) ;
		}

		protected List<string> GetFilenames( IDataObject dragData )
		{
			List<string> mi = new List<string>();
			Array sourceValue = null ;
			// The FileDrop format is checked first, then "FileNameW", then "FileName"; only the
			// first one present is used.
			if ( dragData.GetDataPresent( DataFormats.FileDrop ) )
				sourceValue = (string[])dragData.GetData( DataFormats.FileDrop ) ;
			else if ( dragData.GetDataPresent( "FileNameW" )  )
				sourceValue =  dragData.GetData("FileNameW" ) as Array ;
			else if ( dragData.GetDataPresent( "FileName" )  )
				sourceValue =  dragData.GetData("FileName" ) as Array ;

			if ( sourceValue != null )
			{
				foreach( string filename in sourceValue )
				{
					// Get the file extension
					string sFilename = filename ;
					// The extension keeps its dot and is lowercased, so "Report.TXT" gives ".txt".
					// That one key is used both to find the definition and to index its
					// Extensions.
					string lcExtension = Path.GetExtension(sFilename).ToLower();
					
					DocTypeDefintion docDef = DocumentDefinitions.GetFromExtension( lcExtension ) ;
                    // A file is kept only if a definition exists, is available, has an entry for
                    // this exact extension, and that entry allows dropping.
                    if ( docDef != null && docDef.IsAvailable && docDef.Extensions.ContainsKey( lcExtension ) )
					{
						DocTypeDefintion.FileExtensionDef fileDef = docDef.Extensions[ lcExtension ] ;
						if ( fileDef != null && fileDef.CanBeDropped )
							mi.Add( sFilename ) ;
					}
				}
			}
			// Empty when no file format is present or no file passes the filter.
			return mi ;
		}

	}
}
