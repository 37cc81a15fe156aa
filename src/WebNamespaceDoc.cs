using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
using System.ComponentModel.Design;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Drawing.Design;

using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebDataInput
{
	//Enumerations -----

#region ClickHandler delegate

/// <summary>
/// Defines an event handler to handle a button being clicked
/// </summary>
public delegate void ClickHandler( object sender, ButtonEventArgs e );

#endregion //ClickHandler delegate

#region CustomButtonPressHandler delegate

/// <summary>
/// Defines an event handler to handle a custom button being pressed
/// </summary>
public delegate void CustomButtonPressHandler( object sender, EventArgs e );

#endregion //CustomButtonPressHandler delegate

#region CommandHandler delegate

/// <summary>
/// CommandHandler in conjunction with a CommandType of Event allows the user to navigate to different pages in the calendar.
/// </summary>
public delegate void CommandHandler( object sender, CommandEventArgs e );

#endregion //CommandHandler delegate

#region EnterKeyPressHandler delegate

/// <summary>
/// Defines an event handler to handle the Enter key being pressed
/// </summary>
public delegate void EnterKeyPressHandler( object sender, EventArgs e );

#endregion //EnterKeyPressHandler delegate

#region InvalidDateHandler delegate

/// <summary>
/// Defines an event handler to handle an invalid date being entered
/// </summary>
public delegate void InvalidDateHandler( object sender, InvalidDateEventArgs e );

#endregion //InvalidDateHandler delegate

#region InvalidNumberHandler delegate

/// <summary>
/// Defines an event handler to handle an invalid number being entered
/// </summary>
public delegate void InvalidNumberHandler( object sender, InvalidNumberEventArgs e );

#endregion //InvalidNumberHandler delegate

#region InvalidValueHandler delegate

/// <summary>
/// Defines an event handler to handle an invalid value being entered
/// </summary>
public delegate void InvalidValueHandler( object sender, EventArgs e );

#endregion //InvalidValueHandler delegate

#region ValueChangeHandler delegate

/// <summary>
/// Defines an event handler to handle a change of the value
/// </summary>
public delegate void ValueChangeHandler( object sender, ValueChangeEventArgs e );

#endregion //ValueChangeHandler delegate

#region DefaultTriangleImages enum

/// <summary>
/// Enumerator used by the WebDropDown.TriangleImage and WebDatePicker.TriangleImage properties to allow the user to select one of the default images supplied with the control.
/// </summary>
public enum DefaultTriangleImages
{
	/// <summary>
	/// Triangle is not displayed
	/// </summary>
	None = 0,
	/// <summary>
	/// References Small triangle supplied with the control
	/// </summary>
	Small = 2,
	/// <summary>
	/// References Normal triangle supplied with the controle
	/// </summary>
	Normal = 3,
	/// <summary>
	/// References Normal1 triangle supplied with the controle
	/// </summary>
	Normal1 = 4,
	/// <summary>
	/// References Normal2 triangle supplied with the control
	/// </summary>
	Normal2 = 5,
	/// <summary>
	/// References Large triangle supplied with the control
	/// </summary>
	Large = 6,
	/// <summary>
	/// References Largest triangle supplied with the control
	/// </summary>
	Largest = 7,
	/// <summary>
	/// References Arrow triangle supplied with the control
	/// </summary>
	Arrow = 8,
	/// <summary>
	/// References ArrowSmall triangle supplied with the control
	/// </summary>
	ArrowSmall = 9,
	/// <summary>
	/// References ArrowSmallest triangle supplied with the control
	/// </summary>
	ArrowSmallest = 10
};

#endregion //DefaultTriangleImages enum

#region ButtonDisplay enum

/// <summary>
/// Determines where the button of the control is displayed.
/// </summary>
public enum ButtonDisplay
{
	/// <summary>
	/// The button is not displayed.
	/// </summary>
	None = 0,
	/// <summary>
	/// The button is displayed on the right side.
	/// </summary>
	OnRight = 1,
	/// <summary>
	/// The button is displayed on the left side.
	/// </summary>
	OnLeft = 2
}

#endregion //ButtonDisplay enum

#region ButtonStylePreset enum

/// <summary>
/// The predefined button styles
/// </summary>
/// <example>
/// To set all the buttons in the WebPivotGrid using the ButtonStylePreset override the Page_Init event and set the StylePreset
/// <code>
/// protected override void Page_Init(EventArgs e)
/// {
///		this.WebPivotGrid1.StylePreset = Infragistics.WebUI.WebDataInput.ButtonStylePreset.Windows2000;
///		base.OnInit (e);
/// }
/// </code>
/// <code>
/// Protected Overrides Property Page_Init(ByVal e As EventArgs)
///		Me.WebPivotGrid1.StylePreset = Infragistics.WebUI.WebDataInput.ButtonStylePreset.Windows2000
///		MyBase.OnInit (e)
/// End Property
/// </code>
/// </example>
public enum ButtonStylePreset
{
	/// <summary>
	/// No style is applied.
	/// </summary>
	NotSet = -1,

	/// <summary>
	/// The Default style is applied.
	/// </summary>
	Default = 0,

	/// <summary>
	/// The Windows 2000 style is applied.
	/// </summary>
	Windows2000 = 1,

	/// <summary>
	/// The Windows XP Blue style is applied.
	/// </summary>
	WindowsXPBlue = 2,

	/// <summary>
	/// The Netscape style is applied.
	/// </summary>
	Netscape = 3,

	/// <summary>
	/// The Mac style is applied.
	/// </summary>
	Mac = 4,

	/// <summary>
	/// The Focus 3D Borders style is applied.
	/// </summary>
	Focus3DBorders = 5,

	/// <summary>
	/// The Thin 3D Borders style is applied
	/// </summary>
	Thin3DBorders = 6,

	/// <summary>
	/// The Office 2003 style for a toolbar button is applied.
	/// </summary>
	Office2003ToolbarButton = 7,

	/// <summary>
	/// The Visual Studio style for a toolbar drop down button is applied.
	/// </summary>
	VisualStudioToolbarButton = 8,

	/// <summary>
	/// The Visual Studio style for a popup toolbar button is applied.
	/// </summary>
	VisualStudioPopUpToolbarButton = 9,

	/// <summary>
	/// The PopUp 3D Borders style is applied a thin 3D border
	/// </summary>
	PopUp3DBorders = 10
}

#endregion //ButtonStylePreset enum

#region StylePreset enum

/// <summary>
/// The predefined styles
/// </summary>
/// <example>
/// To set all the styles in the WebDropDown using the StylePreset override the Page_Init event and set the StylePreset
/// <code>
/// protected override void Page_Init(EventArgs e)
/// {
///		this.WebDropDown1.StylePreset = Infragistics.WebUI.WebDataInput.StylePreset.Windows2000;
///		base.OnInit (e);
/// }
/// </code>
/// <code>
/// Protected Overrides Property Page_Init(ByVal e As EventArgs)
///		Me.WebDropDown1.StylePreset = Infragistics.WebUI.WebDataInput.StylePreset.Windows2000
///		MyBase.OnInit (e)
/// End Property
/// </code>
/// </example>
public enum StylePreset
{
	/// <summary>
	/// No style is applied.
	/// </summary>
	NoChange = -1,

	/// <summary>
	/// The Default style is applied.
	/// </summary>
	Default = 0,
	/// <summary>
	/// The Windows 2000 style is applied.
	/// </summary>
	Windows2000 = 1,
	/// <summary>
	/// The Windows XP Blue style is applied.
	/// </summary>
	WindowsXPBlue = 2,
	/// <summary>
	/// The Thin 3D Borders style is applied
	/// </summary>
	Thin3DBorders = 3,
	/// <summary>
	/// The Popup Flat Borders style is applied
	/// </summary>
	PopUpFlatBorders = 4,
	/// <summary>
	/// The Popup 3D Borders style is applied
	/// </summary>
	PopUp3DBorders = 5
};

#endregion //StylePreset enum

#region BrowserTarget enum

/// <summary>
/// Enumerator used by the LayoutStyle object's BrowserTarget property to allow the user to set whether the control displayed will be for an uplevel browser, a downlevel browser or one that is determined automatically by a User Agent string
/// </summary>
/// <example>
/// To set all the layouts (ie drop down menus, spin buttons etc) in the WebDropDown to UpLevel override the Page_Init event and set the BrowserTarget
/// <code>
/// protected override void Page_Init(EventArgs e)
/// {
///		this.WebDropDown1.BrowserTarget = Infragistics.WebUI.WebDataInput.BrowserTarget.UpLevel;
///		base.OnInit (e);
/// }
/// </code>
/// <code>
/// Protected Overrides Property Page_Init(ByVal e As EventArgs)
///		Me.WebDropDown1.BrowserTarget = Infragistics.WebUI.WebDataInput.BrowserTarget.UpLevel
///		MyBase.OnInit (e)
/// End Property
/// </code>
/// </example>
public enum BrowserTarget
{
	/// <summary>
	/// The UpLevel layout style is applied.
	/// </summary>
	UpLevel = 0,
	/// <summary>
	/// The DownLevel layout style is applied.
	/// </summary>
	DownLevel = 1,
	/// <summary>
	/// The layout style is applied based on information from the User Agent string.
	/// </summary>
	Auto = 2
}

#endregion //BrowserTarget enum

#region ButtonRoundedCornersType enum

/// <summary>
/// An enumerator to control how rounded corners on a button are rendered.
/// </summary>
/// <remarks>
/// You can explicitly set the appearance of each rounded corner of each button using images that you provide. This is accomplished 
/// by creating a stylesheet containing a class that has a name similar to: ".AnyClassName.RoundedImage X ClassCssClass A". In that name, 
/// AnyClassName is the ClassName of the calendar control. X is the number of the corner of the button (going clockwise starting at the upper left) and A is the state of the button (Normal, Hover, Selected or Disabled).
/// </remarks>
/// <example>
/// To set all the buttons in the WebPivotGrid to RoundedCornersType to FileImages override the Page_Init event and set the RoundedCornersType
/// <code>
/// protected override void Page_Init(EventArgs e)
/// {
///		this.WebPivotGrid1.RoundedCornersType = Infragistics.WebUI.WebDataInput.ButtonRoundedCornersType.FileImages;
///		base.OnInit (e);
/// }
/// </code>
/// <code>
/// Protected Overrides Property Page_Init(ByVal e As EventArgs)
///		Me.WebPivotGrid1.RoundedCornersType = Infragistics.WebUI.WebDataInput.ButtonRoundedCornersType.FileImages
///		MyBase.OnInit (e)
/// End Property
/// </code>
/// </example>
public enum ButtonRoundedCornersType
{ 
	/// <summary>
	/// Not rounded unless a predefined style is used.
	/// </summary>
	Auto = 0,
	/// <summary>
	/// No rounded corners.
	/// </summary>
	Disabled = 1,
	/// <summary>
	/// Images (uses two images) that form each rounded corner.
	/// </summary>
	FileImages = 2,
	/// <summary>
	/// Use (up to twelve custom controlled) table cells around the button to create a rounded appearance.
	/// </summary>
	BordersByTableCells = 3,
}

#endregion //ButtonRoundedCornersType enum

#region ButtonPostBackAction enum

/// <summary>
/// An enumerator to control how the button interacts with the browser to cause a postback.  
/// </summary> 
/// <remarks>
/// To make the postback occur with a keystroke or with
/// a click the appropriate action must be enabled.
/// </remarks>
/// <example>
/// To set all the buttons in the WebPivotGrid to create a post back only on a mouse click override the Page_Init event and set the ButtonKeyboardBehavior to include MouseClick
/// <code>
/// protected override void Page_Init(EventArgs e)
/// {
///		this.WebPivotGrid1.ButtonPostBackAction = Infragistics.WebUI.WebDataInput.ButtonPostBackAction.MouseClick;
///		base.OnInit (e);
/// }
/// </code>
/// <code>
/// Protected Overrides Property Page_Init(ByVal e As EventArgs)
///		Me.WebPivotGrid1.ButtonPostBackAction = Infragistics.WebUI.WebDataInput.ButtonPostBackAction.MouseClick
///		MyBase.OnInit (e)
/// End Property
/// </code>
/// </example>
public enum ButtonPostBackAction
{
	/// <summary>	
	/// MouseClick - The client-side click event will cause a post-back.
	/// The enum evaluates to zero, so it cannot be set directly (i.e., "PostBackOn= 0"). 
	/// <p>The action can be disabled using the &quot;-&quot; operator (i.e., "PostBackOn -= PostBackAction.MouseClick").
	/// </p>
	/// <p>The action can be enabled using the &quot;+&quot; operator (i.e., "PostBackOn += PostBackAction.MouseClick"). 
	/// Note that this action is usually not used since it is very easy to accidentally cause a post-back by clicking on the button.
	/// </p>
	/// </summary>
	MouseClick = 0,
	/// <summary>
	/// SpaceKey - The client-side click event will cause a post-back after giving focus to the button and then hitting the Spacebar key.
	/// <p>The action can be enabled using the &quot;+&quot; operator (i.e., "PostBackOn += PostBackAction.SpaceKey").
	/// </p>
	/// </summary>
	SpaceKey = 1,
	/// <summary>
	/// EnterKey - The client-side click event will cause a post-back after giving focus to the button and then hitting the Enter/Return key.
	/// <p>The action can be enabled using the &quot;+&quot; operator (i.e., "PostBackOn += PostBackAction.EnterKey").
	/// </p>
	/// </summary>
	EnterKey = 2,
	/// <summary>
	/// AccessKey - The client-side click event will cause a post-back when the Access key index number combination is pressed.
	/// <p>The action can be enabled using the &quot;+&quot; operator (i.e., "PostBackOn += PostBackAction.AccessKey"). This action also requires the AccessKey property to be set.
	/// </p>
	/// </summary>
	AccessKey = 3,
	/// <summary>	
	/// Custom - The client-side click event will cause a post-back when the custom key event occurs.
	/// </summary>
	Custom = 4
}

#endregion //ButtonPostBackAction enum

#region MaskDataMode enum

/// <summary>
/// Chooses how much of the masked text the Value property returns. Values from RawTextWithLiterals
/// (3) upward are read through the display-text path, which keeps literals. Lower values are read
/// through the raw-text path, which keeps only the mask positions. Any new member must be placed
/// with that "&gt;= 3" split in mind.
/// </summary>
public enum MaskDataMode
{
	/// <summary>
	/// The default.
	/// </summary>
	RawText = 0,
	/// <summary>
	/// Unfilled positions whose mask code is odd (required) are returned as EmptyPositionChar.
	/// Unfilled optional positions are dropped.
	/// </summary>
	RawTextWithRequiredPrompts = 1,
	/// <summary>
	/// Every unfilled mask position, required or optional, is returned as EmptyPositionChar.
	/// </summary>
	RawTextWithAllPrompts = 2,
	/// <summary>
	/// Literals are kept and unfilled positions are dropped. This is the first value handled by the
	/// display-text path.
	/// </summary>
	RawTextWithLiterals = 3,
	/// <summary>
	/// Literals and unfilled required positions are kept. Unfilled optional positions (even mask
	/// codes) are dropped.
	/// </summary>
	RawTextWithRequiredPromptsAndLiterals = 4,
	/// <summary>
	/// Every position is returned, with each unfilled one replaced by the supplied empty character.
	/// </summary>
	AllText = 5,
};

#endregion //MaskDataMode enum

#region MaskDisplayMode enum

/// <summary>
/// An enumerator to set the behavior of the Mask when the WebMaskEdit control is empty.
/// </summary>
/// <remarks>
/// <para class="body">When the <b>Mask</b> display mode is set then the mask is always displayed in the text box.  Since the text box is not big enough to show the entire Mask then a portion of the Mask is shown at any given time.  The rest of the Mask can be seen by pressing key arrows on the keyboard.</para>
/// <seealso cref="WebMaskEdit.DisplayMode"/>
/// </remarks>
public enum MaskDisplayMode
{
	/// <summary>
	/// Mask is always displayed
	/// </summary>
	Mask = 0,
	/// <summary>
	/// Show text box text only if there is something in it.
	/// </summary>
	BlankWhenEmpty = 1,
};

#endregion //MaskDisplayMode enum

#region MinDecimalPlaces enum

/// <summary>
/// An enumerator to set the minimum number of decimal places displayed when a NumericEdit is not focused.
/// </summary>
/// <remarks>
/// <seealso cref="WebNumericEdit.MinDecimalPlaces"/>
/// </remarks>
public enum MinDecimalPlaces
{
	/// <summary>
	/// No minimum is set.
	/// </summary>
	SameAsDecimalPlaces = -1,
	/// <summary>
	/// A minimum of zero decimal places is set.
	/// </summary>
	None = 0,
	/// <summary>
	/// A minimum of one decimal place is set.
	/// </summary>
	One = 1,
	/// <summary>
	/// A minimum of two decimal places is set.
	/// </summary>
	Two = 2,
	/// <summary>
	/// A minimum of three decimal places is set.
	/// </summary>
	Three = 3,
	/// <summary>
	/// A minimum of four decimal places is set.
	/// </summary>
	Four = 4,
	/// <summary>
	/// A minimum of five decimal places is set.
	/// </summary>
	Five = 5,
	/// <summary>
	/// A minimum of six decimal places is set.
	/// </summary>
	Six = 6,
	/// <summary>
	/// A minimum of seven decimal places is set.
	/// </summary>
	Seven = 7,
	/// <summary>
	/// A minimum of eight decimal places is set.
	/// </summary>
	Eight = 8
}

#endregion //MinDecimalPlaces enum

#region NumericDataMode enum

/// <summary>
/// An enumerator to determine the data mode of the NumericEdit.
/// </summary>
/// <remarks>
/// <seealso cref="WebNumericEdit.DataMode"/>
/// </remarks>
public enum NumericDataMode
{
	/// <summary>The data mode is Text.The actual data type value of the NumericEdit value is string.</summary>
	Text = 0,
	/// <summary>The data mode is Double. The actual data type value of the NumericEdit value is double.</summary>
	Double = 1,
	/// <summary>The data mode is Float. The actual data type value of the NumericEdit value is float.</summary>
	Float = 2,
	/// <summary>The data mode is Decimal. The  actual data type value of the NumericEdit value is decimal.</summary>
	Decimal = 3,
	/// <summary>The data mode is Long. The actual data type value of the NumericEdit value is long.</summary>
	Long = 4,
	/// <summary>The data mode is ULong. The actual data type value of the NumericEdit value is ulong.</summary>
	Ulong = 5,
	/// <summary>The data mode is Int. The actual data type value of the NumericEdit value is int.</summary>
	Int = 6,
	/// <summary>The data mode is UInt. The actual data type value of the NumericEdit value is uint.</summary>
	Uint = 7,
	/// <summary>The data mode is Short. The actual data type value of the NumericEdit value is short</summary>
	Short = 8,
	/// <summary>The data mode is UShort. The actual data type value of the NumericEdit value is ushort.</summary>
	Ushort = 9,
	/// <summary>The data mode is SByte. The actual data type value of the NumericEdit value is sbyte.</summary>
	Sbyte = 10,
	/// <summary>The data mode is Byte. The actual data type value of the NumericEdit value is byte.</summary>
	Byte = 11
};

#endregion //NumericDataMode enum

#region DateDataMode enum

/// <summary>
/// An enumerator to determine the data mode of the DateEdit.
/// </summary>
/// <remarks>
/// <seealso cref="WebDateEdit.DataMode"/>
/// </remarks>
public enum DateDataMode
{
	/// <summary>The DateTimeEdit will return a DateTime value</summary>
	Date = 0,
	/// <summary>The DateTimeEdit will return the format string of the DateTimeEdit as the value</summary>
	EditModeText = 1,
	/// <summary>The DateTimeEdit will return the text value of the displayed DateTime as the value</summary>
	Text = 2,
	/// <summary>The DateTimeEdit will return a nullable DateTime value, returning null when the value is not set</summary>
	DateOrNull = 4,
	/// <summary>The DateTimeEdit will return a DateTime value or NULL if the value is not set</summary>
	DateOrDBNull = 8
};

#endregion //DateDataMode enum

#region InvalidValueType enum

/// <summary>
/// Specifies the type of value entered into an edit type control that caused an InvalidValue event to fire.
/// </summary>
public enum InvalidValueType 
{
	/// <summary>
	/// DateEdits, NumericEdits and MaskEdits will return Infragistics.WebUI.WebDataInput.InvalidValueType.Invalid when the value assigned to it is not valid for the data type. <seealso cref="WebDateEdit"/> <seealso cref="WebNumericEdit"/> <seealso cref="WebMaskEdit"/>
	/// </summary>
	Invalid = 0,
	/// <summary>
	/// NumericEdits and DateEdits will return Infragistics.WebUI.WebDataInput.InvalidValueType.MinMaxLimit if the MinValue or MaxValue is set by the user and the value assigned to the field is not within the range. <seealso cref="WebDateEdit"/> <seealso cref="WebNumericEdit"/>
	/// </summary>
	MinMaxLimit = 1,
	/// <summary>
	/// MaskEdits will return Infragistics.WebUI.WebDataInput.InvalidValueType.FieldValue if the value is not valid for that field. For example, if a &quot;date&quot; edit field is set to 02-34-2030 then InvalidDate will return Infragistics.WebUI.WebDataInput.InvalidValueType.FieldValue. <seealso cref="WebMaskEdit"/>
	/// </summary>
	FieldValue = 2
};

#endregion //InvalidValueType enum

#region SelectionOnFocus enum

/// <summary>
/// An enumerator to determine the behavior when a MaskEdit gets focus.
/// </summary>
public enum SelectionOnFocus
{
	/// <summary>
	/// On receiving focus all the text in the MaskEdit is selected.
	/// </summary>
	SelectAll = 0,
	/// <summary>
	/// On receiving focus all the text in the MaskEdit is selected with the caret moved to the beginning of the text.
	/// </summary>
	CaretToBeginning = 1,
	/// <summary>
	/// On receiving focus all the text in the MaskEdit is selected with the caret moved to the end of the text.
	/// </summary>
	CaretToEnd = 2
};

#endregion //SelectionOnFocus enum
}
