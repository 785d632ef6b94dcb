using System;

namespace AllaRia.Core
{
	/// <summary>
	/// Kinds of content found by ContentDetector; a value can combine several, e.g. Text|XML.
	/// </summary>
	[Flags]
	public enum ContentType
	{
		Unknown = 0,
		Text = 1,
		XML = 2,
		HTML = 4,
		DataSet = 8,
		Image = 16,
		Binary = 32,
		Exception = 64,
		CustomClass = 128
	}

	/// <summary>
	/// Image formats recognised by their leading bytes.
	/// </summary>
	public enum ImageContentType
	{
		Bmp,
		Gif,
		Ico,
		Jpeg,
		Png
	}
}
