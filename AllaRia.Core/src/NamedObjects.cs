using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace AllaRia.Core
{
	/// <summary>
	/// An object that lists, tooltips and workers can show by name, description and image.
	/// </summary>
	public interface INamedObject
	{
		string Name { get; }
		string DisplayName { get; }
		string Description { get; }
		Image Image { get; }
	}

	/// <summary>
	/// Serializable base for named items; DisplayName and FullName fall back to Name.
	/// </summary>
	[Serializable]
	public class BaseNamedObject : INamedObject
	{
		private string _name;
		private string _description;
		private Image _image;

		public BaseNamedObject() : this(null, null, null) { }
		public BaseNamedObject(string name) : this(name, null, null) { }
		public BaseNamedObject(string name, string description) : this(name, description, null) { }
		public BaseNamedObject(string name, string description, Image image)
		{
			_name = name;
			_description = description;
			_image = image;
		}

		public virtual string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public virtual string DisplayName
		{
			get { return Name; }
		}

		public virtual string FullName
		{
			get { return Name; }
		}

		public virtual string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		[XmlIgnore]
		public virtual Image Image
		{
			get { return _image; }
			set { _image = value; }
		}

		/// <summary>
		/// Orders by DisplayName, ignoring case; a null item sorts first.
		/// </summary>
		public static int CompareByDisplayName(BaseNamedObject x, BaseNamedObject y)
		{
			if (x == null) return (y == null) ? 0 : -1;
			if (y == null) return 1;
			return string.Compare(x.DisplayName, y.DisplayName, StringComparison.CurrentCultureIgnoreCase);
		}

		public override string ToString()
		{
			return DisplayName ?? string.Empty;
		}
	}

	/// <summary>
	/// List of named objects with name lookups.
	/// </summary>
	[Serializable]
	public class NamedObjectList<T> : List<T> where T : INamedObject
	{
		/// <summary>
		/// Sorts in place by Name, ignoring case.
		/// </summary>
		public void SortByName()
		{
			Sort(delegate(T x, T y)
			{
				if (x == null) return (y == null) ? 0 : -1;
				if (y == null) return 1;
				return string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
			});
		}

		/// <summary>
		/// Index of the first item whose Name equals name, ignoring case; -1 when none.
		/// </summary>
		public int IndexOfName(string name)
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i] != null && string.Equals(this[i].Name, name, StringComparison.CurrentCultureIgnoreCase))
					return i;
			}
			return -1;
		}

		public bool ContainsName(string name)
		{
			return IndexOfName(name) >= 0;
		}

		/// <summary>
		/// The first item named name, or the default value when none.
		/// </summary>
		public T FindByName(string name)
		{
			int i = IndexOfName(name);
			return i < 0 ? default(T) : this[i];
		}
	}
}
