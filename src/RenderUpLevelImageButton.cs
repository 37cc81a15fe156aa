using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.WebControls.Buttons;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Renders WebImageButton for up-level browsers: a table whose look in each state (normal,
	/// hover, focus, pressed, disabled) comes from the button's appearances and rounded corners,
	/// written as one style block, and which posts back with the action number of
	/// ButtonPostBackAction.
	/// </summary>
	internal class RenderUpLevelImageButton : RendererBase
	{
		private WebImageButton owner;
		private string id;

		internal RenderUpLevelImageButton(WebImageButton owner)
		{
			this.owner = owner;
		}

		public override void VisitObjects(HtmlTextWriter o)
		{
			id = owner.ClientID;
			bool enabled = owner.Enabled0;

			// The normal look, with the browser's default preset filled in where nothing is set.
			// The preset may choose the rounded corners, so they are read after it.
			Shared.Style normal = new Shared.Style(false);
			normal.CopyFrom(owner.Appearance.Style);
			if (owner.UseBrowserDefaults)
				owner.DoPreset(normal);
			bool roundedTable = owner.IsRoundedTable();
			string image = owner.GetRoundedImage();

			StringBuilder css = new StringBuilder("\r\n<style type=\"text/css\">");
			Rule(css, "", normal, owner.Appearance, roundedTable, image);
			// GetRoundedImage already gives a disabled button its disabled image; the other states
			// take their rounding images from the set, by the state's number.
			if (!enabled)
				Rule(css, "", owner.DisabledAppearance.Style, owner.DisabledAppearance, roundedTable, null);
			else
			{
				Rule(css, ":hover", owner.HoverAppearance.Style, owner.HoverAppearance, roundedTable, image == null ? null : owner.GetRoundedImageAt(1));
				Rule(css, ":focus", owner.FocusAppearance.Style, owner.FocusAppearance, roundedTable, image == null ? null : owner.GetRoundedImageAt(2));
				Rule(css, ":active", owner.PressedAppearance.Style, owner.PressedAppearance, roundedTable, image == null ? null : owner.GetRoundedImageAt(3));
			}
			wl(css.Append("\r\n</style>").ToString());

			iw("<table id=\"" + id + "\" cellspacing=\"0\" cellpadding=\"0\" tabindex=\"" + owner.TabIndex.ToString(CultureInfo.InvariantCulture) + "\"");
			string style = owner.ControlStyle.GetStyleAttributes(owner).Value;
			if (image != null)
				style = "max-width:" + owner.GetRoundedWidthHeight(true, true) + "px;max-height:" + owner.GetRoundedWidthHeight(false, true) + "px;" + style;
			w(" style=\"" + (enabled ? "cursor:pointer;" : "") + style + "\"");
			string cssClass = (owner.CssClass + " " + (enabled ? owner.Appearance : owner.DisabledAppearance).Style.CssClass).Trim();
			if (cssClass.Length > 0)
				w(" class=\"" + cssClass + "\"");
			if (owner.ToolTip.Length > 0)
				w(" title=\"" + HttpUtility.HtmlAttributeEncode(owner.ToolTip) + "\"");
			if (owner.AccessKey.Length > 0)
				w(" accesskey=\"" + owner.AccessKey + "\"");
			if (enabled && owner.Page != null)
			{
				w(" onclick=\"" + HttpUtility.HtmlAttributeEncode(PostBack(ButtonPostBackAction.MouseClick)) + "\"");
				w(" onkeydown=\"" + HttpUtility.HtmlAttributeEncode("if(event.keyCode==13){" + PostBack(ButtonPostBackAction.EnterKey) +
					";return false;}if(event.keyCode==32){" + PostBack(ButtonPostBackAction.SpaceKey) + ";return false;}") + "\"");
			}
			owner.Attributes.Render(o);
			wl(">");
			indent();
			if (roundedTable)
			{
				// One-pixel edge cells around the content, leaving the corner cells empty.
				iwl("<tr><td></td><td class=\"" + id + "_e\" style=\"height:1px;\"></td><td></td></tr>");
				iw("<tr><td class=\"" + id + "_e\" style=\"width:1px;\"></td>");
				DrawContent(null);
				wl("<td class=\"" + id + "_e\" style=\"width:1px;\"></td></tr>");
				iwl("<tr><td></td><td class=\"" + id + "_e\" style=\"height:1px;\"></td><td></td></tr>");
			}
			else if (image != null)
			{
				// The rounding image is cut into its body and its right and bottom edges.
				int right = owner.GetRoundedWidthHeight(true, false);
				int bottom = owner.GetRoundedWidthHeight(false, false);
				iw("<tr>");
				DrawContent("background-position:left top;");
				wl("<td style=\"width:" + right + "px;background-position:right top;\"></td></tr>");
				if (bottom > 0)
					iwl("<tr><td style=\"height:" + bottom + "px;background-position:left bottom;\"></td><td style=\"background-position:right bottom;\"></td></tr>");
			}
			else
			{
				iw("<tr>");
				DrawContent(null);
				wl("</tr>");
			}
			outdent();
			iwl("</table>");
		}

		private void DrawContent(string style)
		{
			ButtonTextImageAlign align = owner.Alignments.TextImage;
			w("<td id=\"" + id + "_c\" align=\"center\" valign=\"" +
				(align == ButtonTextImageAlign.ImageAboveText ? "bottom" : align == ButtonTextImageAlign.ImageBelowText ? "top" : "middle") +
				"\" style=\"white-space:nowrap;" + style + "\">");
			w(HttpUtility.HtmlEncode(owner.Text));
			w("</td>");
		}

		private string PostBack(ButtonPostBackAction action)
		{
			PostBackOptions options = new PostBackOptions(owner, ((int)action).ToString(CultureInfo.InvariantCulture));
			options.PerformValidation = owner.IsValidationEnabled();
			return owner.Page.ClientScript.GetPostBackEventReference(options, true);
		}

		/// <summary>
		/// Writes the CSS of one state: the style on the table, with its padding, cursor and
		/// background image, the inner border and content shift on the content cell, the border
		/// colour on the edge cells of a rounded table, and the rounding image on the cells of an
		/// image button.
		/// </summary>
		private void Rule(StringBuilder css, string state, Shared.Style style, ButtonAppearance appearance, bool roundedTable, string image)
		{
			StringBuilder str = new StringBuilder();
			if (!style.BackColor.IsEmpty)
				str.Append("background-color:").Append(System.Drawing.ColorTranslator.ToHtml(style.BackColor)).Append(';');
			if (!style.ForeColor.IsEmpty)
				str.Append("color:").Append(System.Drawing.ColorTranslator.ToHtml(style.ForeColor)).Append(';');
			if (!roundedTable && image == null)
				WriteBorder(str, style, null, true);
			WriteFont(str, style.Font);
			RenderUpLevel.WriteRect0(str, style.Padding, "padding:");
			if (style.Cursor != Cursors.NotSet)
				str.Append("cursor:").Append(!owner.Client.IsIE && style.Cursor == Cursors.Hand ? "pointer" : style.Cursor.ToString()).Append(';');
			if (style.BackgroundImage.Length > 3)
				str.Append("background-image:url(").Append(owner.ImagePath(style.BackgroundImage)).Append(");");
			if (style.CustomRules != null)
				str.Append(style.CustomRules).Append(';');
			css.Append("\r\n#").Append(id).Append(state).Append('{').Append(str).Append('}');

			str.Length = 0;
			WriteBorder(str, null, appearance.InnerBorder, true);
			switch (appearance.ContentShift)
			{
				case ButtonContentShiftType.OneStepShift:
				case ButtonContentShiftType.MoveBottomRightFill:
					str.Append("position:relative;top:1px;left:1px;");
					break;
				case ButtonContentShiftType.MoveToLeftTop:
					str.Append("position:relative;top:-1px;left:-1px;");
					break;
			}
			css.Append("\r\n#").Append(id).Append(state).Append(" #").Append(id).Append("_c{").Append(str).Append('}');

			if (roundedTable && !style.BorderColor.IsEmpty)
				css.Append("\r\n#").Append(id).Append(state).Append(" .").Append(id).Append("_e{background-color:").Append(System.Drawing.ColorTranslator.ToHtml(style.BorderColor)).Append(";}");
			if (!roundedTable && !string.IsNullOrEmpty(image))
				css.Append("\r\n#").Append(id).Append(state).Append(" td{background-image:url(").Append(owner.ImagePath(image)).Append(");background-repeat:no-repeat;}");
		}
	}
}
