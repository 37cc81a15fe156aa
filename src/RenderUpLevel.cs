/*
 * Renders the editor's up-level HTML. It writes two hidden fields, then either a lone input or a
 * table that holds the input plus custom and spin button cells, then an optional style block and a
 * client script init call. VisitObjects is the entry point and calls InitStyles first. InitStyles
 * fills the shared fields (bufStyle, buttonStyles, width strings, innerHeight, fixFlags, spacing,
 * defImages, bXP) that DrawInput, the button drawers and WriteStyle read afterwards. DrawImage and
 * DrawInput in turn set buttonImages and dynamicTitle, which RenderScriptMain reads, so the script
 * string has to be built after the cells are drawn.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Security.Permissions;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Renderer that writes markup through the inherited write helpers (w, wl, iw, iwl, indent,
	/// outdent). All per-render state lives in fields that InitStyles and VisitObjects reset on
	/// each pass, so one instance can render the owner repeatedly.
	/// </summary>
	internal class RenderUpLevel : Infragistics.WebUI.Shared.RendererBase
	{
		#region Constants

		/// <summary>
		/// Element kinds. Button, SpinUp and SpinDown (2 to 4) also index buttonImages as value
		/// minus 2, are passed to ImagePath, and are compared against WriteStyle's flag argument.
		/// </summary>
		internal const int	Control		= 0;
		internal const int	Editor		= 1;
		internal const int	Button		= 2;
		internal const int	SpinUp		= 3;
		internal const int	SpinDown	= 4;

		/// <summary>
		/// Suffixes appended to owner.htmlID. TextID names the inner input when buttons exist,
		/// ButtonID names the custom button cell, and SpinUpID and SpinDownID name the two spin
		/// cells.
		/// </summary>
		internal const string	PostID = "_p";
		internal const string	TextID = "_t";
		internal const string	EditorID = "igtxt";
		internal const string	ButtonID = "_b0";
		internal const string	SpinUpID = "_b1";
		internal const string	SpinDownID = "_b2";

		/// <summary>
		/// Indexes into owner.cssStrings. When that array is non-null it replaces the generated
		/// classes: CssControl for the table or lone input, CssEditInTable for the input inside the
		/// table, and the others for the button states.
		/// </summary>
		internal const int	CssControl = 0;
		internal const int	CssNormal = 1;
		internal const int	CssHover = 2;
		internal const int	CssPressed = 3;
		internal const int	CssDisabled = 4;
		internal const int	CssEditInTable = 5;
		
		#endregion Constants
		
		#region Private Variables

		private WebTextEdit				owner;
		/// <summary>
		/// One reusable style object. InitStyles merges the button states into it one after
		/// another, then loads the editor style into it; after InitStyles it is the style that
		/// WriteStyle uses for the table and the input.
		/// </summary>
		private Infragistics.WebUI.Shared.Style			bufStyle	= null;

		/// <summary>
		/// Copied from owner.HasButtons in InitStyles. It chooses the table layout over the bare
		/// input and changes how WriteStyle treats width, height, borders and owner style
		/// attributes.
		/// </summary>
		private bool					hasButtons = false;
		// buttons style strings
		private string					buttonStyleString = null;
		/// <summary>
		/// CSS declaration strings for the hover, pressed and disabled states, plus the normal one
		/// above. Each is produced by WriteStyle with flag 2 and is empty when nothing applies.
		/// AppendStyles turns them into classes named htmlID followed by 0 to 3.
		/// </summary>
		internal string					buttonHoverStyleString = null;
		internal string					buttonPressedStyleString = null;
		internal string					buttonDisabledStyleString = null;
		/// <summary>
		/// HTML color of the button back color. It is set only when owner.isBad is true and no css
		/// strings are used; DrawImage writes it as the triangle table's color and bgcolor.
		/// </summary>
		private string					buttonColorString = string.Empty;
		private string					buttonCss = string.Empty;
		private string					buttonWidthString = null;
		private string					spinButtonWidthString = null;
		/// <summary>
		/// Bit 0x1 means a hover class exists, 0x2 a pressed class and 0x4 a disabled class; all
		/// three are set when cssStrings is used. For example, if only the hover string comes out
		/// non-empty, the value is 1.
		/// </summary>
		private int						buttonStyles = 0;	// flags of already rendered button styles
		/// <summary>
		/// 1 when ButtonStyle.ForeColor is empty, otherwise 0, and doubled to 2 under the XP
		/// preset. Any value above 0 allows default images, and the value is passed to ImagePath.
		/// </summary>
		private int						defImages = 0;		// flags of default images
		/// <summary>
		/// 0x1 means the height could not be used for sizing, 0x2 a percentage width and 0x4 a
		/// percentage height. The value is sent to the client script only when it is non-zero.
		/// </summary>
		private int						fixFlags = 0;		// flags of editor's fixes
		/// <summary>
		/// Height string for the inner input and the spin column. It is null when the height is
		/// empty, too small or in an unsupported unit, and "100%" for a percentage height.
		/// </summary>
		private string					innerHeight = null;

		// spacing between buttons (in pixels)
		internal int					spacing = 0;		// internal - in Padding
		/// <summary>
		/// DrawInput sets this to false at the start of every input render; WriteStyle and
		/// RenderStyleAttributes branch on its value.
		/// </summary>
		private bool					div = false;		// 2.40 - render editor element as a div
		/// <summary>
		/// Tooltip text that still contains "[value]". DrawInput sets it and RenderScriptMain later
		/// sends it under code 99 instead of writing a title attribute.
		/// </summary>
		private string					dynamicTitle;		// 3.10 formatting of title via JS
		/// <summary>
		/// One flag per button (index kind minus 2). VisitObjects clears them before drawing and
		/// DrawImage sets one when it writes an image or triangle. RenderScriptMain uses them to
		/// decide whether default image paths apply.
		/// </summary>
		private bool[]					buttonImages = new bool[3];
		/// <summary>
		/// True when InitStyles applied the WindowsXPBlue preset. It changes border defaults, the
		/// spin width fallback and the triangle shapes chosen in DrawImage.
		/// </summary>
		private bool					bXP = false;

		#endregion Private Variables
		
		#region Properties (internal)

		/// <summary>
		/// Every rendering decision below reads its settings from this owner.
		/// </summary>
		internal RenderUpLevel(WebTextEdit owner)
		{
			this.owner = owner;
		}

		#endregion Properties (internal)

		#region Methods (private)
	
		/// <summary>
		/// Writes the first hidden input under UniqueID with the validator value so that it posts
		/// back and validators can find it. It writes a second hidden input under htmlPostID,
		/// seeded with the character of code 30. Nothing is written in design mode.
		/// </summary>
		private void RenderField() 
		{
			if (owner.IsDesign) 
				return;

			wl();
			w("<input type=\"hidden\" name=\"");
			w(owner.UniqueID);
			w("\" id=\"");
			w(owner.ClientID);
			w("\" value=\"");
            w(WebTextEdit.ToElementValue(owner.GetValidatorValue()));
			wl("\" />"); 

			wl();
			w("<input type=\"hidden\" name=\"");
			string pid = owner.htmlPostID;
			w(pid);
			w("\" id=\"");
			w(pid);
			w("\" value=\"");
			w(((char)30).ToString(CultureInfo.InvariantCulture));
			wl("\" />");
		}

		/// <summary>
		/// Builds try{igedit_init("htmlID",editType,"&lt;main fields&gt;",[&lt;props&gt;]);} and
		/// registers it as a script block keyed "_UniqueID_start". The returned text is written
		/// only when it is longer than one character. No script is produced when owner.JSFile is
		/// null.
		/// </summary>
		private void RenderSpecificJavaScript() 
		{
			if (owner.JSFile == null) 
				return;

			StringBuilder str = new StringBuilder();

			str.Append("try{igedit_init(\"");
			str.Append(owner.htmlID).Append("\",").Append(owner.editType).Append(",\"");

			RenderScriptMain(str);

			str.Append("\",[");
			owner.RenderProps(str);
			str.Append("]");

			// The catch keeps an init failure from raising a page error and only reports it in
			// window.status.
			str.Append(");}catch(e){window.status=\"Can't init editor\";}");

            string javaScript = Infragistics.WebUI.Shared.Util.ClientScript.RegisterScriptBlock(owner, typeof(WebTextEdit), String.Format(CultureInfo.InvariantCulture, "_{0}_start", owner.UniqueID), str, true, 0);
            if( javaScript.Length > 1 )
                iwl(javaScript);
		}

		/// <summary>
		/// Appends a positional, comma-separated list: UniqueID, one field holding all event
		/// handlers, then flags written as '1' or left empty, numbers, and a button-only tail.
		/// Because unset flags still leave an empty slot, every later field keeps a fixed position,
		/// so new fields must not be inserted in the middle.
		/// </summary>
		private void RenderScriptMain(StringBuilder str) 
		{
			str.Append(owner.UniqueID).Append(',');

			string val;
			// Each non-empty handler is added as "<code> <text> " into the same field: codes 10 to
			// 15 for editor events and 0 to 9 for DOM events, with 2 and 6 not used here. For
			// example, Initialize "init" gives "10 init ". The comma after the dynamic title
			// closes this field.
			if ((val = owner.ClientSideEvents.Initialize).Length > 0) 
				FilterQuotComaSpace(str, val, 10); 
			if ((val = owner.ClientSideEvents.ValueChange).Length > 0) 
				FilterQuotComaSpace(str, val, 11); 
			if ((val = owner.ClientSideEvents.TextChanged).Length > 0) 
				FilterQuotComaSpace(str, val, 12); 
			if ((val = owner.ClientSideEvents.InvalidValue).Length > 0) 
				FilterQuotComaSpace(str, val, 13); 
			if ((val = owner.ClientSideEvents.CustomButtonPress).Length > 0) 
				FilterQuotComaSpace(str, val, 14); 
			if ((val = owner.ClientSideEvents.Spin).Length > 0) 
				FilterQuotComaSpace(str, val, 15); 

			if ((val = owner.ClientSideEvents.KeyDown).Length > 0) 
				FilterQuotComaSpace(str, val, 0); 
			if ((val = owner.ClientSideEvents.KeyPress).Length > 0) 
				FilterQuotComaSpace(str, val, 1); 
			if ((val = owner.ClientSideEvents.MouseDown).Length > 0) 
				FilterQuotComaSpace(str, val, 3); 
			if ((val = owner.ClientSideEvents.MouseUp).Length > 0) 
				FilterQuotComaSpace(str, val, 4); 
			if ((val = owner.ClientSideEvents.MouseMove).Length > 0) 
				FilterQuotComaSpace(str, val, 5); 
			if ((val = owner.ClientSideEvents.MouseOut).Length > 0) 
				FilterQuotComaSpace(str, val, 7); 
 			if ((val = owner.ClientSideEvents.Focus).Length > 0) 
 				FilterQuotComaSpace(str, val, 8); 
 			if ((val = owner.ClientSideEvents.Blur).Length > 0) 
 				FilterQuotComaSpace(str, val, 9); 
			// The title template goes under code 99, followed by the literal text under 98. After
			// filtering, that text becomes "Not&nbsp;Set".
			if ((val = dynamicTitle) != null && val.Length > 0) 
			{
				FilterQuotComaSpace(str, val, 99);
				val = "Not Set";
				FilterQuotComaSpace(str, val, 98);
			}

			str.Append(',');
			if (owner.Nullable) 
				str.Append('1');
			str.Append(',');
			if (owner.AutoPostBack) 
				str.Append('1');
			str.Append(',');
			if (owner.IsAutoPostCustomButton()) 
				str.Append('1');
			str.Append(',');
			if (owner.IsAutoPostEnterKey()) 
				str.Append('1');
			str.Append(',');

			str.Append(owner.MaxLength).Append(',');
			
			str.Append(owner.SpinButtons.Delta.ToString(CultureInfo.InvariantCulture)).Append(',');
			if (owner.SpinButtons.SpinOnArrowKeys) 
				str.Append('1');
			str.Append(',');
			if (owner.SpinButtons.SpinOnlyOneField) 
				str.Append('1');
			str.Append(',');

			if (owner.HideEnterKey) 
				str.Append('1');
			str.Append(',');
			str.Append((int)owner.SelectionOnFocus).Append(',');

			// Bit 0x1 is AllowAltPlusDigits. Bit 0x2 means focus was requested (setFocus or
			// FocusOnInitialization) and the editor is enabled. When both hold, the value is 3.
			int tempFlags = owner.AllowAltPlusDigits ? 0x1 : 0;
			if (owner.setFocus || owner.FocusOnInitialization) 
			{
				if (owner.Enabled0) 
					tempFlags |= 0x2;
			}
			str.Append(tempFlags);

			str.Append(',');
			if (owner.SpinWrap) 
				str.Append('1');

			str.Append(',');
			// -1 marks an editor without buttons, which keeps it apart from 0, meaning buttons
			// with no state classes.
			str.Append(hasButtons ? buttonStyles : - 1).Append(',');
			
			// Each of the three buttons adds four fields: either its normal, hover, pressed and
			// disabled image URLs when overrideImages is set, or the four values from
			// RenderTriangleColors.
			if (hasButtons) 
			{
				bool overrideImages = false;
				string hoverUrl = null, pressedUrl = null, disabledUrl = null;
				bool ud;
				
				// image urls
				val = owner.ButtonsAppearance.CustomButtonImageUrl;
				// ud means this button drew something in DrawImage, has no custom URL, and default
				// images are allowed. A URL of three characters or fewer is treated as unset
				// throughout.
				ud = buttonImages[0] && val.Length == 0 && defImages > 0;
				if (val.Length > 3 || ud) 
				{
					hoverUrl = owner.ButtonsAppearance.CustomButtonHoverImageUrl;
					if (hoverUrl.Length > 3) 
					{
						// A state URL equal to the normal URL is sent empty. Only a different URL
						// sets overrideImages and is resolved through ImagePath.
						if (val.Equals(hoverUrl)) 
							hoverUrl = string.Empty;
						else 
						{
							overrideImages = true;
							hoverUrl = owner.ImagePath(hoverUrl);
						}
					}
                    pressedUrl = owner.ButtonsAppearance.CustomButtonPressedImageUrl;
					if (pressedUrl.Length > 3) 
					{
						if (val.Equals(pressedUrl)) 
							pressedUrl = string.Empty;
						else 
						{
							overrideImages = true;
							pressedUrl = owner.ImagePath(pressedUrl);
						}
					}
					disabledUrl = owner.ButtonsAppearance.CustomButtonDisabledImageUrl;
					if (disabledUrl.Length > 3) 
					{
						if (val.Equals(disabledUrl)) 
							disabledUrl = string.Empty;
						else 
						{
							overrideImages = true;
							disabledUrl = owner.ImagePath(disabledUrl);
						}
					}
					else if (disabledUrl.Length == 0) 
					{
						// With no disabled URL but default images in use, ImagePath builds a
						// default disabled path (enabled argument false), which also forces the
						// image fields.
						if (ud) 
						{
							overrideImages = true;
							disabledUrl = owner.ImagePath(disabledUrl, defImages, Button, false);
						}
					}
				}
				
				// With no override, an existing image (URL longer than 3 or ud) passes none=true,
				// giving four empty fields. Triangle colors are sent only for drawn triangles, so
				// a custom URL whose states all match it produces ",,,,".
				if (overrideImages) 
					str.Append(owner.ImagePath(val, defImages, Button, true)).Append(',').
						Append(hoverUrl).Append(',').Append(pressedUrl).Append(',').Append(disabledUrl).Append(',');
				else
					RenderTriangleColors(str, val.Length > 3 ? true : ud);

				overrideImages = false;
				val = owner.SpinButtons.UpperButtonImageUrl;
				ud = buttonImages[1] && val.Length == 0 && defImages > 0;
				if (val.Length > 3 || ud) 
				{
					hoverUrl = owner.SpinButtons.UpperButtonHoverImageUrl;
					if (hoverUrl.Length > 3) 
					{
						if (val.Equals(hoverUrl)) 
							hoverUrl = string.Empty;
						else 
						{
							overrideImages = true;
							hoverUrl = owner.ImagePath(hoverUrl);
						}
					}
					pressedUrl = owner.SpinButtons.UpperButtonPressedImageUrl;
					if (pressedUrl.Length > 3) 
					{
						if (val.Equals(pressedUrl)) 
							pressedUrl = string.Empty;
						else 
						{
							overrideImages = true;
							pressedUrl = owner.ImagePath(pressedUrl);
						}
					}
					disabledUrl = owner.SpinButtons.UpperButtonDisabledImageUrl;
					if (disabledUrl.Length > 3) 
					{
						if (val.Equals(disabledUrl)) 
							disabledUrl = string.Empty;
						else 
						{
							overrideImages = true;
							disabledUrl = owner.ImagePath(disabledUrl);
						}
					}
					else if (disabledUrl.Length == 0) 
					{
						if (ud) 
						{
							overrideImages = true;
							disabledUrl = owner.ImagePath(disabledUrl, defImages, SpinUp, false);
						}
					}
				}
				
				if (overrideImages) 
					str.Append(owner.ImagePath(val, defImages, SpinUp, true)).Append(',').
						Append(hoverUrl).Append(',').Append(pressedUrl).Append(',').Append(disabledUrl).Append(',');
				else
					RenderTriangleColors(str, val.Length > 3 ? true : ud);

				overrideImages = false;
				val = owner.SpinButtons.LowerButtonImageUrl;
				ud = buttonImages[2] && val.Length == 0 && defImages > 0;
				if (val.Length > 3 || ud) 
				{
					hoverUrl = owner.SpinButtons.LowerButtonHoverImageUrl;
					if (hoverUrl.Length > 3) 
					{
						if (val.Equals(hoverUrl)) 
							hoverUrl = string.Empty;
						else 
						{
							overrideImages = true;
							hoverUrl = owner.ImagePath(hoverUrl);
						}
					}
					pressedUrl = owner.SpinButtons.LowerButtonPressedImageUrl;
					if (pressedUrl.Length > 3) 
					{
						if (val.Equals(pressedUrl)) 
							pressedUrl = string.Empty;
						else 
						{
							overrideImages = true;
							pressedUrl = owner.ImagePath(pressedUrl);
						}
					}
					disabledUrl = owner.SpinButtons.LowerButtonDisabledImageUrl;
					if (disabledUrl.Length > 3) 
					{
						if (val.Equals(disabledUrl)) 
							disabledUrl = string.Empty;
						else 
						{
							overrideImages = true;
							disabledUrl = owner.ImagePath(disabledUrl);
						}
					}
					else if (disabledUrl.Length == 0) 
					{
						if (ud) 
						{
							overrideImages = true;
							disabledUrl = owner.ImagePath(disabledUrl, defImages, SpinDown, false);
						}
					}
				}
				
				if (overrideImages) 
					str.Append(owner.ImagePath(val, defImages, SpinDown, true)).Append(',').
						Append(hoverUrl).Append(',').Append(pressedUrl).Append(',').Append(disabledUrl).Append(',');
				else
					RenderTriangleColors(str, val.Length > 3 ? true : ud);

				// SpeedUpRate is sent offset by 3, so a rate of 0 goes out as 3.
				str.Append(owner.SpinButtons.SpeedUpRate + 3).Append(',');
				if (owner.SpinButtons.SpinOnReadOnly) 
					str.Append('1');
				str.Append(',');
				str.Append(owner.SpinButtons.Delay).Append(',');
				if (owner.SpinButtons.EnsureFocus) 
					str.Append('1');

				str.Append(',');
				// Class names for the normal, hover, pressed and disabled states. When cssStrings
				// is set they come from there. Otherwise the generated class htmlID plus digit is
				// used (normal always, the others only when their buttonStyles bit is set), joined
				// with the user's CssClass for that state.
				bool uc = owner.cssStrings != null;
				if (uc) 
					str.Append(owner.cssStrings[CssNormal]);
				else 
				{
					str.Append(owner.htmlID).Append(0);
					if ((val = owner.ButtonsAppearance.ButtonStyle.CssClass).Length > 0) 
						str.Append(' ').Append(val);
				}
				str.Append(',');
				if (uc) 
					str.Append(owner.cssStrings[CssHover]);
                else
                {
                    if ((buttonStyles & 0x1) != 0)
                        str.Append(owner.htmlID).Append(1);
                    if ((val = owner.ButtonsAppearance.ButtonHoverStyle.CssClass).Length > 0)
                    {
                        if ((buttonStyles & 0x1) == 0)
                            str.Append(' ');
                        str.Append(val);
                    }
                }
				str.Append(',');
				if (uc) 
					str.Append(owner.cssStrings[CssPressed]);
				else 
					{			
						if ((buttonStyles & 0x2) != 0) 
							str.Append(owner.htmlID).Append(2);
						if ((val = owner.ButtonsAppearance.ButtonPressedStyle.CssClass).Length > 0) 
						{
							if ((buttonStyles & 0x2) == 0) 
								str.Append(' ');
							str.Append(val);
						}
					}
				str.Append(',');
				if (uc) 
					str.Append(owner.cssStrings[CssDisabled]);
				else 
				{			
					if ((buttonStyles & 0x4) != 0)
						str.Append(owner.htmlID).Append(3);
					if ((val = owner.ButtonsAppearance.ButtonDisabledStyle.CssClass).Length > 0) 
					{
						if ((buttonStyles & 0x4) == 0) 
							str.Append(' ');
						str.Append(val);
					}
				}
				// fixFlags is added as an extra trailing field only when non-zero, so the field
				// count varies between renders.
				if (fixFlags > 0) 
					str.Append(',').Append(fixFlags);
			} // buttons
		}

		/// <summary>
		/// Emits normal, hover, pressed and disabled triangle colors. An unset normal color falls
		/// back to Black for Netscape clients and to SystemColors.ControlText otherwise; an unset
		/// disabled color falls back to Gray. Unset hover and pressed colors give empty fields,
		/// because ColorTranslator.ToHtml returns an empty string for an empty color.
		/// </summary>
		private void RenderTriangleColors(StringBuilder str, bool none) 
		{
			if (none) 
			{
				str.Append(",,,,");
				return;
			}

			Color cN = owner.ButtonsAppearance.ButtonStyle.ForeColor;
			if (cN.IsEmpty) 
				cN = owner.Client.IsNetscape ? Color.Black : SystemColors.ControlText;
			str.Append(System.Drawing.ColorTranslator.ToHtml(cN)).Append(',');
			str.Append(System.Drawing.ColorTranslator.ToHtml(owner.ButtonsAppearance.ButtonHoverStyle.ForeColor)).Append(',');
			str.Append(System.Drawing.ColorTranslator.ToHtml(owner.ButtonsAppearance.ButtonPressedStyle.ForeColor)).Append(',');
			cN = owner.ButtonsAppearance.ButtonDisabledStyle.ForeColor;
			if (cN.IsEmpty) 
				cN = Color.Gray;
			str.Append(System.Drawing.ColorTranslator.ToHtml(cN)).Append(',');
		}

		/// <summary>
		/// Trims the text and turns quotes, commas and spaces into &amp;quot;, &amp;coma; and
		/// &amp;nbsp;, so handler text cannot break the quoted, comma-separated, space-delimited
		/// format. For example, " a,b " becomes "a&amp;coma;b". Text that is blank after trimming
		/// adds nothing, and the same builder is returned.
		/// </summary>
		private StringBuilder FilterQuotComaSpace(StringBuilder str, string val, int prefix) 
		{
			val = val.Trim().Replace("\"", "&quot;").Replace(",", "&coma;").Replace(" ", "&nbsp;");
			if (val.Length > 0) 
				str.Append(prefix).Append(' ').Append(val).Append(' ');
			return str;
		}

		#region Classes

		/// <summary>
		/// Class 0 is always written, even with empty declarations ("{}"); classes 1 to 3 are
		/// written only when their bit is set. With htmlID "e1", the normal class comes out as
		/// .e10{...}.
		/// </summary>
		internal void AppendStyles(StringBuilder str) 
		{
			RenderClass(str, buttonStyleString, 0);
			if ((buttonStyles & 0x1) != 0) 
				RenderClass(str, buttonHoverStyleString, 1);
			if ((buttonStyles & 0x2) != 0) 
				RenderClass(str, buttonPressedStyleString, 2);
			if ((buttonStyles & 0x4) != 0) 
				RenderClass(str, buttonDisabledStyleString, 3);
		}

		private void RenderClass(StringBuilder str, string css, int state) 
		{
			str.Append("\r\n\t.").Append(owner.htmlID).Append(state);
			str.Append('{').Append(css).Append('}');
		}

		/// <summary>
		/// Wraps the classes from AppendStyles in a style element written inline before the editor.
		/// </summary>
		private string RenderStyleClasses() 
		{
			StringBuilder str = new StringBuilder("\n\r<style type=\"text/css\">");
			AppendStyles(str);
			return str.Append("\r\n</style>\r").ToString();
		}

		#endregion Classes
		#endregion Methods (private)
		
		#region Methods (internal)
		/// <summary>
		/// InitStyles must run first because everything after it reads its fields. The class block
		/// is written only when no cssStrings are set, at least one state bit is set, it is not
		/// design mode, and owner.globalCssRendered is false. buttonImages is cleared before
		/// drawing, and the script is built last so it sees this render's buttonImages and
		/// dynamicTitle.
		/// </summary>
		public override void VisitObjects(HtmlTextWriter o)
		{
			InitStyles();

            // Write the style classes only when no css strings are set and there are button styles.
			if (owner.cssStrings == null && buttonStyles > 0 && !owner.IsDesign && !owner.globalCssRendered)
				w(RenderStyleClasses());
			wl();

			RenderField();

			buttonImages[0] = buttonImages[1] = buttonImages[2] = false;

			if (!hasButtons) 
			{
				DrawInput();
				if (!owner.IsDesign) 
					RenderSpecificJavaScript();
				return;
			}			

			// The table takes owner.editorID, the flag-0 style and CssClass or
			// cssStrings[CssControl]. Custom attributes go on the table here, and on the input
			// only in the bare layout.
			iw("<table cellspacing=\"");
			w(spacing.ToString(CultureInfo.InvariantCulture));
			w("\" cellpadding=\"0\" id=\"");
			w(owner.editorID);
			w("\"");
			
			w(" style=\"");
			w(WriteStyle(bufStyle, 0));
			w("\"");

			string cc = owner.cssStrings == null ? owner.CssClass : owner.cssStrings[CssControl];
			if (cc.Length > 0) 
			{
				w(" class=\"");
				w(cc);
				w("\"");
			}

			RenderCustomAttributes();

			wl("");
			indent();
			DrawCells();		
			outdent();
			wl("</tr></table>");	

			if (!owner.IsDesign) 
				RenderSpecificJavaScript();
		}

		/// <summary>
		/// Recomputes all layout state. It resets fields, clamps spacing, and builds the normal,
		/// hover, pressed and disabled strings by merging each state into bufStyle in turn;
		/// bufStyle is not cleared between states. It then sums the button widths, loads the editor
		/// style into bufStyle, and derives the inner input width and height from the buttons,
		/// spacing and borders.
		/// </summary>
		internal void InitStyles() 
		{
			fixFlags = 0;
			innerHeight = null;
			bool useCss = owner.cssStrings != null;
			bool netscape = owner.Client.IsNetscape && !useCss;
			bool defaults = owner.UseBrowserDefaults && !useCss;
			bXP = false;
			// Created once and reused on later renders.
			if (bufStyle == null) 
				bufStyle = new Infragistics.WebUI.Shared.Style(false);
			// The state strings start empty because the later writes append to any text already in
			// them. This reset has to come before the preset call, which receives this renderer.
			buttonStyleString = buttonHoverStyleString = buttonPressedStyleString = buttonDisabledStyleString = buttonWidthString = spinButtonWidthString = string.Empty;

			int buttonsWidth = 0;
			int width = -1;
			// Clamped to 0 to 5 and used as the table cellspacing, as well as being subtracted
			// from the inner sizes. For example, CellSpacing 8 gives 5 and -1 gives 0.
			int extra = owner.CellSpacing;
			if (extra < 0) 
				extra = 0;
			if (extra > 5) 
				extra = 5;
			spacing = extra;
			extra = 0;
			buttonStyles = 0;
			// Default images are allowed only when the button has no explicit fore color.
			defImages = owner.ButtonsAppearance.ButtonStyle.ForeColor.IsEmpty ? 1 : 0;
			hasButtons = owner.HasButtons;

			// The XP preset applies only with browser defaults, outside design mode, for an XP
			// client with buttons. It doubles defImages, so 1 becomes 2 and 0 stays 0.
			if (defaults && !owner.IsDesign && owner.Client.IsXP && hasButtons) 
			{
				StylePresetFromCode.WindowsXPBlue(owner, false, bufStyle, this);
				bXP = true;
				defImages *= 2;
			}

			Unit u;
			string s;
			if (hasButtons) 
			{
				// Under the preset, ButtonStyle is not merged here.
				if (!bXP) 
					bufStyle.Merge(owner.ButtonsAppearance.ButtonStyle, true);
				if (!useCss) 
				{
					// Without css strings the button cells get a 1pt font; with css strings
					// DrawCustomButton and DrawSpinButton write font-size:1px inline instead.
					bufStyle.Font.Size = FontUnit.Point(1);
					// buttonCss follows the enabled state: the normal class when enabled, the
					// disabled class when not.
					buttonCss = owner.Enabled0 ? owner.ButtonsAppearance.ButtonStyle.CssClass : owner.ButtonsAppearance.ButtonDisabledStyle.CssClass;
				} 
				else 
					buttonCss = owner.cssStrings[owner.Enabled0 ? CssNormal : CssDisabled];

				// normal button
				if (defaults && bufStyle.CssClass.Length == 0) 
				{
					// Default raised-button look, used only with browser defaults, no cssStrings
					// and no class. It fills only properties that are still unset, and Netscape
					// clients get solid borders and other colors.
					if (bufStyle.BackColor.IsEmpty) 
						bufStyle.BackColor = SystemColors.Control;
					if (bufStyle.BorderWidth.IsEmpty) 
						bufStyle.BorderWidth = Unit.Pixel(2);
					if (bufStyle.BorderStyle == BorderStyle.NotSet) 
					{
						bufStyle.BorderStyle = netscape ? BorderStyle.Solid : BorderStyle.Outset;
						if (!netscape) 
						{
							if (bufStyle.BorderDetails.StyleBottom == BorderStyle.NotSet) 
								bufStyle.BorderDetails.StyleBottom = BorderStyle.Ridge;
							if (bufStyle.BorderDetails.StyleRight == BorderStyle.NotSet) 
								bufStyle.BorderDetails.StyleRight = BorderStyle.Ridge;
						}
					}
					if (bufStyle.BorderColor.IsEmpty) 
					{
						bufStyle.BorderColor = netscape ? Color.FromArgb(0xF0F0F0) : Color.White;
						if (bufStyle.BorderDetails.ColorBottom.IsEmpty) 
							bufStyle.BorderDetails.ColorBottom = netscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
						if (bufStyle.BorderDetails.ColorRight.IsEmpty) 
							bufStyle.BorderDetails.ColorRight = netscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
					}
				}
				// For isBad owners the back color is forced to a value and kept as a string for
				// DrawImage.
				if (!useCss && owner.isBad) 
				{
					if (bufStyle.BackColor.IsEmpty) 
						bufStyle.BackColor = SystemColors.Control;
					buttonColorString = System.Drawing.ColorTranslator.ToHtml(bufStyle.BackColor);
				}

				// width of custom button
				u = bufStyle.Width;
				// Custom button width: empty gives 15 with css or 12 without, and pixel gives its
				// value. Any other unit gives 14 for the total while keeping the original unit.
				// For example, an empty width with a 2px border on each side and spacing 1 gives 4
				// + 12 + 1 = 17 added to buttonsWidth and width="12px".
				if (owner.ButtonsAppearance.CustomButtonDisplay != ButtonDisplay.None) 
				{
					extra = 0;
					if (u.IsEmpty) 
						width = useCss ? 15 : 12;
					else if (u.Type == UnitType.Pixel) 
						width = (int)u.Value;
					if (width >= 0) 
					{
						extra = GetWidthOfBorder(bufStyle, true);
						if (useCss && extra == 0) 
							extra = 2;
						u = Unit.Pixel(width + (netscape ? extra : 0));
					} 
					else 
						width = 14;
					buttonsWidth += extra + width + spacing;
					buttonWidthString = " width=\"" + u.ToString(CultureInfo.InvariantCulture) + "\"";
				}

				// width of spin buttons
				if (owner.SpinButtons.Display != ButtonDisplay.None) 
				{
					// Spin width: SpinButtons.Width, else 15px under XP, else the button style
					// width. Empty gives 17 with css or 15, and a unit other than pixel counts as
					// 15. With nothing set and no css or XP, 15 + spacing is added.
					u = owner.SpinButtons.Width;
					width = -1;
					if (u.IsEmpty) 
						u = bXP ? Unit.Pixel(15) : bufStyle.Width;
					if (u.IsEmpty) 
						width = useCss ? 17 : 15;
					else if (u.Type == UnitType.Pixel) 
						width = (int)u.Value;
					if (width >= 0) 
						u = Unit.Pixel(width);
					else 
						width = 15;
					buttonsWidth += width + spacing;
					spinButtonWidthString = " width=\"" + u.ToString(CultureInfo.InvariantCulture) + "\"";
				}

				// With cssStrings nothing is written and all three bits are set, so the button
				// drawers take the class branch and use only the cssStrings classes.
				if (!useCss) 
					buttonStyleString = WriteStyle(bufStyle, 2);

				if (useCss) 
					buttonStyles |= 0x7;
				else 
				{
					// hover button
					bufStyle.Merge(owner.ButtonsAppearance.ButtonHoverStyle, true);
					// Hover and pressed strings carry no font size, while the disabled state sets
					// 1pt again below.
					if (!bufStyle.Font.Size.IsEmpty) 
						bufStyle.Font.Size = FontUnit.Empty;
					if (defaults && bufStyle.CssClass.Length == 0 && !bXP) 
					{
						if (bufStyle.BorderStyle == BorderStyle.NotSet) 
						{
							bufStyle.BorderStyle = netscape ? BorderStyle.Solid : BorderStyle.Outset;
							if (!netscape) 
							{
								if (bufStyle.BorderDetails.StyleBottom == BorderStyle.NotSet) 
									bufStyle.BorderDetails.StyleBottom = BorderStyle.Ridge;
								if (bufStyle.BorderDetails.StyleRight == BorderStyle.NotSet) 
									bufStyle.BorderDetails.StyleRight = BorderStyle.Ridge;
							}
						}
						if (bufStyle.BorderColor.IsEmpty) 
						{
							bufStyle.BorderColor = netscape ? Color.FromArgb(0xF0F0F0) : Color.White;
							if (bufStyle.BorderDetails.ColorBottom.IsEmpty) 
								bufStyle.BorderDetails.ColorBottom = netscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
							if (bufStyle.BorderDetails.ColorRight.IsEmpty) 
								bufStyle.BorderDetails.ColorRight = netscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
						}
					}
					s = WriteStyle(bufStyle, 2);
					// Appends to any text already in the string and sets the hover bit only if the
					// result is non-empty.
					buttonHoverStyleString = buttonHoverStyleString.Length == 0 ? s : buttonHoverStyleString + s;
					if (buttonHoverStyleString.Length > 0) 
						buttonStyles |= 0x1;

					// pressed button
					bufStyle.Merge(owner.ButtonsAppearance.ButtonPressedStyle, true);
					if (!bufStyle.Font.Size.IsEmpty) 
						bufStyle.Font.Size = FontUnit.Empty;
					if (defaults && bufStyle.CssClass.Length == 0 && !bXP) 
					{
						if (bufStyle.BorderStyle == BorderStyle.NotSet) 
						{
							// The pressed state defaults to Inset rather than Outset, and Netscape
							// clients get top and left colors instead of bottom and right.
							bufStyle.BorderStyle = netscape ? BorderStyle.Solid : BorderStyle.Inset;
							if (!netscape) 
							{
								if (bufStyle.BorderDetails.StyleBottom == BorderStyle.NotSet) 
									bufStyle.BorderDetails.StyleBottom = BorderStyle.Ridge;
								if (bufStyle.BorderDetails.StyleRight == BorderStyle.NotSet) 
									bufStyle.BorderDetails.StyleRight = BorderStyle.Ridge;
							}
						}
						if (bufStyle.BorderColor.IsEmpty) 
						{
							bufStyle.BorderColor = netscape ? Color.FromArgb(0xF0F0F0) : Color.White;
							if (netscape) 
							{
								if (bufStyle.BorderDetails.ColorTop.IsEmpty) 
									bufStyle.BorderDetails.ColorTop = Color.FromArgb(0x787878);
								if (bufStyle.BorderDetails.ColorLeft.IsEmpty) 
									bufStyle.BorderDetails.ColorLeft = Color.FromArgb(0x787878);
							}
						}
					}
					s = WriteStyle(bufStyle, 2);
					buttonPressedStyleString = buttonPressedStyleString.Length == 0 ? s : buttonPressedStyleString + s;
					if (buttonPressedStyleString.Length > 0) 
						buttonStyles |= 0x2;

					// disabled button
					bufStyle.Merge(owner.ButtonsAppearance.ButtonDisabledStyle, true);
					// The disabled cell, like the normal cell, keeps the 1pt font.
					bufStyle.Font.Size = FontUnit.Point(1);
					if (defaults && bufStyle.CssClass.Length == 0 && !bXP) 
					{
						if (bufStyle.BorderStyle == BorderStyle.NotSet) 
						{
							bufStyle.BorderStyle = netscape ? BorderStyle.Solid : BorderStyle.Outset;
							if (!netscape) 
							{
								if (bufStyle.BorderDetails.StyleBottom == BorderStyle.NotSet) 
									bufStyle.BorderDetails.StyleBottom = BorderStyle.Ridge;
								if (bufStyle.BorderDetails.StyleRight == BorderStyle.NotSet) 
									bufStyle.BorderDetails.StyleRight = BorderStyle.Ridge;
							}
						}
						if (bufStyle.BorderColor.IsEmpty) 
						{
							bufStyle.BorderColor = netscape ? Color.FromArgb(0xF0F0F0) : Color.White;
							if (bufStyle.BorderDetails.ColorBottom.IsEmpty) 
								bufStyle.BorderDetails.ColorBottom = netscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
							if (bufStyle.BorderDetails.ColorRight.IsEmpty) 
								bufStyle.BorderDetails.ColorRight = netscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
						}
					}
					s = WriteStyle(bufStyle, 2);
					buttonDisabledStyleString = buttonDisabledStyleString.Length == 0 ? s : buttonDisabledStyleString + s;
					if (buttonDisabledStyleString.Length > 0) 
						buttonStyles |= 0x4;
				}
			}

			// From here on bufStyle describes the editor itself; with no buttons no inner sizing
			// is needed.
			owner.CopyToStyle(bufStyle);
			if (!hasButtons) 
				return;

			// The XP preset gives the table a thin solid border in
			// StylePresetFromCode.XPBorderColor unless one is set.
			if (bXP) 
			{
				if (bufStyle.BorderWidth.IsEmpty) 
					bufStyle.BorderWidth = Unit.Pixel(1);
				if (bufStyle.BorderStyle == BorderStyle.NotSet) 
					bufStyle.BorderStyle = BorderStyle.Solid;
				if (bufStyle.BorderColor.IsEmpty) 
					bufStyle.BorderColor = StylePresetFromCode.XPBorderColor;
			}

			// Default sunken border around the whole table, applied only with browser defaults, no
			// class and no per-side border details. Opera clients get ridge and groove variants.
			if (defaults && bufStyle.CssClass.Length == 0 && bufStyle.BorderDetails.IsEmpty()) 
			{
				if (bufStyle.BorderWidth.IsEmpty) 
					bufStyle.BorderWidth = Unit.Pixel(2);
				if (bufStyle.BorderStyle == BorderStyle.NotSet) 
				{
					bufStyle.BorderStyle = netscape ? BorderStyle.Solid : owner.Client.IsOpera ? BorderStyle.Ridge : BorderStyle.Inset;
					if (!netscape) 
					{
						bufStyle.BorderDetails.StyleTop = owner.Client.IsOpera ? BorderStyle.Groove : BorderStyle.Ridge;
						bufStyle.BorderDetails.StyleLeft = owner.Client.IsOpera ? BorderStyle.Groove : BorderStyle.Ridge;
					}
				}
				if (bufStyle.BorderColor.IsEmpty) 
				{
					if (owner.Client.IsOpera) 
						bufStyle.BorderColor = Color.FromArgb(0xF0F0FE);
					else 
					{
						bufStyle.BorderColor = netscape ? Color.FromArgb(0xF0F0F0) : Color.White;
						bufStyle.BorderDetails.ColorTop = netscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
						bufStyle.BorderDetails.ColorLeft = netscape ? Color.FromArgb(0x787878) : Color.FromArgb(0xA0A0A0);
					}
				}
			}

			// width of inner editor
			u = bufStyle.Width;
			// Without a width, class or css strings the editor defaults to 100px. In pixels, the
			// inner width is the total minus buttonsWidth, twice the spacing and the horizontal
			// border (assumed 2 with css strings), clamped at 0. For example, 100 - 17 - 2 = 81,
			// minus a 4px border gives 77px.
			if (u.IsEmpty && bufStyle.CssClass.Length == 0 && !useCss) 
				bufStyle.Width = u = Unit.Pixel(100);
			if (!u.IsEmpty) 
			{
				if (u.Type == UnitType.Pixel) 
				{
					if ((width = (int)u.Value - buttonsWidth - spacing * 2) > 0) 
					{
						int border = GetWidthOfBorder(bufStyle, true);
						if (border == 0 && useCss) 
							border = 2;
						width -= border;
					}
					bufStyle.Width = Unit.Pixel(width < 0 ? 0 : width);
				} 
				else if (u.Type == UnitType.Percentage) 
					fixFlags |= 0x2;
			}

			// height of inner editor
			u = bufStyle.Height;
			// A percentage height makes the inner parts "100%" and sets flag 0x4.
			bool pixel = u.Type == UnitType.Pixel;
			int height = (int)u.Value;
			if (u.Type == UnitType.Percentage) 
			{
				innerHeight = "100%";
				fixFlags |= 0x4;
				return;
			}
			// An empty height, one under 2, or a unit other than pixel or point sets flag 0x1 and
			// leaves innerHeight null, so DrawSpinButtons falls back to "100%".
			if (u.IsEmpty || height < 2 || (!pixel && u.Type != UnitType.Point)) 
			{
				fixFlags |= 0x1;
				return;
			}
			// The vertical border plus twice the spacing is subtracted, scaled by 2/3 for points,
			// with a minimum of 1. For example, 22px with a 2px border and spacing 1 gives extra 6
			// and "16px"; 18pt gives extra 4 and "14pt".
			extra = GetWidthOfBorder(bufStyle, false) + spacing * 2;
			if (!pixel) 
				extra = extra * 2 / 3;
			if (extra > 1) 
			{
				if ((height -= extra) < 1) 
					height = 1;
				u = pixel ? Unit.Pixel(height) : Unit.Point(height);
			}
			innerHeight = u.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Sums left and right widths (horiz) or top and bottom widths, each side falling back to
		/// BorderWidth and an empty side counting 0. Values are cast to int whatever their unit.
		/// For example, BorderWidth 2px with WidthLeft 1px gives 1 + 2 = 3.
		/// </summary>
		private int GetWidthOfBorder(Infragistics.WebUI.Shared.Style style, bool horiz) 
		{
			int width = 0;
			Unit all = style.BorderWidth;
			Unit u = horiz ? style.BorderDetails.WidthLeft : style.BorderDetails.WidthTop;
			if (u.IsEmpty) 
				u = all;
			if (!u.IsEmpty) 
				width = (int)u.Value;
			u = horiz ? style.BorderDetails.WidthRight : style.BorderDetails.WidthBottom;
			if (u.IsEmpty) 
				u = all;
			if (!u.IsEmpty) 
				width += (int)u.Value;
			return width;
		}

		/// <summary>
		/// Writes the text or password input, wrapped in a td when buttons exist. It uses the
		/// flag-1 style and the class from bufStyle or cssStrings, then writes value, title and
		/// alt, id, maxlength, readonly, disabled, tabindex, accesskey and, in the bare layout
		/// only, custom attributes.
		/// </summary>
		private void DrawInput() 
		{
			div = false;

			if (!div) 
				iw(hasButtons ? "<td valign=\"top\"><input " : "<input ");
			w(owner.PasswordMode ? "type=\"password\"" : "type=\"text\"");

			w(" style=\"");
			w(WriteStyle(bufStyle, 1));
			w("\"");

			string css = null;
			if (owner.cssStrings == null) 
				css = bufStyle.CssClass;
			else 
				css = owner.cssStrings[hasButtons ? CssEditInTable : CssControl];

			if (css.Length > 0) 
			{
				w(" class=\"");
				w(css);
				w("\"");
			}

			// An empty client text writes no value attribute.
			string val = WebTextEdit.ToElementValue(owner.GetClientText());
			if (val.Length > 0) 
			{
				w(" value=\"");
				w(val);
				w("\"");
			}

			val = owner.ToolTip;
			// 508
			if (val.Length > 0 || owner.Section508Compliant) 
			{
				// Under Section508Compliant an empty tooltip becomes the "[type]" template.
				if (val.Length == 0)
				{
					val = "[type]";
				}
				// Walks up to the first base type whose namespace has the prefix tested here and
				// drops "Web" from its name to build the resource key. For example,
				// WebDateTimeEdit gives key LD_EditorTypeForToolTip_DateTimeEdit, or "DateTime
				// field" if the resource is missing.
				if (val.IndexOf("[type]") >= 0) 
				{
					Type otype = owner.GetType();
					while (otype != typeof(Object) && !otype.Namespace.StartsWith("Infragistics"))
						otype = otype.BaseType;
					string tType = otype.Name.Replace("Web", "");
					string tDoc;
					try
					{
						tDoc = SR.GetString(String.Format(CultureInfo.InvariantCulture, "LD_EditorTypeForToolTip_{0}", tType));
					}
					catch (System.Resources.MissingManifestResourceException)
					{
						tDoc = tType.Replace("Edit", " field");
					}
					val = val.Replace("[type]", tDoc);
				}
				// Titles containing "[value]" are left to the client: no title attribute is
				// written, and the template reaches RenderScriptMain, which runs later in
				// VisitObjects.
				if (val.IndexOf("[value]") >= 0) 
					dynamicTitle = val; // title is formatted on the client
				else 
				{
					val = WebTextEdit.ToElementValue(val);
					w(" title=\"");
					w(val);
					w("\"");

					if (owner.Section508Compliant) 
					{
						w(" alt=\"");
						w(val);
						w("\"");
					}
				}
			}

			w(" id=\"");
			// Inside the table the input id is htmlID plus TextID, because editorID already names
			// the table.
			if (hasButtons) 
			{
				w(owner.htmlID);
				w(TextID);
			} 
			else
				w(owner.editorID);
			w("\"");

			int i = owner.MaxLength;
			if (i > 0) 
			{
				w(" maxlength=\"");
				w(i.ToString(CultureInfo.InvariantCulture));
				w("\"");
			}

			if (owner.ReadOnly) 
				w(" readonly=\"true\"");

			if (!owner.Enabled0) 
				w(" disabled=\"true\"");

			if (owner.TabIndex != 0) 
			{
				w(" tabindex=\"");
				w(owner.TabIndex.ToString(CultureInfo.InvariantCulture));
				w("\"");
			}

			val = owner.AccessKey;
			if (val.Length > 0) 
			{
				w(" accesskey=\"");
				w(val);
				w("\"");
			}

			// With buttons, the custom attributes were already written on the table.
			if (!hasButtons) 
				RenderCustomAttributes();
			
			wl(hasButtons ? " /></td>" : " />"); 

			if (div) 
				wl("</div>");
		}

		/// <summary>
		/// Writes the custom button td with id htmlID plus ButtonID, its width, tooltip and image.
		/// </summary>
		private void DrawCustomButton() 
		{
			iw("<td align=\"center\" valign=\"middle\"");
			// Inline styles are used when no state classes exist, and in design mode, where
			// VisitObjects writes no class block. The disabled string is used only when the editor
			// is disabled and that string is not empty.
			if (buttonStyles == 0 || owner.IsDesign) 
			{
				w(" style=\"");
				w(owner.Enabled0 || buttonDisabledStyleString.Length == 0 ? buttonStyleString : buttonDisabledStyleString);
				if (owner.cssStrings != null) 
					w("font-size:1px;");
				w("\"");
				if (buttonCss.Length > 0) 
				{
					w(" class=\"");
					w(buttonCss);
					w("\"");
				}
			} 
			else 
			{
				w(" class=\"");
				if (owner.cssStrings == null) 
				{
					w(owner.htmlID);
					w(owner.Enabled0 || (buttonStyles & 0x4) == 0 ? "0" : "3");	// normal or disabled
				}
				if (buttonCss.Length > 0) 
				{
					if (owner.cssStrings == null) 
						w(" ");
					w(buttonCss);
				}
				w("\"");
				if (owner.cssStrings != null) 
					w(" style=\"font-size:1px;\"");
			}

			w(" id=\"");
			w(owner.htmlID);	
			w(ButtonID);
			w("\"");

			w(buttonWidthString);
	
			// An empty tooltip under Section508Compliant falls back to the resource text, or
			// "Action Button" when the resource is missing. The title is also passed to DrawImage.
			string title = owner.ButtonsAppearance.CustomButtonTooltip;
			if (title.Length > 0 || owner.Section508Compliant) 
			{
				if (title.Length == 0) 
				{
					try
					{
						title = SR.GetString("Section508Compliant_CustomButton");
					}
					catch (System.Resources.MissingManifestResourceException)
					{
						title = "Action Button";
					}
				}
				title= WebTextEdit.ToElementValue(title);
				w(" title=\"");
				w(title);
				w("\"");
				if (owner.Section508Compliant) 
				{
					w(" alt=\"");
					w("\"");
				}
			}
			w(">");

			DrawImage(Button, title);

			iwl("");
		}	

		/// <summary>
		/// Writes a td holding a nested two-row table for the up and down buttons. Both the td and
		/// the table get innerHeight (or "100%") and spinButtonWidthString.
		/// </summary>
		private void DrawSpinButtons() 
		{
			string h = innerHeight;
			if (h == null) 
				h = "100%";
			iw("<td");

			if (h != null) 
			{
				w(" height=\"");
				w(h);
				w("\"");
			}
			w(spinButtonWidthString);

			w("><table cellspacing=\"0\" cellpadding=\"0\" border=\"0\"");
			if (h != null) 
			{
				w(" height=\"");
				w(h);
				w("\"");
			}
			w(spinButtonWidthString);
			w("");
			indent();

			DrawSpinButton(SpinUp);

			outdent();
			iw("");
			indent();

			DrawSpinButton(SpinDown);

			outdent();
			iw("</tr></table></td>");
			wl();
		}	

		/// <summary>
		/// Uses the same inline-style or class choice as DrawCustomButton; upDown selects the id,
		/// the tooltip and its resource fallback.
		/// </summary>
		private void DrawSpinButton(int upDown) 
		{
			wl();
			iw("<td align=\"center\" valign=\"middle\"");
			if (buttonStyles == 0 || owner.IsDesign) 
			{
				w(" style=\"");
				w(owner.Enabled0 || buttonDisabledStyleString.Length == 0 ? buttonStyleString : buttonDisabledStyleString);
				if (owner.cssStrings != null) 
					w("font-size:1px;");
				w("\"");
				if (buttonCss.Length > 0) 
				{
					w(" class=\"");
					w(buttonCss);
					w("\"");
				}
			} 
			else 
			{
				w(" class=\"");
				if (owner.cssStrings == null) 
				{
					w(owner.htmlID);
					w(owner.Enabled0 || (buttonStyles & 0x4) == 0 ? "0" : "3"); // normal or disabled
				}
				if (buttonCss.Length > 0) 
				{
					if (owner.cssStrings == null) 
						w(" ");
					w(buttonCss);
				}
				w("\"");

				if (owner.cssStrings != null) 
					w(" style=\"font-size:1px;\"");
			}
			w(" id=\"");
			w(owner.htmlID);	
			w(upDown == SpinUp ? SpinUpID : SpinDownID); // "_b1" and "_b2"
			w("\"");

            string title = upDown == SpinDown ? owner.SpinButtons.LowerButtonTooltip : owner.SpinButtons.UpperButtonTooltip;
			if (title.Length > 0 || owner.Section508Compliant) 
			{
				if (title.Length == 0) 
				{
					try 
					{
						title = SR.GetString(upDown == SpinDown ? "Section508Compliant_SpinDown" : "Section508Compliant_SpinUp");
					}
					catch (System.Resources.MissingManifestResourceException)
					{
						title = upDown == SpinDown ? "Spin Down" : "Spin Up";
					}
				}
				title = WebTextEdit.ToElementValue(title);

				w(" title=\"");
				w(title);
				w("\"");
				if (owner.Section508Compliant) 
				{
					w(" alt=\"\"");
				}
			}
			w(">");

			DrawImage(upDown, title);

			iw("");
			wl();
		}

		/// <summary>
		/// Chooses what goes into a button cell: an IMG, a triangle built from table cells, or
		/// nothing. It sets the matching buttonImages flag whenever an image or triangle is drawn.
		/// </summary>
		private void DrawImage(int but, string title) 
		{
			string c = string.Empty;
			int def = (int)(but == Button ? owner.ButtonsAppearance.CustomButtonDefaultTriangleImages : owner.SpinButtons.DefaultTriangleImages);

			// A disabled editor prefers the disabled image URL and falls back to the normal URL
			// when that is empty.
			if (!owner.Enabled0) 
			{
				switch (but) 
				{
					case Button: c = owner.ButtonsAppearance.CustomButtonDisabledImageUrl; break;
					case SpinUp: c = owner.SpinButtons.UpperButtonDisabledImageUrl; break;
					case SpinDown: c = owner.SpinButtons.LowerButtonDisabledImageUrl; break;
				}
			}
			if (c.Length == 0) 
			{
				switch (but) 
				{
					case Button: c = owner.ButtonsAppearance.CustomButtonImageUrl; break;
					case SpinUp: c = owner.SpinButtons.UpperButtonImageUrl; break;
					case SpinDown: c = owner.SpinButtons.LowerButtonImageUrl; break;
				}
			}
			// An image is written when a URL longer than 3 exists, or when default triangles are
			// on with no URL and defaults allowed. ImagePath receives the enabled state so it can
			// pick a disabled default.
			if (c.Length > 3 || (def != 0 && c.Length == 0 && defImages > 0)) 
			{
				buttonImages[but - 2] = true;
				w("<IMG src=\"");
				w(owner.ImagePath(c, defImages, but, owner.Enabled0));
				w("\" border=\"0\" align=\"middle\"");
				if (owner.ButtonsAppearance.StretchedImages) 
					w(" style=\"width:100%;height:100%;\"");
				if (title.Length > 0) 
				{
					w(" title=\"");
					w(WebTextEdit.ToElementValue(title));
					w("\"");
				}
				// 508
				if (owner.Section508Compliant) 
				{
					w(" alt=\"\"");
				}
				wl(" />");
				return;
			}

			// Under XP, setting 4 on the custom button becomes shape 8 and setting 3 on a spin
			// button becomes shape 9.
			if (bXP) 
			{
				if (but == Button) 
				{
					if (def == 4) 
						def = 8;
				} 
				else 
				{
					if (def == 3) 
						def = 9;
				}
			}

			// Safari gets no triangles
			if (owner.Client.IsSafari) 
				def = 0;

			if (def == 0) 
			{
				wl("");
				return;
			}
			buttonImages[but - 2] = true;

			// Uses the same color fallbacks as RenderTriangleColors, chosen by the enabled state.
			Color cc = owner.Enabled0 ? owner.ButtonsAppearance.ButtonStyle.ForeColor : owner.ButtonsAppearance.ButtonDisabledStyle.ForeColor;
			if (cc.IsEmpty) 
			{
                if ( !owner.Enabled0 )
                    cc = Color.Gray;
                else
                    cc = owner.Client.IsNetscape ? Color.Black : SystemColors.ControlText;
			}
			c = System.Drawing.ColorTranslator.ToHtml(cc);

			// Triangles with tables
			wl();
			indent();
			iw("<table cellSpacing=\"0\" cellPadding=\"0\" style=\"font-family:arial;font-size:1px;line-height:0;cursor:");
			// NotSet becomes Default, and Hand is written as "pointer" for clients other than IE.
			Shared.Cursors cursor = owner.ButtonsAppearance.ButtonStyle.Cursor;
			if (cursor == Shared.Cursors.NotSet) cursor = Shared.Cursors.Default;
			w(!owner.Client.IsIE && cursor == Shared.Cursors.Hand ? "pointer" : cursor.ToString());
			w(";");
			
			if (owner.isBad) 
			{
				w("color:");
				w(buttonColorString);
				w(";");
			}
			w("\"");
			if (owner.isBad) 
			{
				w(" bgcolor=\"");
				w(buttonColorString);
				w("\"");
			}
			wl(">");
			StringBuilder tb = new StringBuilder("<td bgcolor=\"");
			tb.Append(c).Append("\"");
			if (owner.isBad) 
			{
				tb.Append(" style=\"color:").Append(c).Append("\"");
			}
			// 8 uses DrawArrow, 9 uses DrawArrowSmall, and any other value above 7 uses
			// DrawArrowSmallest.
			if (def > 7) 
			{
				if (def == 8) 
					DrawArrow(tb.ToString(), but == SpinUp, owner.isBad);
				else if (def == 9) 
					DrawArrowSmall(tb.ToString(), but == SpinUp, owner.isBad);
				else 
					DrawArrowSmallest(tb.ToString(), but == SpinUp, owner.isBad);
			} 
			else 
			{
				// Every cell of the grid is either the colored cell c or the blank cell back.
				// isBad owners get an "A" filler instead of &nbsp;.
				tb.Append(">").Append(owner.isBad ? "A" : "&nbsp;").Append("</td>");
				c = tb.ToString();
				string back = owner.isBad ? "<td>A</td>" : "<td>&nbsp;</td>";
				// After decrementing, def + 1 rows of 2*def + 1 cells are drawn. For example,
				// setting 3 gives 3 rows of 5 cells, colored 5, 3, 1 from top for SpinDown and the
				// custom button, and 1, 3, 5 for SpinUp.
				def--;
				for (int i = 0; i <= def; i++) 
				{
					iw("<tr>");
					for (int j = 0; j <= (def * 2); j++) 
					{
						if (j <= def) 
						{
							if (but == SpinUp) 
								w(j + i < def ? back : c);
							else
								w(j < i ? back : c);
						} 
						else 
						{
							if (but == SpinUp) 
								w(j > i + def ? back : c);
							else
								w(j + i > def + def ? back : c);
						}
					}
					wl();
				}
			}
			iwl("</table>");
			outdent();
		}	

		/// <summary>
		/// Writes a fixed six-row cell pattern, where img is an open colored td tag. For the up
		/// button the loop emits the same rows in reverse order.
		/// </summary>
		private void DrawArrow(string img, bool up, bool bad) 
		{		
			for (int i = 0; i < 6; i++) 
			{
				switch (up ? 5-i : i) 
				{
					case 0:
						iw(bad ? "<tr><td>A</td>" : "<tr><td>&nbsp;</td>");
						w(img);
						w(bad ? ">A</td><td>A</td><td>A</td><td>A</td><td>A</td><td>A</td>" : ">&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
						w(img);
						wl(bad ? ">A</td><td>A</td></tr>" : ">&nbsp;</td><td>&nbsp;</td></tr>");
						break;
					case 1:
						iw("<tr>");
						w(img);
						w(bad ? " colspan=\"3\">Aaa</td><td colspan=\"3\">A</td>" : " colspan=\"3\">&nbsp;</td><td colspan=\"3\">&nbsp;</td>");
						w(img);
						wl(bad ? " colspan=\"3\">Aaa</td></tr>" : " colspan=\"3\">&nbsp;</td></tr>");
						break;
					case 2:
						iw(bad ? "<tr><td>A</td>" : "<tr><td>&nbsp;</td>");
						w(img);
						w(bad ? " colspan=\"3\">Aaa</td><td>A</td>" : " colspan=\"3\">&nbsp;</td><td>&nbsp;</td>");
						w(img);
						wl(bad ? " colspan=\"3\">Aaa</td><td>A</td></tr>" : " colspan=\"3\">&nbsp;</td><td>&nbsp;</td></tr>");
						break;
					case 3:
						iw(bad ? "<tr><td colspan=\"2\">Aa</td>" : "<tr><td colspan=\"2\">&nbsp;</td>");
						w(img);
						wl(bad ? " colspan=\"5\">Aaaaa</td><td colspan=\"2\">Aa</td></tr>" : " colspan=\"5\">&nbsp;</td><td colspan=\"2\">&nbsp;</td></tr>");
						break;
					case 4:
						iw(bad ? "<tr><td colspan=\"3\">Aaa</td>" : "<tr><td colspan=\"3\">&nbsp;</td>");
						w(img);
						wl(bad ? " colspan=\"3\">Aaa</td><td colspan=\"3\">Aaa</td></tr>" : " colspan=\"3\">&nbsp;</td><td colspan=\"3\">&nbsp;</td></tr>");
						break;
					case 5:
						iw(bad ? "<tr><td>A</td><td>A</td><td>A</td><td>A</td>" : "<tr><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
						w(img);
						wl(bad ? ">A</td><td>A</td><td>A</td><td>A</td><td>A</td></tr>" : ">&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
						break;
				}
			}
		}

		/// <summary>
		/// A four-row version of DrawArrow, reversed for the up button.
		/// </summary>
		private void DrawArrowSmall(string img, bool up, bool bad) 
		{		
			for (int i = 0; i < 4; i++) 
			{
				switch (up ? 3-i : i) 
				{
					case 0:
						iw("<tr>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(bad ? "<td>A</td>" : "<td>&nbsp;</td>");
						iw(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(img);
						wl(bad ? ">A</td>" : ">&nbsp;</td></tr>");
						break;
					case 1:
						iw("<tr>");
						w(bad ? "<td>A</td>" : "<td>&nbsp;</td>");
						w(img);
						w(bad ? " colspan=\"5\">Aaaaa</td>" : " colspan=\"5\">&nbsp;</td>");
						wl(bad ? "<td>A</td></tr>" : "<td>&nbsp;</td></tr>");
						break;
					case 2:
						iw(bad ? "<tr><td colspan=\"2\">Aa</td>" : "<tr><td colspan=\"2\">&nbsp;</td>");
						w(img);
						w(bad ? " colspan=\"3\">Aaa</td>" : " colspan=\"3\">&nbsp;</td>");
						wl(bad ? "<td colspan=\"2\">Aa</td></tr>" : "<td colspan=\"2\">&nbsp;</td></tr>");
						break;
					case 3:
						iw(bad ? "<tr><td>A</td><td>A</td><td>A</td>" : "<tr><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
						w(img);
						wl(bad ? ">A</td><td>A</td><td>A</td><td>A</td></tr>" : ">&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
						break;
				}
			}
		}

		/// <summary>
		/// A three-row version of DrawArrow, reversed for the up button.
		/// </summary>
		private void DrawArrowSmallest(string img, bool up, bool bad) 
		{		
			for (int i = 0; i < 3; i++) 
			{
				switch (up ? 2-i : i) 
				{
					case 0:
						iw("<tr>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(bad ? "<td>A</td>" : "<td>&nbsp;</td>");
						w(img);
						w(bad ? ">A</td>" : ">&nbsp;</td>");
						w(img);
						wl(bad ? ">A</td>" : ">&nbsp;</td></tr>");
						break;
					case 1:
						iw("<tr>");
						w(bad ? "<td>A</td>" : "<td>&nbsp;</td>");
						w(img);
						w(bad ? " colspan=\"3\">Aaa</td>" : " colspan=\"3\">&nbsp;</td>");
						wl(bad ? "<td>A</td></tr>" : "<td>&nbsp;</td></tr>");
						break;
					case 2:
						iw(bad ? "<tr><td>A</td><td>A</td>" : "<tr><td>&nbsp;</td><td>&nbsp;</td>");
						w(img);
						wl(bad ? ">A</td><td>A</td><td>A</td></tr>" : ">&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
						break;
				}
			}
		}

		/*
		 * The sequence of editor elements depends on button mode
		 */
		private void DrawCells() 
		{
			// With both the spin and custom buttons OnRight, the cells go input, spin buttons,
			// custom button; with both OnLeft, the custom button comes first.
			ButtonDisplay bdCur = owner.SpinButtons.Display;

			if (owner.ButtonsAppearance.CustomButtonDisplay == ButtonDisplay.OnLeft) 
				DrawCustomButton();

			if (bdCur == ButtonDisplay.OnLeft) 
				DrawSpinButtons();

			DrawInput();

			if (bdCur == ButtonDisplay.OnRight) 
				DrawSpinButtons();

			if (owner.ButtonsAppearance.CustomButtonDisplay == ButtonDisplay.OnRight) 
				DrawCustomButton();
		}

		/// <summary>
		/// Writes editor style
		/// </summary>
		/// <param name="style">Style</param>
		/// <param name="flag">0 - tableStyleString, 1 - inputStyleString, &gt;1 - buttonStyleString and appendix</param>
		private string WriteStyle(Infragistics.WebUI.Shared.Style style, int flag) 
		{
			// flag 0 is the table, 1 the input and 2 a button state. Owner style attributes go
			// only on the table or a lone input. Layout properties come first; with cssStrings it
			// returns there. Otherwise it adds background, border and font, and for flags above 0
			// also padding, margin, cursor, background image and custom rules.
			if (style == null) 
				return string.Empty;
	
			StringBuilder str = new StringBuilder();

			if (flag == 0 || !hasButtons) 
				RenderStyleAttributes(str);
	
			string val;
			Color cl;
			if (flag == 1 || flag == 0) 
			{
				// With buttons, the table takes only a percentage width and the input takes the
				// pixel inner width, or "100%" for percentages. For example, a 50% editor gives
				// table width:50% and input width:100%.
				Unit u = style.Width;
				if (!u.IsEmpty) 
				{
					val = null;
					if (div) 
						val = u.Type == UnitType.Pixel ? u.ToString(CultureInfo.InvariantCulture) : "100%";
					else if (!hasButtons) 
						val = u.ToString(CultureInfo.InvariantCulture);
					else if (flag == 0) 
						val = u.Type == UnitType.Percentage ? u.ToString(CultureInfo.InvariantCulture) : null;
					else 
						val = u.Type == UnitType.Percentage ? "100%" : u.ToString(CultureInfo.InvariantCulture);
					if (val != null) 
						str.Append("width:").Append(val).Append(';');
				}

				// The table and a lone input use owner.Height unless it is a percentage. The inner
				// input uses innerHeight, with margin and vertical padding zeroed so it does not
				// grow.
				u = owner.Height;
				val = null;
				if (flag == 0 || !hasButtons) 
				{
					if (!u.IsEmpty && (div || u.Type != UnitType.Percentage)) 
						val = u.ToString(CultureInfo.InvariantCulture);
				} 
				else if (flag == 1) 
				{
					val = innerHeight;
					if (val != null && owner.cssStrings == null) 
						// Opera can show editor (including borders) as higher than appointed
						// Opera and NN add workspace border (??) to height
						str.Append("margin:0px;padding-top:0px;padding-bottom:0px;");
				}
				if (val != null) 
					str.Append("height:").Append(val).Append(';');
			}
	
			if (flag == 1) 
			{
				if (owner.HorizontalAlign != HorizontalAlign.NotSet) 
					str.Append("text-align:").Append(owner.HorizontalAlign.ToString()).Append(';');
				
				cl = style.ForeColor;
				// A numeric editor holding a negative value uses NegativeForeColor when that is
				// set; NaN keeps the normal color.
				if (owner is WebNumericEdit) 
				{
					double dv = ((WebNumericEdit)owner).ValueDouble;
					if (!double.IsNaN(dv) && dv < 0) 
					{
						Color nc = ((WebNumericEdit)owner).NegativeForeColor;
						if (!nc.IsEmpty) 
							cl = nc;
					}
				}
				if (!cl.IsEmpty) 
					str.Append("color:").Append(System.Drawing.ColorTranslator.ToHtml(cl)).Append(';');
				
				// Inside the table the input has no border of its own, and IE or Opera clients of
				// major version 6 or above also get float:left.
				if (hasButtons) 
				{
					if (owner.cssStrings == null) 
						str.Append("border-width:0px;");

					// IE seems to need this
					if (owner.Client.IsIE || owner.Client.IsOpera) 
					{
						if (owner.Client.MajorVersion >= 6) 
							str.Append("float:left;");
					}
				}
			}

			// With css strings, colors, borders and fonts come only from the classes.
			if (owner.cssStrings != null) 
				return str.ToString();

			cl = style.BackColor;
			// A fallback background is used only with no color and no class, when spacing is above
			// 0 or, in design mode, fixFlags has 0x1 or 0x4. It is white for the table and light
			// gray for button flag values outside XP.
			if (cl.IsEmpty && style.CssClass.Length == 0) 
			{
				if (spacing > 0 || (owner.IsDesign && (fixFlags & 0x5) != 0)) 
				{
					if (flag == 0)		// element around
						cl = Color.White;
					if (!bXP) 
					{
						// if appears
						if (flag == Button || flag == SpinUp || flag == SpinDown) 
							cl = Color.LightGray;
					}
				}
			}
			if (!cl.IsEmpty) 
				str.Append("background-color:").Append(System.Drawing.ColorTranslator.ToHtml(cl)).Append(';');

			// The inner input of the table gets no border from here. For a lone input, when
			// WriteBorder writes nothing, an explicit None style or zero width is still written.
			if ((flag != 1 || !hasButtons) && !WriteBorder(str, style, null, false) && flag == 1) 
			{
				if (style.BorderStyle == BorderStyle.None) 
					str.Append("border-style:none;");
				if (!style.BorderWidth.IsEmpty && (style.BorderWidth.Value == 0))
					str.Append("border-width:0px;");
			}

			WriteFont(str, style.Font);
	
			// The table stops after font; padding, margin and the rest apply only to the input and
			// buttons.
			if (flag == 0) 
				return str.ToString();

			WriteRect0(str, style.Padding, "padding:");
			WriteRect0(str, style.Margin, "margin:");

			Shared.Cursors cs = style.Cursor;
			if (cs != Shared.Cursors.NotSet) 
			{
				val =  !owner.Client.IsIE && cs == Shared.Cursors.Hand ? "pointer" : cs.ToString();
				str.Append("cursor:").Append(val).Append(';');
			}

			val = style.BackgroundImage;
			if (val.Length > 3) 
				str.Append("background-image:url(").Append(owner.ImagePath(val)).Append(");");

			val = style.CustomRules;
			if (val != null && val.Length > 0) 
			{
				// Custom rules are lowercased, split on ';', and pieces of 2 characters or fewer
				// are dropped. For example, "Color:Red;;" becomes "color:red;".
				string[] props = val.ToLower(System.Globalization.CultureInfo.InvariantCulture).Split(';');
				foreach(string p in props) 
				{
					val = p;
					if (val.Length > 2) 
						str.Append(val).Append(';');
				}
			}

			return str.ToString();
		}

		/// <summary>
		/// Writes nothing for an empty rectangle. Otherwise it writes top, right, bottom and left,
		/// with empty sides as "0"; for example, top 2px alone gives "padding:2px 0 0 0;".
		/// </summary>
		internal static void WriteRect0(StringBuilder str, Shared.Rectangle r, string name) 
		{
			if (r.IsEmpty()) 
				return;

			str.Append(name);
				
			Unit u = r.Top;
			str.Append(u.IsEmpty ? "0" : u.ToString(CultureInfo.InvariantCulture)).Append(" ");
			u = r.Right;
			str.Append(u.IsEmpty ? "0" : u.ToString(CultureInfo.InvariantCulture)).Append(" ");
			u = r.Bottom;
			str.Append(u.IsEmpty ? "0" : u.ToString(CultureInfo.InvariantCulture)).Append(" ");
			u = r.Left;
			str.Append(u.IsEmpty ? "0" : u.ToString(CultureInfo.InvariantCulture)).Append(';');
		}

		/// <summary>
		/// Copies the owner's inline CSS entries into the style, skipping position and size keys in
		/// any letter case when div is set.
		/// </summary>
		private void RenderStyleAttributes(StringBuilder str) 
		{
			// For IE clients with buttons, display:inline is added unless the user's own style
			// already has a display entry.
			bool display = !owner.Client.IsIE || !hasButtons;
			if (owner.Attributes != null) 
			{
				CssStyleCollection csc = owner.Attributes.CssStyle;
				if (csc != null && csc.Count > 0) 
				{
					foreach(string key in csc.Keys) 
					{
						// Disallow width, height, left, top, position in div rendering... and of any capitalization
						if (div) 
						{
							string dKey = key.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
							if (dKey.Equals("LEFT") || dKey.Equals("TOP") || dKey.Equals("WIDTH") 
								|| dKey.Equals("HEIGHT")) 
								continue;
							if (dKey.Equals("POSITION")) 
								continue;
						} 
						else if (!display && "DISPLAY".Equals(key.ToUpper(System.Globalization.CultureInfo.InvariantCulture))) 
							display = true;
						str.Append(key).Append(':').Append(csc[key]).Append(';');
					}
				}
			}
			if (!display) 
				str.Append("display:inline;");
		}

		/// <summary>
		/// Writes each owner attribute as key="value" exactly as stored.
		/// </summary>
		private void RenderCustomAttributes() 
		{
			AttributeCollection attrs = owner.Attributes;
			if (attrs == null) 
				return;

			foreach(string key in attrs.Keys) 
			{
                // The style attribute, in any letter case, is skipped here because
                // RenderStyleAttributes merges it into the generated style.
                if (!key.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("STYLE")) 
				{
					w(" ");
					w(key);
					w("=\"");
					w(attrs[key]);
					w("\"");
				}
			}
		}
		#endregion Methods (internal)
    }

}
