using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.WebControls.Buttons;
using Infragistics.WebUI.WebControls;

using System.Security.Permissions;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Button control that displays as an image. Button properties for postback behavior and
	/// validation are supported through properties and events.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The <b>WebImageButton</b> control displays as an image that supports the typical button
	/// postback behavior.  There is also a set of properties exposed that are similar
	/// to the properties on <b>Button</b> and <b>LinkButton</b>.
	/// </para>
	/// </remarks>
	[ToolboxData("<{0}:WebImageButton runat=server></{0}:WebImageButton>")]
	[DefaultEvent("Click")]
	[Infragistics.WebUI.Design.IntellisenseTargetNamespace("http://schemas.example/ASPNET/WebControls/WebDataInput")]
	[Designer(AssemblyRef.ImageButtonDesigner)]
	[Infragistics.WebUI.Shared.UltraLicense("WebImageButton")]
	[LicenseProvider(typeof(Infragistics.WebUI.Shared.UltraLicenseProvider))] 
	[DefaultProperty("Text")]
	public class WebImageButton : Infragistics.WebUI.WebControls.Buttons.WebButtonBase
	{
		/// <summary>
		/// Clicked event to handle when the button is clicked.
		/// </summary>
		[LocalizedDescription("LD_Button_Click")]
		[LocalizedCategory("LC_Action")] 
		public event ClickHandler Click;

		/// <summary>
		/// Command event to handle when the button is clicked.
		/// </summary>
		[LocalizedDescription("LD_Button_Command")]
		[LocalizedCategory("LC_Action")] 
		public event CommandHandler Command;

		internal const string DefRoundedXPUrl = "ig_butXP1.gif";
		internal const string DefRoundedXPUrlHover = "ig_butXP2.gif";
		internal const string DefRoundedXPUrlFocus = "ig_butXP3.gif";
		internal const string DefRoundedXPUrlPressed = "ig_butXP4.gif";
		internal const string DefRoundedXPUrlDisabled = "ig_butXP5.gif";
		internal const string DefRoundedXPWUrl = "ig_butXP1w.gif";
		internal const string DefRoundedXPWUrlHover = "ig_butXP2w.gif";
		internal const string DefRoundedXPWUrlFocus = "ig_butXP3w.gif";
		internal const string DefRoundedXPWUrlPressed = "ig_butXP4w.gif";
		internal const string DefRoundedXPWUrlDisabled = "ig_butXP5w.gif";
		internal const string DefRoundedXPHUrl = "ig_butXP1h.gif";
		internal const string DefRoundedXPHUrlHover = "ig_butXP2h.gif";
		internal const string DefRoundedXPHUrlFocus = "ig_butXP3h.gif";
		internal const string DefRoundedXPHUrlPressed = "ig_butXP4h.gif";
		internal const string DefRoundedXPHUrlDisabled = "ig_butXP5h.gif";
		internal const string DefRoundedXPWHUrl = "ig_butXP1wh.gif";
		internal const string DefRoundedXPWHUrlHover = "ig_butXP2wh.gif";
		internal const string DefRoundedXPWHUrlFocus = "ig_butXP3wh.gif";
		internal const string DefRoundedXPWHUrlPressed = "ig_butXP4wh.gif";
		internal const string DefRoundedXPWHUrlDisabled = "ig_butXP5wh.gif";
		internal const string DefRoundedMacUrl = "ig_butMac1.gif";
		internal const string DefRoundedMacUrlHover = "ig_butMac2.gif";
		internal const string DefRoundedMacUrlPressed = "ig_butMac4.gif";

		private const string CommandNameID = "IB1";
		private const string CommandArgumentID = "IB2";
		private const string CausesValidationID = "IB3";

		internal ButtonStylePreset stylePreset = ButtonStylePreset.NotSet;
		internal const string ResImagePath = "Infragistics.WebUI.WebDataInput.Res.";

		/// <summary>
		/// Constructor.
		/// </summary>
		public WebImageButton()
		{
		}

		#region --Buttons

		/// <summary>
		/// Sets the name of the button when the web form posts back to the server.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_Button_CommandName")]
		[LocalizedCategory("LC_Behavior")]
		public string CommandName
		{
			get 
			{
				object o = ViewState[CommandNameID];
				// A missing or non-string view state entry reads as empty, which matches the
				// DefaultValue.
				return (o is string) ? (string) o : string.Empty;
			}

			set 
			{  
				ViewState[CommandNameID] = value;
			}
		}		


		/// <summary>
		/// Sets the argument of the button when the web form posts back to the server.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_Button_CommandArgument")]
		[LocalizedCategory("LC_Behavior")]
		public string CommandArgument
		{
			get 
			{
				object o = ViewState[CommandArgumentID];
				return (o is string) ? (string) o : string.Empty;
			}

			set 
			{  
				ViewState[CommandArgumentID] = value;
			}
		}


		/// <summary>
		/// When validation controls are used, sets whether validation should occur when the button is clicked.
		/// </summary>
		[DefaultValue(true)]
		[LocalizedDescription("LD_Button_CausesValidation")]
		[LocalizedCategory("LC_Behavior")]
		public bool CausesValidation
		{
			get 
			{
				object o = ViewState[CausesValidationID];
				// Validation is on unless it is explicitly stored as false.
				return (o is bool) ? (bool) o : true;
			}

			set 
			{  
				ViewState[CausesValidationID] = value;
			}
		}


		/// <summary>
		/// Specifies that the button is to have rounded corners (of various kinds).
		/// </summary>
		[LocalizedDescription("LD_Button_RoundedCorners")]
		[LocalizedCategory("LC_Appearance")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(ExpandableObjectConverter))]		
		public virtual ButtonRoundedCorners RoundedCorners
		{
			get
			{
				// Created on first read, so reading the property is enough to create the object
				// and its state.
				if (roundedCorners == null)
					roundedCorners = new ButtonRoundedCorners(this);
				return roundedCorners;
			}
		} ButtonRoundedCorners roundedCorners;
		/// <summary> 
		/// Coplanar to RoundedCorners -- used by the designers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected	bool ShouldSerializeRoundedCorners()
		{
			// Persisted only when the object exists and holds data, so the designer does not write
			// an empty element.
			return (roundedCorners != null && roundedCorners.HasData());
		}
		/// <summary> 
		/// Coplanar to RoundedCorners -- used by the designers. 
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetRoundedCorners()
		{
			// Nothing happens when the object was never created, because there is nothing to
			// reset.
			if (roundedCorners != null)
			{	roundedCorners.Reset();
				UpdateDesigner("RoundedCorners");
			}
		}

		#endregion //.NET Buttons"

		#region Style interprettion properties/methods
		/*==========================================================================================*/
		/// <summary>
		/// Defines the style of presetting various button attributes for look and feel. The preset style can be set either by 
		/// the browser type, widows type or as the most of the button appearence properties to the custom appearence for the button.
		/// </summary>
		[LocalizedDescription("LD_Button_StylePreset")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(ButtonStylePreset.NotSet)]
		public ButtonStylePreset StylePreset
		{
			get
			{
				return stylePreset;
			}
			set
			{
				// The field is assigned before DoPreset runs, so StylePreset reads back the new
				// value even if the preset returns early. The null style makes DoPreset reset and
				// restyle this control's own appearances.
				DoPreset(stylePreset = value, null);
			}
		}		
		
		/// <summary>
		/// Setup renderer.
		/// </summary>
		/// <param name="renderUp">True to render valid up-level markup.</param>
		/// <returns></returns>
		protected override RendererBase CreateRenderer(bool renderUp)
		{
			// Force "up-level" rendering, if necessary. 
			if (renderUp)
				return new RenderUpLevelImageButton(this);
			else	return base.CreateRenderer(false);
		}

		/// <summary>
		/// Returns true if validation is enabled
		/// </summary>
		/// <returns></returns>
		public override bool IsValidationEnabled()
		{
			return CausesValidation;
		}


		/// <summary>
		/// Internal Fire event method.
		/// </summary>
		/// <param name="action"></param>
		protected override void OnClick(int action)
		{
			// Only actions 0 through 4 are cast to ButtonPostBackAction. Any other value from the
			// postback is ignored, and no validation or event runs for it.
			if (action<0 || action>4)
				return;
			// Validation runs before any handler, so Click and Command handlers can already read
			// Page.IsValid. Setting CausesValidation to false skips it.
			if (IsValidationEnabled())
				Page.Validate();
			if (this.Click != null)
				  this.Click(this, new ButtonEventArgs((ButtonPostBackAction) action));
			CommandEventArgs cmdEA = null;
			// Command arguments are built when a CommandName is set or a Command handler exists.
			// If the name is empty and there is no handler, cmdEA stays null, and neither Command
			// nor the bubble event is raised.
			if (this.CommandName.Length>0 || this.Command != null)
				cmdEA = new CommandEventArgs(this.CommandName, this.CommandArgument);
			if (this.Command != null)
				this.Command(this, cmdEA);
			// The same CommandEventArgs given to Command also bubbles to parent controls, so
			// containers that catch bubbled commands receive CommandName and CommandArgument.
			if (cmdEA != null)
				RaiseBubbleEvent(this, cmdEA);

		}


		/// <summary>
		/// Sets the button style by default according to user agent
		/// </summary>
		/// <param name="s"></param>
		public override void DoPreset(Shared.Style s)
		{
			// XP is checked first, so an XP client gets XP Blue even if it also matches another
			// check. Windows 2000 is the fallback.
			if (Client.IsXP)
				DoPreset(ButtonStylePreset.WindowsXPBlue, s);
			else if (Client.IsNetscape)
				DoPreset(ButtonStylePreset.Netscape, s);
			else if (Client.IsMac)
				DoPreset(ButtonStylePreset.Mac, s);
			else DoPreset(ButtonStylePreset.Windows2000, s);
		}
		/// <summary>
		/// Performs settings to the styles ofer different states of the button, where each setting is 
		/// performed only if the relevant property is not set initially by the user.
		/// <p class="note"><b>Warning:</b> it will reset any appearance established for the button
		/// even is they were specified by the user!!! So better to do not use for the mixture of the preset styles 
		/// with the custom appearance.</p>
		/// </summary>
		/// <param name="preset"></param>
		/// <param name="s"></param>
		public virtual void DoPreset(ButtonStylePreset preset, Shared.Style s)
		{
			switch (preset)
			{
				// NotSet returns at once, so UseBrowserDefaults and the designer keep their
				// current state.
				case ButtonStylePreset.NotSet:
					return;
				case ButtonStylePreset.Default:
					ResetAppearances();
					break;
				case ButtonStylePreset.WindowsXPBlue:
					DoPresetXPBlue(s);
					break;
				case ButtonStylePreset.Windows2000:
					DoPresetDefault(s);
					break;
				case ButtonStylePreset.Mac:
					DoPresetMac(s);
					break;
				case ButtonStylePreset.Netscape:
					DoPresetNetscape(s);
					break;
				case ButtonStylePreset.Focus3DBorders:
					DoPresetBlack3D();
					break;
				case ButtonStylePreset.Thin3DBorders:
					DoThin3DBorders();
					break;
				case ButtonStylePreset.VisualStudioToolbarButton:
					DoPopUpFlatBorders(false, false);
					break;
				case ButtonStylePreset.VisualStudioPopUpToolbarButton:
					DoPopUpFlatBorders(true, false);
					break;
				case ButtonStylePreset.Office2003ToolbarButton:
					DoPopUpFlatBorders(false, true);
					break;
				case ButtonStylePreset.PopUp3DBorders:
					DoPopUp3DBorders();
					break;
			}
			// A non-null style means the preset was applied to a style passed in by the caller. In
			// that case UseBrowserDefaults and the designer notifications are left alone, and only
			// this control's own preset (null style) updates them.
			if (s != null)
				return;
			// Only the Default preset turns UseBrowserDefaults on. Every other preset turns it
			// off.
			UseBrowserDefaults	= preset == ButtonStylePreset.Default;
			UpdateDesigner("Appearance");
			UpdateDesigner("FocusAppearance");
			UpdateDesigner("HoverAppearance");
			UpdateDesigner("PressedAppearance");
			UpdateDesigner("DisabledAppearance");
			UpdateDesigner("UseBrowserDefaults");
			UpdateDesigner("RoundedCorners");
		}
		/// <summary>
		/// Preset Netscape.
		/// </summary>
		/// <param name="s"></param>
		private void DoPresetNetscape(Shared.Style s)
		{
			bool noStyles = s == null;
			// When a rounding image is active, the image provides the look, and border presets
			// would conflict with it.
			if (GetRoundedImage() != null)
				return;
			if (noStyles)
			{	ResetAppearances();
				// With a null style, the control's own appearances are cleared first and the
				// normal Appearance style becomes the target.
				s = Appearance.Style;
			}
			else if (RoundedCorners.RenderingType == ButtonRoundedCornersType.BordersByTableCells)
			{	DoPresetRoundedTable(s, false);
				return;
			}
			BorderDetails bd;
			Color c = s.BackColor;
			if (c.IsEmpty)
				s.BackColor = SystemColors.Control;
			bd = Appearance.InnerBorder;
			c = s.BorderColor;
			if (c.IsEmpty)
			{	Unit u = s.BorderWidth;
				// The 3D inner border is added only when the user set no border color, border
				// width or inner border, so a partial custom border is never mixed with it.
				if (u.IsEmpty && bd.IsEmpty())
				{
					bd.ColorRight = bd.ColorBottom = c = Color.FromArgb(128, 128, 128);
					bd.ColorLeft = bd.ColorTop = c = Color.FromArgb(248, 248, 248);
					bd.WidthBottom = bd.WidthLeft = bd.WidthRight = bd.WidthTop = u = Unit.Pixel(2);
					bd.StyleBottom = bd.StyleLeft = bd.StyleRight = bd.StyleTop = BorderStyle.Solid;
				}
			}
			s = PressedAppearance.Style;
			// A pressed-state CSS class owns the pressed look, so no pressed borders are added.
			if (s.CssClass.Length > 0)
				return;
			bd = PressedAppearance.InnerBorder;
			c = s.BorderColor;
			if (c.IsEmpty)
			{	Unit u = s.BorderWidth;
				if (u.IsEmpty && bd.IsEmpty())
				{
					// The pressed state swaps the light and dark edges of the normal border so the
					// button looks pushed in.
					bd.ColorRight = bd.ColorBottom = c = Color.FromArgb(248, 248, 248);
					bd.ColorLeft = bd.ColorTop = c = Color.FromArgb(128, 128, 128);
				}
			}
		}

		internal static Color XPBackColor = Color.FromArgb(241, 241, 239);
		internal static Color XPBorderColor = Color.FromArgb(20, 64, 110);
		internal static Color XPDisabledBackColor = Color.FromArgb(236, 235, 230);
		internal static Color XPDisabledBorderColor = Color.FromArgb(194, 192, 182);

		/// <summary>
		/// Preset XP Blue.
		/// </summary>
		/// <param name="s"></param>
		private void DoPresetXPBlue(Shared.Style s)
		{
			bool	localized = s == null, 
					noColors;
			Shared.Style	s2;
			ButtonRoundedCorners	rd;
			// Set default props
			if (localized)
			{	ResetAppearances();
				s = Appearance.Style;
			}
			rd = 	RoundedCorners;
			// A RenderingType of Auto means no rounding kind was chosen. Images are used only when no
			// back color, border width, inner border or disabled look is set. Otherwise the plain
			// Windows 2000 look is applied, so the user's colors are kept.
			if (rd.RenderingType == ButtonRoundedCornersType.Auto)
			{	noColors = s.BackColor.IsEmpty && s.BorderWidth.IsEmpty && Appearance.InnerBorder.IsEmpty() &&
						(!ShouldSerializeDisabledAppearance() || 
							((s2 = DisabledAppearance.Style).CssClass.Length == 0 &&
								s2.BackColor.IsEmpty && s2.BorderWidth.IsEmpty && 
								DisabledAppearance.InnerBorder.IsEmpty()));
				if (!noColors)
				{	DoPresetDefault(s);
					return;
				}
				rd.RenderingType = ButtonRoundedCornersType.FileImages;
			}
			// Set images
			if (rd.ImageUrl.Length < 2 && rd.RenderingType == ButtonRoundedCornersType.FileImages)
			{
				System.Web.UI.WebControls.Style cs = localized ? ControlStyle : s;
				// Bit 1 marks a wide button and bit 2 a tall one. With a null style only the control's
				// pixel size counts. For example, a 200px wide, 24px high control gives kind 1:
				// MaxWidth becomes 400 and ImageUrl becomes ig_butXP1w.gif.
				int kind = 0;
				{	if (cs.Width.Type == UnitType.Pixel && cs.Width.Value > ButtonRoundedCorners.DefMaxWidth) kind |= 1;
					else if (!localized)
					{	if (rd.MaxWidth>ButtonRoundedCorners.DefMaxWidth || (rd.MaxWidth==ButtonRoundedCorners.DefMaxWidth && Text.Length>25))
							kind |= 1;
					}
					if (cs.Height.Type == UnitType.Pixel && cs.Height.Value > ButtonRoundedCorners.DefMaxHeight) kind |= 2;
					else if (!localized)
					{	if (rd.MaxHeight>ButtonRoundedCorners.DefMaxHeight || (rd.MaxHeight==ButtonRoundedCorners.DefMaxHeight && 
								(Alignments.TextImage == ButtonTextImageAlign.ImageBelowText ||
								Alignments.TextImage == ButtonTextImageAlign.ImageAboveText)))
							kind |= 2;
					}
				}
				// The wide and tall image sets need larger limits: 400 wide and 80 high.
				if ((kind&1) != 0)
					rd.MaxWidth = 400;
				if ((kind&2) != 0)
					rd.MaxHeight = 80;
				switch (kind)
				{
					case 0: rd.ImageUrl = DefRoundedXPUrl; break;
					case 1: rd.ImageUrl = DefRoundedXPWUrl; break;
					case 2: rd.ImageUrl = DefRoundedXPHUrl; break;
					case 3: rd.ImageUrl = DefRoundedXPWHUrl; break;
				}
				// Hover, focus, pressed and disabled images are filled in only when empty, so URLs
				// the user set are kept. ImageUrl itself is always replaced here.
				if (rd.HoverImageUrl.Length == 0)
				{
					switch (kind)
					{
						case 0: rd.HoverImageUrl = DefRoundedXPUrlHover; break;
						case 1: rd.HoverImageUrl = DefRoundedXPWUrlHover; break;
						case 2: rd.HoverImageUrl = DefRoundedXPHUrlHover; break;
						case 3: rd.HoverImageUrl = DefRoundedXPWHUrlHover; break;
					}
				}
				if (rd.FocusImageUrl.Length == 0)
				{
					switch (kind)
					{
						case 0: rd.FocusImageUrl = DefRoundedXPUrlFocus; break;
						case 1: rd.FocusImageUrl = DefRoundedXPWUrlFocus; break;
						case 2: rd.FocusImageUrl = DefRoundedXPHUrlFocus; break;
						case 3: rd.FocusImageUrl = DefRoundedXPWHUrlFocus; break;
					}
				}
				if (rd.PressedImageUrl.Length == 0)
				{
					switch (kind)
					{
						case 0: rd.PressedImageUrl = DefRoundedXPUrlPressed; break;
						case 1: rd.PressedImageUrl = DefRoundedXPWUrlPressed; break;
						case 2: rd.PressedImageUrl = DefRoundedXPHUrlPressed; break;
						case 3: rd.PressedImageUrl = DefRoundedXPWHUrlPressed; break;
					}
				}
				if (rd.DisabledImageUrl.Length == 0)
				{
					switch (kind)
					{
						case 0: rd.DisabledImageUrl = DefRoundedXPUrlDisabled; break;
						case 1: rd.DisabledImageUrl = DefRoundedXPWUrlDisabled; break;
						case 2: rd.DisabledImageUrl = DefRoundedXPHUrlDisabled; break;
						case 3: rd.DisabledImageUrl = DefRoundedXPWHUrlDisabled; break;
					}
				}
			}
			// Set by table
			if (rd.RenderingType == ButtonRoundedCornersType.BordersByTableCells)
				DoPresetRoundedTable(s, true);
		}
		private void DoPresetRoundedTable(Shared.Style s, bool xp)
		{
			BorderDetails	bd;
			// Each color is filled in only when empty, so values the user set are kept.
			if (s.BackColor.IsEmpty)
				s.BackColor = xp ? XPBackColor : SystemColors.Control;
			if (s.BorderColor.IsEmpty)
				s.BorderColor = xp ? XPBorderColor : Color.FromArgb(63, 63, 63);
			s = PressedAppearance.Style;
			if (s.BackColor.IsEmpty)
				s.BackColor = xp ? Color.FromArgb(228, 228, 220) : Color.FromArgb(192, 192, 192);
			s = DisabledAppearance.Style;
			// The disabled, hover and focus colors exist only for XP. The non-XP table look stops
			// after the pressed back color.
			if (!xp)
				return;
			if (s.BackColor.IsEmpty) 
				s.BackColor= XPDisabledBackColor;
			if (s.BorderColor.IsEmpty) 
				s.BorderColor = XPDisabledBorderColor;
			bd = DisabledAppearance.InnerBorder;
			if (bd.ColorBottom.IsEmpty) 
				bd.ColorBottom = XPDisabledBackColor;
			if (bd.ColorTop.IsEmpty) 
				bd.ColorTop = XPDisabledBackColor;
			if (bd.ColorLeft.IsEmpty) 
				bd.ColorLeft = XPDisabledBackColor;
			if (bd.ColorRight.IsEmpty) 
				bd.ColorRight = XPDisabledBackColor;
			bd = HoverAppearance.InnerBorder;
			if (bd.ColorBottom.IsEmpty) 
				bd.ColorBottom = Color.FromArgb(252, 185, 40);
			if (bd.ColorTop.IsEmpty) 
				bd.ColorTop = Color.FromArgb(253, 207, 112);
			if (bd.ColorLeft.IsEmpty) 
				bd.ColorLeft = Color.FromArgb(252, 195, 94);
			if (bd.ColorRight.IsEmpty) 
				bd.ColorRight = Color.FromArgb(252, 195, 94);
			bd = FocusAppearance.InnerBorder;
			if (bd.ColorBottom.IsEmpty) 
				bd.ColorBottom = Color.FromArgb(133, 175, 222);
			if (bd.ColorTop.IsEmpty) 
				bd.ColorTop = Color.FromArgb(146, 184, 226);
			if (bd.ColorLeft.IsEmpty) 
				bd.ColorLeft = Color.FromArgb(168, 199, 232);
			if (bd.ColorRight.IsEmpty) 
				bd.ColorRight = Color.FromArgb(168, 199, 232);
		}
		/// <summary>
		/// Preset mac.
		/// </summary>
		private void DoPresetMac(Shared.Style s)
		{
			bool	localized = s == null;
			ButtonRoundedCorners	rd;
			// Set default props
			if (localized)
			{	ResetAppearances();
				s = Appearance.Style;
			}
			rd = 	RoundedCorners;
			// Mac uses the same rule as XP. Images are used only when no custom colors are
			// present, and otherwise the Windows 2000 look is applied.
			if (rd.RenderingType == ButtonRoundedCornersType.Auto)
			{	Shared.Style	s2;
				bool noColors = s.BackColor.IsEmpty && s.BorderWidth.IsEmpty && Appearance.InnerBorder.IsEmpty() &&
						(!ShouldSerializeDisabledAppearance() || 
						((s2 = DisabledAppearance.Style).CssClass.Length == 0 &&
							s2.BackColor.IsEmpty && s2.BorderWidth.IsEmpty && 
							DisabledAppearance.InnerBorder.IsEmpty()));
				if (!noColors)
				{	DoPresetDefault(s);
					return;
				}
				rd.RenderingType = ButtonRoundedCornersType.FileImages;
			}
			else if (rd.RenderingType == ButtonRoundedCornersType.BordersByTableCells)
			{	DoPresetRoundedTable(s, false);
				return;
			}
			// Set images
			if (rd.ImageUrl.Length < 2)
			{
				// Unlike hover and pressed, ImageUrl and the edge sizes are overwritten. The Mac
				// set has no focus or disabled image.
				rd.ImageUrl = DefRoundedMacUrl;
				if (rd.HoverImageUrl.Length == 0)
					rd.HoverImageUrl = DefRoundedMacUrlHover;
				if (rd.PressedImageUrl.Length == 0)
					rd.PressedImageUrl = DefRoundedMacUrlPressed;
				// The Mac images use a 13px right edge and no bottom edge, within a 300 by 23
				// limit.
				rd.HeightOfBottomEdge = 0;
				rd.WidthOfRightEdge = 13;
				rd.MaxWidth = 300;
				rd.MaxHeight = 23;
			}
		}
		/// <summary>
		/// Preset default
		/// </summary>
		private void DoPresetDefault(Shared.Style s)
		{
			bool	localized = s == null;
			BorderDetails	bd;
			Color			c;
			// This preset is skipped when a rounding image is shown, because image rendering draws
			// its own edges.
			if (GetRoundedImage() != null)
				return;
			if (localized)
			{	ResetAppearances();
				s = Appearance.Style;
			}
			else if (RoundedCorners.RenderingType == ButtonRoundedCornersType.BordersByTableCells)
			{	DoPresetRoundedTable(s, false);
				return;
			}
			c = s.BackColor;
			if (c.IsEmpty)
				s.BackColor = SystemColors.Control;
			Unit u = s.BorderWidth;
			// A 1px default width is needed for the BorderDetails colors below to show.
			if (u.IsEmpty)
				s.BorderWidth = Unit.Pixel(1);
			bd = s.BorderDetails;
			c = s.BorderColor;
			// The two-tone outer and inner borders are applied only when no border color is set.
			// Each part is still added only if it is empty.
			if (c.IsEmpty)
			{	if (bd.IsEmpty())
				{
					bd.ColorRight = bd.ColorBottom = c = Color.FromArgb(112, 112, 112);
					bd.ColorLeft = bd.ColorTop = c = Color.FromArgb(240, 240, 240);
				}
				bd = Appearance.InnerBorder;
				if (bd.IsEmpty())
				{
					bd.ColorRight = bd.ColorBottom = c = Color.FromArgb(160, 160, 160);
					bd.ColorLeft = bd.ColorTop = c = Color.White;
					bd.StyleBottom = bd.StyleRight = bd.StyleTop = bd.StyleLeft = BorderStyle.Solid;
					bd.WidthBottom = bd.WidthRight = bd.WidthTop = bd.WidthLeft = u = Unit.Pixel(1);
				}
			}
			if (s.BorderStyle == BorderStyle.NotSet)
				s.BorderStyle = BorderStyle.Solid;
			s = PressedAppearance.Style;
			c = s.BorderColor;
			// A pressed border color or CSS class set by the user means the pressed borders are
			// left as they are.
			if (c.IsEmpty && s.CssClass.Length == 0)
			{	bd = s.BorderDetails;
				if (bd.IsEmpty())
				{
					bd.ColorRight = bd.ColorBottom = c = Color.FromArgb(208, 208, 208);
					bd.ColorLeft = bd.ColorTop = c = Color.FromArgb(112, 112, 112);
				}
				bd = PressedAppearance.InnerBorder;
				if (bd.IsEmpty())
				{
					bd.ColorRight = bd.ColorBottom = c = Color.FromArgb(240, 240, 240);
					bd.ColorLeft = bd.ColorTop = c = Color.FromArgb(160, 160, 160);
					bd.StyleBottom = bd.StyleRight = bd.StyleTop = bd.StyleLeft = BorderStyle.Solid;
					bd.WidthBottom = bd.WidthRight = bd.WidthTop = bd.WidthLeft = u = Unit.Pixel(1);
				}
			}
		}
		/// <summary>
		/// Preset black3Ds.
		/// </summary>
		private void DoPresetBlack3D()
		{
			// This preset and the toolbar presets below always reset every appearance first. They
			// ignore any passed style and overwrite everything they touch.
			ResetAppearances();
			Shared.Style	s = Appearance.Style;
			s.BackColor = SystemColors.Control;
			s.BorderWidth = Unit.Pixel(1);
			s.BorderStyle = BorderStyle.Solid;
			BorderDetails bd = s.BorderDetails;
			bd.ColorBottom = bd.ColorRight = Color.FromArgb(112, 112, 112);
			bd.ColorTop = bd.ColorLeft = Color.FromArgb(240, 240, 240);
			bd = Appearance.InnerBorder;
			bd.ColorBottom = bd.ColorRight = Color.FromArgb(160, 160, 160);
			bd.ColorTop = bd.ColorLeft = Color.White;
			bd.StyleBottom = bd.StyleRight = bd.StyleTop = bd.StyleLeft = BorderStyle.Solid;
			bd.WidthBottom = bd.WidthRight = bd.WidthTop = bd.WidthLeft = Unit.Pixel(1);
			s = PressedAppearance.Style;
			bd = s.BorderDetails;
			bd.ColorBottom = bd.ColorRight = bd.ColorTop = bd.ColorLeft = Color.Black;
			bd = PressedAppearance.InnerBorder;
			bd.WidthBottom = bd.WidthRight = bd.WidthTop = bd.WidthLeft = Unit.Pixel(2);
			bd.StyleBottom = bd.StyleRight = BorderStyle.Solid;
			bd.StyleTop = bd.StyleLeft = BorderStyle.Solid;
			bd.ColorBottom = bd.ColorRight = Color.FromArgb(246, 246, 246);
			bd.ColorTop = bd.ColorLeft = Color.FromArgb(112, 112, 112);
			s = FocusAppearance.Style;
			bd = s.BorderDetails;
			bd.ColorBottom = bd.ColorRight = bd.ColorTop = bd.ColorLeft = Color.Black;
			bd = FocusAppearance.InnerBorder;
			bd.WidthBottom = bd.WidthRight = bd.WidthTop = bd.WidthLeft = Unit.Pixel(2);
			bd.StyleBottom = bd.StyleRight = BorderStyle.Ridge;
			bd.StyleTop = bd.StyleLeft = BorderStyle.Solid;
			bd.ColorBottom = bd.ColorRight = Color.FromArgb(224, 224, 224);
			bd.ColorTop = bd.ColorLeft = Color.FromArgb(246, 246, 246);
		}
		/// <summary>
		/// Applies flat pop-up toolbar borders.
		/// </summary>
		private void DoPopUpFlatBorders(bool popUp, bool orange)
		{
			ResetAppearances();
			Shared.Style	s;
			// Each color is packed as red times 65536, plus green times 256, plus blue. For
			// example, 0x21 * 65536 + 0x1B * 256 + 0x60 equals 0x211B60. The orange flag picks the
			// second palette.
			Color	cr = Color.FromArgb(orange ? 0x21 * 65536+ 0x1B * 256 + 0x60 : 
											0x25 * 65536+ 0x6C * 256 + 0xB4);
			s = HoverAppearance.Style;
			s.BackColor = Color.FromArgb(orange ? 0xF9 * 65536+ 0xDA * 256 + 0x9B  : 
											0xBC * 65536+ 0xD7 * 256 + 0xF1);
			BorderDetails bd = HoverAppearance.InnerBorder;
			bd.ColorBottom = bd.ColorRight = bd.ColorTop = bd.ColorLeft = cr;
			bd.WidthBottom = bd.WidthLeft = bd.WidthRight = bd.WidthTop = Unit.Pixel(1);
			bd.StyleBottom = bd.StyleLeft = bd.StyleRight = bd.StyleTop = BorderStyle.Solid;
			// Content moves only in the pop-up variant. The plain toolbar keeps its content fixed
			// on hover and shifts one step when pressed.
			HoverAppearance.ContentShift = popUp ? ButtonContentShiftType.MoveBottomRightFill : ButtonContentShiftType.NoMotion;
			s = PressedAppearance.Style;
			s.BackColor = Color.FromArgb(orange ? 0xF7 * 65536+ 0x96 * 256 + 0x46 :  
											0x92 * 65536+ 0xB8 * 256 + 0xE7);
			bd = PressedAppearance.InnerBorder;
			bd.ColorBottom = bd.ColorRight = bd.ColorTop = bd.ColorLeft = cr;
			bd.WidthBottom = bd.WidthLeft = bd.WidthRight = bd.WidthTop = Unit.Pixel(1);
			bd.StyleBottom = bd.StyleLeft = bd.StyleRight = bd.StyleTop = BorderStyle.Solid;
			PressedAppearance.ContentShift = popUp ? ButtonContentShiftType.MoveToLeftTop : ButtonContentShiftType.OneStepShift;
			s = FocusAppearance.Style;
			s.BackColor = Color.FromArgb(orange ? 0xFC * 65536+ 0xE6 * 256 + 0xAB : 
											0xDE * 65536+ 0xEA * 256 + 0xF3);
			bd = FocusAppearance.InnerBorder;
			bd.ColorBottom = bd.ColorRight = bd.ColorTop = bd.ColorLeft = cr;
			bd.WidthBottom = bd.WidthLeft = bd.WidthRight = bd.WidthTop = Unit.Pixel(1);
			bd.StyleBottom = bd.StyleLeft = bd.StyleRight = bd.StyleTop = BorderStyle.Solid;
		}

