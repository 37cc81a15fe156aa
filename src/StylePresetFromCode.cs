using System.Drawing;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Applies a StylePreset to a WebTextEdit: to the edit's own border and to its
	/// ButtonsAppearance styles, the way WebImageButton's presets style the button.
	/// </summary>
	internal sealed class StylePresetFromCode
	{
		/// <summary>
		/// Border colour of a Windows XP edit field.
		/// </summary>
		internal static readonly Color XPBorderColor = Color.FromArgb(127, 157, 185);

		private static readonly Color XPButtonColor = Color.FromArgb(193, 211, 251);
		private static readonly Color XPButtonBorderColor = Color.FromArgb(180, 200, 246);
		private static readonly Color XPHoverColor = Color.FromArgb(225, 234, 254);
		private static readonly Color XPPressedColor = Color.FromArgb(152, 181, 244);
		private static readonly Color XPDisabledColor = Color.FromArgb(244, 244, 240);
		private static readonly Color XPDisabledBorderColor = Color.FromArgb(232, 232, 223);
		private static readonly Color Light = Color.FromArgb(248, 248, 248);
		private static readonly Color Dark = Color.FromArgb(104, 104, 104);

		private static readonly string[] PresetProperties = { "BorderColor", "BorderWidth", "BorderStyle", "BorderDetails", "ButtonsAppearance", "UseBrowserDefaults" };

		/// <summary>
		/// Applies the preset; NoChange leaves everything as it is. Every other preset first
		/// clears the edit's border details and its four button styles, and only Default turns
		/// UseBrowserDefaults on. With updateDesigner the designer is told of the changed
		/// properties.
		/// </summary>
		internal static void Preset(WebTextEdit edit, StylePreset preset, bool updateDesigner)
		{
			if (preset == StylePreset.NoChange)
				return;
			ButtonsAppearance buttons = edit.ButtonsAppearance;
			buttons.ResetButtonStyle();
			buttons.ResetButtonHoverStyle();
			buttons.ResetButtonPressedStyle();
			buttons.ResetButtonDisabledStyle();
			edit.BorderDetails.Reset();
			switch (preset)
			{
				case StylePreset.Default:
					SetBorder(edit.ControlStyle, Color.Empty, Unit.Empty, BorderStyle.NotSet);
					break;
				case StylePreset.Windows2000:
					SetBorder(edit.ControlStyle, Color.Empty, Unit.Pixel(2), BorderStyle.Inset);
					SetBorder(buttons.ButtonStyle, Color.Empty, Unit.Pixel(2), BorderStyle.Outset);
					buttons.ButtonStyle.BackColor = SystemColors.Control;
					SetBorder(buttons.ButtonPressedStyle, Color.Empty, Unit.Pixel(2), BorderStyle.Inset);
					break;
				case StylePreset.WindowsXPBlue:
					WindowsXPBlue(edit, true, buttons.ButtonStyle, null);
					break;
				case StylePreset.Thin3DBorders:
					// The field looks sunk in, the buttons raised until pressed.
					SetBorder(edit.ControlStyle, Light, Unit.Pixel(1), BorderStyle.Solid);
					SetSides(edit.BorderDetails, Dark, Light);
					SetBorder(buttons.ButtonStyle, Light, Unit.Pixel(1), BorderStyle.Solid);
					SetSides(buttons.ButtonStyle.BorderDetails, Light, Dark);
					buttons.ButtonStyle.BackColor = SystemColors.Control;
					SetBorder(buttons.ButtonPressedStyle, Light, Unit.Pixel(1), BorderStyle.Solid);
					SetSides(buttons.ButtonPressedStyle.BorderDetails, Dark, Light);
					break;
				case StylePreset.PopUpFlatBorders:
					// Flat buttons that show a coloured frame when the mouse is over them or they are
					// pressed.
					Color frame = Color.FromArgb(0x25, 0x6C, 0xB4);
					SetBorder(edit.ControlStyle, frame, Unit.Pixel(1), BorderStyle.Solid);
					SetBorder(buttons.ButtonStyle, SystemColors.Control, Unit.Pixel(1), BorderStyle.Solid);
					buttons.ButtonStyle.BackColor = SystemColors.Control;
					SetBorder(buttons.ButtonHoverStyle, frame, Unit.Pixel(1), BorderStyle.Solid);
					buttons.ButtonHoverStyle.BackColor = Color.FromArgb(0xBC, 0xD7, 0xF1);
					SetBorder(buttons.ButtonPressedStyle, frame, Unit.Pixel(1), BorderStyle.Solid);
					buttons.ButtonPressedStyle.BackColor = Color.FromArgb(0x92, 0xB8, 0xE7);
					break;
				case StylePreset.PopUp3DBorders:
					// Buttons show raised edges under the mouse and sunk edges when pressed.
					SetBorder(edit.ControlStyle, Light, Unit.Pixel(1), BorderStyle.Solid);
					SetSides(edit.BorderDetails, Dark, Light);
					SetBorder(buttons.ButtonStyle, Color.Transparent, Unit.Pixel(1), BorderStyle.Solid);
					buttons.ButtonStyle.BackColor = SystemColors.Control;
					SetSides(buttons.ButtonHoverStyle.BorderDetails, Light, Dark);
					SetSides(buttons.ButtonPressedStyle.BorderDetails, Dark, Light);
					break;
			}
			edit.UseBrowserDefaults = preset == StylePreset.Default;
			if (!updateDesigner)
				return;
			foreach (string property in PresetProperties)
				edit.UpdateDesigner(property);
		}

		/// <summary>
		/// Fills style with the Windows XP blue look of an edit button. With own, the look goes
		/// into the edit's own styles: its border and its hover, pressed and disabled button
		/// styles. Otherwise style is the renderer's scratch style, which is cleared first and
		/// gets the edit's ButtonStyle values over the XP colours, and the renderer's hover,
		/// pressed and disabled CSS get the XP colours.
		/// </summary>
		internal static void WindowsXPBlue(WebTextEdit edit, bool own, Shared.Style style, RenderUpLevel renderer)
		{
			if (!own)
				style.Reset();
			SetXP(style, XPButtonColor, XPButtonBorderColor);
			if (!own)
				style.Merge(edit.ButtonsAppearance.ButtonStyle, false);
			if (own)
			{
				ButtonsAppearance buttons = edit.ButtonsAppearance;
				SetXP(buttons.ButtonHoverStyle, XPHoverColor, XPButtonBorderColor);
				SetXP(buttons.ButtonPressedStyle, XPPressedColor, XPButtonBorderColor);
				SetXP(buttons.ButtonDisabledStyle, XPDisabledColor, XPDisabledBorderColor);
				SetBorder(edit.ControlStyle, XPBorderColor, Unit.Pixel(1), BorderStyle.Solid);
			}
			if (renderer == null)
				return;
			renderer.buttonHoverStyleString = Css(XPHoverColor, XPButtonBorderColor);
			renderer.buttonPressedStyleString = Css(XPPressedColor, XPButtonBorderColor);
			renderer.buttonDisabledStyleString = Css(XPDisabledColor, XPDisabledBorderColor);
		}

		private static void SetXP(Shared.Style style, Color back, Color border)
		{
			style.BackColor = back;
			SetBorder(style, border, Unit.Pixel(1), BorderStyle.Solid);
		}

		private static void SetBorder(System.Web.UI.WebControls.Style style, Color color, Unit width, BorderStyle borderStyle)
		{
			style.BorderColor = color;
			style.BorderWidth = width;
			style.BorderStyle = borderStyle;
		}

		private static void SetSides(BorderDetails details, Color topLeft, Color bottomRight)
		{
			details.ColorTop = details.ColorLeft = topLeft;
			details.ColorBottom = details.ColorRight = bottomRight;
		}

		private static string Css(Color back, Color border)
		{
			return "background-color:" + ColorTranslator.ToHtml(back) + ";border-color:" + ColorTranslator.ToHtml(border) + ";";
		}
	}
}
