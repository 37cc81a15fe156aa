// Stand-in for the maker's shared library, which cannot be had here: the base of the HTML
// renderers.
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Writes a control's markup: Render keeps the writer and calls VisitObjects, which writes
	/// through w, wl, iw and iwl; the i-forms start after the current indent.
	/// </summary>
	public abstract class RendererBase
	{
		private HtmlTextWriter output;
		private int indentLevel;

		public void Render(HtmlTextWriter output)
		{
			this.output = output;
			indentLevel = 0;
			VisitObjects(output);
		}

		public abstract void VisitObjects(HtmlTextWriter o);

		protected void w(string s)
		{
			output.Write(s);
		}

		protected void wl()
		{
			output.WriteLine();
		}

		protected void wl(string s)
		{
			output.WriteLine(s);
		}

		protected void iw(string s)
		{
			output.Write(new string('\t', indentLevel));
			output.Write(s);
		}

		protected void iwl(string s)
		{
			iw(s);
			output.WriteLine();
		}

		protected void indent()
		{
			indentLevel++;
		}

		protected void outdent()
		{
			if (indentLevel > 0)
				indentLevel--;
		}

		/// <summary>
		/// Appends the CSS border declarations of the style, then those of each side from details
		/// (the style's own BorderDetails when details is null). A zero width and a None style are
		/// written only when writeNone is true. Returns whether anything was appended.
		/// </summary>
		protected bool WriteBorder(StringBuilder str, Style style, BorderDetails details, bool writeNone)
		{
			int start = str.Length;
			if (style != null)
			{
				WriteSide(str, "border", style.BorderColor, style.BorderWidth, style.BorderStyle, writeNone);
				if (details == null)
					details = style.BorderDetails;
			}
			if (details != null)
			{
				WriteSide(str, "border-top", details.ColorTop, details.WidthTop, details.StyleTop, writeNone);
				WriteSide(str, "border-right", details.ColorRight, details.WidthRight, details.StyleRight, writeNone);
				WriteSide(str, "border-bottom", details.ColorBottom, details.WidthBottom, details.StyleBottom, writeNone);
				WriteSide(str, "border-left", details.ColorLeft, details.WidthLeft, details.StyleLeft, writeNone);
			}
			return str.Length > start;
		}

		private static void WriteSide(StringBuilder str, string name, Color color, Unit width, BorderStyle style, bool writeNone)
		{
			if (!color.IsEmpty)
				str.Append(name).Append("-color:").Append(ColorTranslator.ToHtml(color)).Append(';');
			if (!width.IsEmpty && (writeNone || width.Value != 0))
				str.Append(name).Append("-width:").Append(width.ToString(CultureInfo.InvariantCulture)).Append(';');
			if (style != BorderStyle.NotSet && (writeNone || style != BorderStyle.None))
				str.Append(name).Append("-style:").Append(style.ToString().ToLowerInvariant()).Append(';');
		}

		/// <summary>
		/// Appends the CSS declarations of the font's names, size, weight, style and decorations.
		/// </summary>
		protected void WriteFont(StringBuilder str, FontInfo font)
		{
			if (font == null)
				return;
			if (font.Names.Length > 0)
				str.Append("font-family:").Append(string.Join(",", font.Names)).Append(';');
			if (!font.Size.IsEmpty)
				str.Append("font-size:").Append(font.Size.ToString(CultureInfo.InvariantCulture).ToLowerInvariant()).Append(';');
			if (font.Bold)
				str.Append("font-weight:bold;");
			if (font.Italic)
				str.Append("font-style:italic;");
			string decoration = (font.Underline ? " underline" : "") + (font.Overline ? " overline" : "") + (font.Strikeout ? " line-through" : "");
			if (decoration.Length > 0)
				str.Append("text-decoration:").Append(decoration.Substring(1)).Append(';');
		}
	}
}