/// <summary>
/// Applies PopUp3D style.
/// </summary>
		private void DoPopUp3DBorders()
		{
			ResetAppearances();
			Shared.Style	s;
			s = Appearance.Style;
			s.BackColor = SystemColors.Control;
			// A transparent 1px border keeps the size unchanged when hover and pressed add visible
			// edge colors.
			s.BorderColor = Color.Transparent;
			s.BorderWidth = Unit.Pixel(1);
			s.BorderStyle = BorderStyle.Solid;
			s = HoverAppearance.Style;
			HoverAppearance.ContentShift = ButtonContentShiftType.MoveBottomRightFill;
			BorderDetails bd = s.BorderDetails;
			bd.ColorBottom = bd.ColorRight = Color.FromArgb(104, 104, 104);
			bd.ColorTop = bd.ColorLeft = Color.FromArgb(248, 248, 248);
			s = PressedAppearance.Style;
			bd = s.BorderDetails;
			bd.ColorBottom = bd.ColorRight = Color.FromArgb(248, 248, 248);
			bd.ColorTop = bd.ColorLeft = Color.FromArgb(104, 104, 104);
			s = FocusAppearance.Style;
			FocusAppearance.ContentShift = ButtonContentShiftType.OneStepShift;
			s.BorderColor = Color.FromArgb(144, 144, 144);
		}
