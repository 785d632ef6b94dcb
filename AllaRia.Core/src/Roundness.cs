using System;

namespace AllaRia.Core
{
	/// <summary>
	/// Corner radii of a rounded rectangle.
	/// </summary>
	[Serializable]
	public class Roundness
	{
		private int _upperLeft;
		private int _upperRight;
		private int _bottomLeft;
		private int _bottomRight;

		/// <summary>
		/// All four radii start at 0.
		/// </summary>
		public Roundness() { }

		public Roundness(int all) : this(all, all, all, all) { }

		/// <summary>
		/// The argument order is upper-left, upper-right, bottom-left, bottom-right; it does not go
		/// round the corners.
		/// </summary>
		public Roundness(int upperLeft, int upperRight, int bottomLeft, int bottomRight)
		{
			_upperLeft = upperLeft;
			_upperRight = upperRight;
			_bottomLeft = bottomLeft;
			_bottomRight = bottomRight;
		}

		public int UpperLeft { get { return _upperLeft; } set { _upperLeft = value; } }
		public int UpperRight { get { return _upperRight; } set { _upperRight = value; } }
		public int BottomLeft { get { return _bottomLeft; } set { _bottomLeft = value; } }
		public int BottomRight { get { return _bottomRight; } set { _bottomRight = value; } }
	}
}
