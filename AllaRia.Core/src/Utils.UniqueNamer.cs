using System;
using System.Collections.Generic;

namespace AllaRia.Core
{
	public partial class Utils
	{
		/// 
		/// Utility class that is used to return unique names in the context of a 
		/// a collection.
		/// 
		/// UniqueNamer namer = new UniqueNamer();
		/// 
		/// for ( int i = 0; i < 10; i++ )
		///     GlobalNameCollection.Add( namer.GetUniqueName( GlobalNameCollection ) ) ;
		/// 
		public class UniqueNamer
		{
			/// <summary>
			/// Next index to try. It advances for every candidate, including those rejected as
			/// duplicates.
			/// </summary>
			int  _uniqueIndex = 0 ;

			protected Stack<int> UndoStack
			{
				get
				{
					if ( _undoStack == null )
						_undoStack = new Stack<int>() ;
					return _undoStack ;
				}
			}private Stack<int> _undoStack;

			/// 
			/// String.Format style format - 0 etc. is the placeholder for a unique identifier.
			/// 
			public string Format
			{
				get { return _format ;  }
				set { _format = value ;  }
			}
			private string _format = "Item_{0:000}";


			/// 
			/// Creates a Uniquenamer using the default formatting.
			/// 
			public UniqueNamer()
				: this( 0, null ) { }

			/// 
			/// Creates a new UniqueNamer instance with a starting seed.
			/// 
			public UniqueNamer( int seedValue )
				: this( seedValue, null ) { }

			/// 
			/// Creates a new UniqueNamer instance with the specfied format.
			/// 
			public UniqueNamer( string format )
				: this( 0, format ) { }

			///  
			/// A unique name generator that generates a unique name for the sequence
			/// passed.
			/// 
			/// Seed for the unique name sequence.
			public UniqueNamer( int seedValue, string format )
			{
				_uniqueIndex = seedValue ;
				if ( format != null )
					Format = format ;
			}

			/// 
			/// Returns a unique name based on the enumerable's contents 
			/// as a base using the underlying format. 
			/// 
			public string GetUniqueName( System.Collections.IEnumerable ienum )
			{
				// The index from before this call is saved so UndoLast rewinds past every
				// candidate this call consumed.
				UndoStack.Push( _uniqueIndex ) ;

				string newName = string.Format( Format , _uniqueIndex++ ) ;
			
				// *** Make sure the name doesn't exist
				string newNameUpper = newName.ToUpper() ;
				bool found = true ;
				// The scan restarts after each collision because the new candidate may equal an
				// item already passed. With the default format and items "ITEM_000" and
				// "item_001", index 0 returns "Item_002" and leaves the index at 3.
				while( found )
				{
					found = false ;
					foreach( object item in ienum )
					{
						// Comparison ignores case; every item must be non-null for ToString.
						if ( item.ToString().ToUpper() == newNameUpper )
						{
							newName = string.Format( Format, _uniqueIndex++ ) ;
							newNameUpper = newName.ToUpper() ;
							found = true ;
							break ;
						}
					}
				}	
				return newName ;
			}

			public void UndoLast()
			{
				// Calling this with nothing left to undo changes nothing.
				if ( UndoStack.Count > 0 )
					_uniqueIndex = UndoStack.Pop() ;
			}
		}
	}
}