/// <summary>
/// Applies Thin3D style.
/// </summary>
		private void DoThin3DBorders()
		{
			ResetAppearances();
			Shared.Style	s = Appearance.Style;
			s.BackColor = SystemColors.Control; 
			s.BorderColor = Color.FromArgb(248, 248, 248);
			s.BorderWidth = Unit.Pixel(1);
			s.BorderStyle = BorderStyle.Solid;
			BorderDetails bd = s.BorderDetails;
			bd.ColorBottom = bd.ColorRight = Color.FromArgb(104, 104, 104);
			s = PressedAppearance.Style;
			s.BorderColor = Color.FromArgb(248, 248, 248);
			bd = s.BorderDetails;
			bd.ColorTop = bd.ColorLeft = Color.FromArgb(104, 104, 104);
		}
		#endregion

		#region Render layer
		/// <summary>
		/// Returns an image URL of the ro0unding image to be displayed in this state. If null or empty then
		/// there is no image to display.
		/// </summary>
		/// <returns></returns>
		public override string GetRoundedImage()
		{
			// Only file-image rendering has an image. It returns null when rounded corners were
			// never created, which avoids creating them here.
			if (roundedCorners == null || roundedCorners.RenderingType != ButtonRoundedCornersType.FileImages)
				return null;
			// A disabled button without its own disabled image falls back to the normal ImageUrl.
			string	imageUrl = Enabled0 ? RoundedCorners.ImageUrl : RoundedCorners.DisabledImageUrl;
			if (imageUrl.Length == 0)
				imageUrl = RoundedCorners.ImageUrl;
			return imageUrl.Length != 0 ? ImagePath(imageUrl) : null;
		}
		/// <summary>
		/// Returns specified image from the buttons's rounding set.
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public override string GetRoundedImageAt(int state)
		{
			return RoundedCorners.ImageAt(state);
		}

		/// <summary>
		///  Returns the width or height of the button object when rounding image is specified.
		/// </summary>
		/// <param name="width"></param>
		/// <param name="max"></param>
		/// <returns></returns>
		public override int GetRoundedWidthHeight(bool width, bool max)
		{
			if (max)
			{
				// With max set, the size limits are returned. Otherwise the edge sizes are
				// returned: the bottom edge height or the right edge width.
				return !width ? RoundedCorners.MaxHeight : RoundedCorners.MaxWidth;
			}
			return !width ? RoundedCorners.HeightOfBottomEdge : RoundedCorners.WidthOfRightEdge;
		}
		/// <summary>
		/// Returns True if roundings are specified and rendered by tables
		/// </summary>
		/// <returns></returns>
		public override bool IsRoundedTable()
		{
			return roundedCorners != null && roundedCorners.RenderingType == ButtonRoundedCornersType.BordersByTableCells;
		}

		/// <summary>
		/// Resets all the button appearances to the default state.
		/// </summary>
		public override void ResetAppearances()
		{
			base.ResetAppearances();
			// Resetting also clears rounded corners, so every preset that resets loses user image
			// URLs, and the XP and Mac presets then treat them as unset.
			if (roundedCorners != null)
				roundedCorners.Reset();
		}
		#endregion
	}
}
