// Stand-in for the maker's shared library, which cannot be had here: per-side borders and
// rectangles of a style.
using System.ComponentModel;
using System.Drawing;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// The colour, width and style of each side of a border; an unset side follows the style's
	/// border.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class BorderDetails : ViewStateObject
	{
		[NotifyParentProperty(true), DefaultValue(typeof(Color), ""), TypeConverter(typeof(WebColorConverter))]
		public Color ColorLeft { get { return Get<Color>("ColorLeft"); } set { Set("ColorLeft", value); } }

		[NotifyParentProperty(true), DefaultValue(typeof(Color), ""), TypeConverter(typeof(WebColorConverter))]
		public Color ColorRight { get { return Get<Color>("ColorRight"); } set { Set("ColorRight", value); } }

		[NotifyParentProperty(true), DefaultValue(typeof(Color), ""), TypeConverter(typeof(WebColorConverter))]
		public Color ColorTop { get { return Get<Color>("ColorTop"); } set { Set("ColorTop", value); } }

		[NotifyParentProperty(true), DefaultValue(typeof(Color), ""), TypeConverter(typeof(WebColorConverter))]
		public Color ColorBottom { get { return Get<Color>("ColorBottom"); } set { Set("ColorBottom", value); } }

		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit WidthLeft { get { return Get<Unit>("WidthLeft"); } set { Set("WidthLeft", value); } }

		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit WidthRight { get { return Get<Unit>("WidthRight"); } set { Set("WidthRight", value); } }

		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit WidthTop { get { return Get<Unit>("WidthTop"); } set { Set("WidthTop", value); } }

		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit WidthBottom { get { return Get<Unit>("WidthBottom"); } set { Set("WidthBottom", value); } }

		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleLeft { get { return Get<BorderStyle>("StyleLeft"); } set { Set("StyleLeft", value); } }

		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleRight { get { return Get<BorderStyle>("StyleRight"); } set { Set("StyleRight", value); } }

		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleTop { get { return Get<BorderStyle>("StyleTop"); } set { Set("StyleTop", value); } }

		[NotifyParentProperty(true), DefaultValue(BorderStyle.NotSet)]
		public BorderStyle StyleBottom { get { return Get<BorderStyle>("StyleBottom"); } set { Set("StyleBottom", value); } }

		public void CopyFrom(BorderDetails source)
		{
			CopyValues(source);
		}
	}

	/// <summary>
	/// Four sizes, one for each side, as used by CSS padding and margin.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Rectangle : ViewStateObject
	{
		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit Top { get { return Get<Unit>("Top"); } set { Set("Top", value); } }

		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit Right { get { return Get<Unit>("Right"); } set { Set("Right", value); } }

		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit Bottom { get { return Get<Unit>("Bottom"); } set { Set("Bottom", value); } }

		[NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
		public Unit Left { get { return Get<Unit>("Left"); } set { Set("Left", value); } }

		public void Copy(Rectangle source)
		{
			CopyValues(source);
		}
	}

	/// <summary>
	/// The space between a control's border and its content.
	/// </summary>
	public class Padding : Rectangle
	{
	}

	/// <summary>
	/// Mouse cursors; each name is written as the CSS cursor value.
	/// </summary>
	public enum Cursors
	{
		NotSet,
		Default,
		Hand
	}
}
