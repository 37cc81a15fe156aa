// Stand-in for the maker's shared library, which cannot be had here: gathers the CSS of the
// controls of a page into one style block.
using System.Collections;
using System.Text;
using System.Web.UI;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Controls register at PreRender; the first of them to render writes one style block with
	/// the CSS of every registered control.
	/// </summary>
	public static class GlobalCssHelper
	{
		private const string ControlsKey = "GlobalCssHelper.Controls";
		private const string WrittenKey = "GlobalCssHelper.Written";

		/// <summary>
		/// Returns whether the page's style block has already been written.
		/// </summary>
		public static bool OnInit(Control control, Page page)
		{
			return (page ?? control.Page).Items[WrittenKey] != null;
		}

		/// <summary>
		/// Registers the control with the page (the control's own page when page is null).
		/// </summary>
		public static void OnPreRender(Control control, Page page)
		{
			page = page ?? control.Page;
			if (page == null || !(control is IGlobalCssRegistration))
				return;
			ArrayList controls = page.Items[ControlsKey] as ArrayList;
			if (controls == null)
				page.Items[ControlsKey] = controls = new ArrayList();
			if (!controls.Contains(control))
				controls.Add(control);
		}

		/// <summary>
		/// Writes the style block once a page, with the CSS of every registered control.
		/// </summary>
		public static void OnRender(HtmlTextWriter output, Control control, Page page)
		{
			page = page ?? control.Page;
			if (page == null || page.Items[WrittenKey] != null)
				return;
			page.Items[WrittenKey] = true;
			ArrayList controls = page.Items[ControlsKey] as ArrayList;
			if (controls == null)
				return;
			StringBuilder css = new StringBuilder();
			foreach (IGlobalCssRegistration registered in controls)
				registered.GlobalCssAppend(css);
			if (css.Length > 0)
				output.Write("\r\n<style type=\"text/css\">" + css + "\r\n</style>\r\n");
		}
	}
}
