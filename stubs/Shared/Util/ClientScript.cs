// Stand-in for the maker's shared library, which cannot be had here: registers and resolves the
// client scripts and image folders that the controls name. The scripts themselves are not
// part of this project.
using System;
using System.IO;
using System.Text;
using System.Web.Configuration;
using System.Web.UI;

namespace Infragistics.WebUI.Shared.Util
{
	/// <summary>
	/// Script registration and URL resolution against the application.
	/// </summary>
	public static class ClientScript
	{
		/// <summary>
		/// The appSettings key of web.config that names the image folder of the application.
		/// </summary>
		private const string ImageDirectoryKey = "ImageDirectory";
		private const string DefImageDirectory = "/ig_common/images/";

		/// <summary>
		/// True when the output is discarded, so nothing needs rendering.
		/// </summary>
		public static bool IsNullRendering(Control control, HtmlTextWriter output)
		{
			return output == null || output.InnerWriter == TextWriter.Null;
		}

		/// <summary>
		/// Registers the script shared by all controls, once a page.
		/// </summary>
		public static void RegisterCommonScriptResource(Control control, Page page, string commonScriptPath)
		{
			page.ClientScript.RegisterClientScriptInclude(typeof(ClientScript), commonScriptPath, ResolveUrl(commonScriptPath, control));
		}

		/// <summary>
		/// Registers the configured script path, else the default one, resolved against the
		/// application; a configured folder (ending in '/') gets the default file name.
		/// </summary>
		public static void ResolveAndRegisterClientScriptInclude(string defaultPath, string resourceName, string configuredPath, string defaultFileName, Control control, string key, Type resourceAssemblyType)
		{
			string path = string.IsNullOrEmpty(configuredPath) ? defaultPath : configuredPath;
			if (path.EndsWith("/"))
				path += defaultFileName;
			control.Page.ClientScript.RegisterClientScriptInclude(resourceAssemblyType, key, ResolveUrl(path, control));
		}

		/// <summary>
		/// Resolves an application-relative ("~/") or relative URL through the control; rooted and
		/// absolute URLs come back as given.
		/// </summary>
		public static string ResolveUrl(string url, Control control)
		{
			return url.Length == 0 ? url : control.ResolveUrl(url);
		}

		/// <summary>
		/// The image folder named in web.config, or an empty string.
		/// </summary>
		public static string GetImageDirectoryFromWebConfig()
		{
			return WebConfigurationManager.AppSettings[ImageDirectoryKey] ?? string.Empty;
		}

		/// <summary>
		/// dir resolved through the control and ending in '/'; the default folder gives way to
		/// the image folder of web.config when it names one.
		/// </summary>
		public static string ResolveImageDirectory(string dir, Control control)
		{
			string configured = GetImageDirectoryFromWebConfig();
			if (configured.Length > 0 && dir == DefImageDirectory)
				dir = configured;
			dir = ResolveUrl(dir, control);
			return dir.Length == 0 || dir.EndsWith("/") ? dir : dir + "/";
		}

		/// <summary>
		/// Registers the script as a start-up script of the page and returns an empty string; with
		/// bit 1 of flags, or without a page, returns the script to be written inline instead.
		/// addScriptTags wraps the script in a script element.
		/// </summary>
		public static string RegisterScriptBlock(Control control, Type type, string key, StringBuilder script, bool addScriptTags, int flags)
		{
			Page page = control.Page;
			if (page != null && (flags & 1) == 0)
			{
				page.ClientScript.RegisterStartupScript(type, key, script.ToString(), addScriptTags);
				return string.Empty;
			}
			return addScriptTags ? "<script type=\"text/javascript\">" + script + "</script>" : script.ToString();
		}
	}
}
