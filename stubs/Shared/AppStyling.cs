// Stand-in for the maker's shared library, which cannot be had here: its application styling
// engine, which would outgrow all its callers. No style sets exist here, so app styling is never
// resolved on, and the members below leave a control's own styles and output as they are.
using System.Web.UI;

namespace Infragistics.WebUI.Shared.AppStyling
{
	/// <summary>
	/// A control that can take its look from an application style set.
	/// </summary>
	public interface IProvideAppStyling
	{
		string StyleSheetFileName { get; set; }
		ParsedStyleCollection ParsedStyles { get; set; }
		string StylePrefix { get; set; }
		void DesignRefresh(bool enableAppStyling, string styleSetName, string styleSetPath);
		string ResolveImageUrl(string url);
		string StyleSetPathResolved { get; }
		void InitializeStyles();
	}

	/// <summary>
	/// The parsed styles of a style set; none exist here.
	/// </summary>
	public class ParsedStyleCollection
	{
	}

	/// <summary>
	/// The style sets a control can name.
	/// </summary>
	public enum StyleInfoNames
	{
		WebTextEdit
	}

	/// <summary>
	/// The parts of a control that a style set styles.
	/// </summary>
	public enum StyleRoles
	{
		LayoutControl,
		LayoutTrigger,
		LayoutTriggerActive,
		LayoutTriggerIcon,
		LayoutTriggerIconHover,
		LayoutTriggerIconSelected,
		LayoutTriggerIconDisabled
	}

	/// <summary>
	/// A control's link to the app styling engine; with no style sets, it changes nothing.
	/// </summary>
	public class WebAgent
	{
		private readonly Control owner;

		public WebAgent(Control owner, StyleInfoNames info)
		{
			this.owner = owner;
		}

		public bool EnableAppStylingResolved
		{
			get { return false; }
		}

		public string StyleSetPathResolved
		{
			get { return string.Empty; }
		}

		public void HandleAppStylingOnInit(Control owner)
		{
		}

		public void HandleAppStylingPreRender()
		{
		}

		public HtmlTextWriter HandleInitRender(HtmlTextWriter output)
		{
			return output;
		}

		public void HandleAppStylingRender(HtmlTextWriter output)
		{
		}

		public void HandlePostRender()
		{
		}

		public void HandleDesignRefresh(bool enableAppStyling, string styleSetName, string styleSetPath)
		{
		}

		public void HandleAppStylingInitializeStyles()
		{
		}

		public void InitializeStyleRole(Style style, StyleRoles role)
		{
		}

		public string ResolveImageUrl(string url)
		{
			return owner.ResolveUrl(url);
		}

		public string GetStyleClassString(Style style)
		{
			return style == null ? string.Empty : style.CssClass;
		}
	}
}
