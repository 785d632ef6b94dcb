using System;
using System.Text;

namespace AllaRia.Core.Rendering {
	/// <summary>
	/// Base for items rendered to HTML strings; holds the id, class and width attributes and the
	/// render context.
	/// </summary>
	public abstract class HtmlRenderable : IHtmlRenderable {

		#region Properties

		/// <summary>
		/// Tag to associated extra custom metadata
		/// </summary>
		public object Tag {
			get { return _tag; }
			set { _tag = value; }
		}
		private object _tag;

		/// <summary>
		/// Get/Set rendering context
		/// </summary>
		public HtmlRenderContext Context {
			get { return _context; }
			set { _context = value; }
		}
		private HtmlRenderContext _context;

		/// <summary>
		/// HTML ID of rendered instance.  If <code>null</code>, the id will be ommitted
		/// </summary>
		public string Id {
			get { return _id; }
			set { _id = value; }
		}
		private string _id;

		/// <summary>
		/// CSS class name to be applied to rendered instance.  If <code>null</code>, 
		/// the class will be ommitted
		/// </summary>
		public string CssClass {
			get { return _class; }
			set { _class = value; }
		}
		private string _class;

		/// <summary>
		/// width of rendered instance.  If <code>null</code>, 
		/// the width will be ommitted
		/// </summary>
		public virtual string Width {
			get { return _width; }
			set { _width = value; }
		}
		private string _width;
		

		#endregion

		#region Construction and Initialization

		public HtmlRenderable(HtmlRenderContext context) : this(context, null) { }

		public HtmlRenderable(HtmlRenderContext context, string id) {
			Context = context;
			Id = id;
		}
		#endregion

		#region Rendering

		public abstract string Render();

		/// <summary>
		/// Override to render the id, class and width attributes of the item
		/// </summary>
		public virtual string GetAttributes() {
			StringBuilder sb = new StringBuilder();

			sb.Append(GetConditionalAttrib("id", Id));
			sb.Append(GetConditionalAttrib("class", CssClass));
			sb.Append(GetConditionalAttrib("width", Width));

			return sb.ToString();
		}

		/// <summary>
		/// Get the reference to an image, prefixed with the context's image base location
		/// </summary>
		/// <returns>The reference to the image</returns>
		public virtual string GetImageRef(
			string imageName) {

			// Just return the explicit path if no base location
			if(Context.ImageBaseLoc != null)
				return String.Format("{0}{1}", Context.ImageBaseLoc, imageName);
			else return imageName;
		}

		/// <summary>
		/// Values are written as they are, with no HTML escaping, so quotes in a value will break
		/// the attribute.
		/// </summary>
		protected string GetConditionalAttrib(string attribName, object attribValue) {
			string result = String.Empty;
			
			if(attribValue != null && attribValue.ToString().Trim().Length > 0) {
				result = String.Format("{0}=\"{1}\" ", attribName, attribValue.ToString());
			}

			return result;
		}


		#endregion
	}
}
