/*
 * Provides every IMessageBoxProvider Show overload by forwarding to MessageBoxEx.Show. Around each
 * call it creates a CenterWindow from the owner's handle (IntPtr.Zero when there is no owner) and
 * AllowCentering, then disposes it after the box closes. Overloads without a caption use
 * Application.ProductName as the title.
 */
#region Using directives

using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using AllaRia.Core;

#endregion

namespace DALNORA
{
	public sealed class DNBMessageBox: IMessageBoxProvider
	{
		
		/// <summary>
		/// Read at each Show call, so changing it affects only message boxes shown afterwards.
		/// </summary>
		public bool AllowCentering { get { return _allowCentering; } set { _allowCentering = value; } }
		
		bool _allowCentering = true;
		
		/// <summary>
		/// Defaults to centering enabled.
		/// </summary>
		public DNBMessageBox() : this(true)
		{
			
		}
		
		public DNBMessageBox(bool allowCentering)
		{
			AllowCentering = allowCentering;
		}
		
		public DialogResult Show(string text)
		{
			// The CenterWindow is created before the box is shown and disposed only after
			// MessageBoxEx.Show returns, so it lives exactly as long as the modal box.
			CenterWindow center = new CenterWindow(IntPtr.Zero, AllowCentering);
			// With no caption argument, the product name serves as the title.
			string title = Application.ProductName;
			
			DialogResult ret = MessageBoxEx.Show(text, title);
			
			center.Dispose();
			
			return ret;
		}
		public DialogResult Show(IWin32Window owner, string text)
		{
			// A null owner is allowed; it maps to IntPtr.Zero, the same handle the ownerless
			// overloads use.
			IntPtr handle = owner == null ? IntPtr.Zero : owner.Handle;
			
			CenterWindow center = new CenterWindow(handle, AllowCentering);
			string title = Application.ProductName;

			DialogResult ret = MessageBoxEx.Show(owner, text, title);

			center.Dispose();

			return ret;
		}
		
		public DialogResult Show(string text, string caption)
		{
			CenterWindow center = new CenterWindow(IntPtr.Zero, AllowCentering);
			
			DialogResult ret = MessageBoxEx.Show(text, caption);
			
			center.Dispose();
			
			return ret;
		}
		
		public DialogResult Show(IWin32Window owner, string text, string caption)
		{
			IntPtr handle = owner == null ? IntPtr.Zero : owner.Handle;
			
			CenterWindow center = new CenterWindow(handle, AllowCentering);
			
			DialogResult ret = MessageBoxEx.Show(owner, text, caption);
			
			center.Dispose();
			
			return ret;
		}
		
		public DialogResult Show(string text, string caption,
		          MessageBoxButtons buttons)
		{
			CenterWindow center = new CenterWindow(IntPtr.Zero, AllowCentering);
			
			DialogResult ret = MessageBoxEx.Show(text, caption, buttons);
			
			center.Dispose();
			
			return ret;
		}
		
		public DialogResult Show(IWin32Window owner, string text, string caption,
		          MessageBoxButtons buttons)
		{	
			IntPtr handle = owner == null ? IntPtr.Zero : owner.Handle;
			
			CenterWindow center = new CenterWindow(handle, AllowCentering);
			
			DialogResult ret = MessageBoxEx.Show(owner, text, caption, buttons);
			
			center.Dispose();
			
			return ret;
		}
		
		public DialogResult Show(string text, string caption,
		          MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			CenterWindow center = new CenterWindow(IntPtr.Zero, AllowCentering);
			
			DialogResult ret = MessageBoxEx.Show(text, caption, buttons, icon);
			
			center.Dispose();
			
			return ret;
		}
		
		public DialogResult Show(IWin32Window owner, string text, string caption,
		          MessageBoxButtons buttons, MessageBoxIcon icon)
		{	
			IntPtr handle = owner == null ? IntPtr.Zero : owner.Handle;
			
			CenterWindow center = new CenterWindow(handle, AllowCentering);
			
			DialogResult ret = MessageBoxEx.Show(owner, text, caption, buttons, icon);
			
			center.Dispose();
			
			return ret;
		}
		
		public DialogResult Show(string text, string caption,
		          MessageBoxButtons buttons, MessageBoxIcon icon,
		          MessageBoxDefaultButton defaultButton)
		{
			CenterWindow center = new CenterWindow(IntPtr.Zero, AllowCentering);
			
			DialogResult ret = MessageBoxEx.Show(text, caption, buttons, icon, defaultButton);
			
			center.Dispose();
			
			return ret;
		}
		
		public DialogResult Show(IWin32Window owner, string text, string caption,
		          MessageBoxButtons buttons, MessageBoxIcon icon,
		          MessageBoxDefaultButton defaultButton)
		{
			IntPtr handle = owner == null ? IntPtr.Zero : owner.Handle;
			
			CenterWindow center = new CenterWindow(handle, AllowCentering);
			
			DialogResult ret = MessageBoxEx.Show(owner, text, caption, buttons, icon, defaultButton);
			
			center.Dispose();
			
			return ret;
		}
		
		/// <summary>
		/// The options argument is accepted to satisfy the interface signature; the call below
		/// forwards the same arguments as the defaultButton overload.
		/// </summary>
		public DialogResult Show(string text, string caption,
		          MessageBoxButtons buttons, MessageBoxIcon icon,
		          MessageBoxDefaultButton defaultButton,
		          MessageBoxOptions options)
		{
			CenterWindow center = new CenterWindow(IntPtr.Zero, AllowCentering);
			
			DialogResult ret = MessageBoxEx.Show(text, caption, buttons, icon, defaultButton);
			
			center.Dispose();
			
			return ret;
		}
		
		public DialogResult Show(IWin32Window owner, string text, string caption,
		          MessageBoxButtons buttons, MessageBoxIcon icon,
		          MessageBoxDefaultButton defaultButton,
		          MessageBoxOptions options)
		{
			// The same null-owner mapping applies here as in the other owner overloads.
			IntPtr handle = owner == null ? IntPtr.Zero : owner.Handle;
			
			CenterWindow center = new CenterWindow(handle, AllowCentering);
			
			DialogResult ret = MessageBoxEx.Show(owner, text, caption, buttons, icon, defaultButton);
			
			center.Dispose();
			
			return ret;
		}
	}
}
