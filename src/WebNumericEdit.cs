/*
 * Provides a server-side numeric editor whose value is kept only as culture-invariant numeric text
 * (ValueText), which every typed property converts on demand. Typed getters send that text through
 * GetFromCleanText, which parses it as double, re-reads it as decimal where that keeps exact
 * digits, and clamps the result into the range of the requested type. Typed input passes through
 * SetTxt, which strips everything except digits, one decimal character, an exponent and a single
 * leading minus. Display text is built in two steps: NumberToString rounds, expands exponents and
 * pads decimals, then records endOfInteger, and GetTxt reads that field to place group separators
 * and apply the culture's negative pattern, so the two must run back to back. RenderProps writes
 * the culture's format settings and the value range as a positional argument list for client
 * script. SetPostValue takes the posted value and any invalid-entry details, which OnInvalidValue
 * passes to InvalidValue subscribers.
 */
using System; 
using System.Text; 
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Util.Serialization;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Infragistics exposes numeric input functionality through the use of the <b>WebNumericEdit</b> that can be bound to 
	/// various numeric data types and can have a significant number of associated properties.
	/// </summary>
	/// <remarks>
	/// 	<p class="body">
	/// 		<b>WebNumericEdit </b>control referenced from the WebNumericEdit.dll assembly exposes advanced numeric input 
	/// functionality that can be bound to various types such as integer, byte, float, double etc. You can use numeric editor
	/// to enter any valid numeric value. WebNumericEdit control also supports "Cut", "Copy" and "Paste" functionality. 
	/// This control also allows you to specify range of acceptable valid numeric values. In addition, WebNumeric Edit 
	/// supports Culture-Sensitive values where users can select specific culture from the associated property dialog box
	/// to apply culture-specific display formatting.
	/// </p>
	/// <p class="body">
	/// 		<b>WebNumericEdit</b> control exposes a smart client and server-side API that can be very easily integrated into your Web application. If you are using Microsoft ASP.NET, you can utilize a rich Design-time environment to visually configure the control behavior. <b>WebNumericEdit</b> also supports any modern browser including Microsoft Internet Explorer, Mozilla Firefox, Safari and Opera.
	/// </p>
	/// </remarks>
	[LicenseProviderAttribute(typeof(UltraLicenseProvider))]
	[UltraLicense("WebDataInput.WebNumericEdit")]
	[ToolboxData("<{0}:WebNumericEdit runat=server></{0}:WebNumericEdit>")]
	[ValidationProperty("ValueText")]


	public class WebNumericEdit : WebTextEdit, ISupportPresetSerialization
	{
		/// <summary>
		/// Delegate chain behind the InvalidValue event; OnInvalidValue invokes it only when posted
		/// data produced InvalidNumberEventArgs.
		/// </summary>
		private InvalidNumberHandler invalidValueHandler;
		/// <summary>
		/// Lazily built from the culture name stored in view state under CultureID; null makes
		/// NumberFormat fall back to the thread's current culture.
		/// </summary>
		private CultureInfo culture;
		/// <summary>
		/// Explicitly set or cached format; NumberFormat caches into it only at run time once
		/// renderer exists, after which later Culture changes no longer affect formatting unless
		/// this is set again.
		/// </summary>
		private NumberFormatInfo numberFormat;
		/// <summary>
		/// '\0' means not yet computed; GetDot fills it on first use and returns the cached char
		/// afterwards.
		/// </summary>
		private char dotChar = '\0';
		/// <summary>
		/// '\0' means not yet computed; GetMinus fills it on first use.
		/// </summary>
		private char minusChar = '\0';
		/// <summary>
		/// Written by NumberToString as the index where integer digits end, counting a leading
		/// minus, and read by GetTxt to place group separators; for "-1234.50" it is 5.
		/// </summary>
		internal int endOfInteger = 0;
		
		#region Internal Constants

		/// <summary>
		/// Short view-state keys for properties declared here; the other keys used below
		/// (DataModeID, NullTextID and so on) are inherited members.
		/// </summary>
		internal const string MinimumDecimalsID = "A1";
		internal const string NegativeForeColorID = "B1";
		private const string CultureID = "D1";
		
		#endregion // Internal Constants

		#region Constructor

		/// <summary>
		/// Creates a new instance of WebNumericEdit.
		/// </summary>
		public WebNumericEdit( ) : base()
		{
			

			// Set custom default values.
			//
			this.editType		= EditType.NumericType;
		}

		#endregion // Constructor

		#region Public Methods

		/// <summary>
		/// Resets ValueText to its initial (unchanged) value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetValue( )
		{
			// An empty ValueText is what every getter treats as no value, so this clears the
			// control.
			this.ValueText = string.Empty;

			// The override below first reports "ValueText" to the designer and then runs the base
			// notification.
			this.UpdateDesigner0( );

			return;
		}
		

		#endregion

		#region Public Properties

		#region DataMode
		/// <summary>
		/// Gets/sets the data type that this control should represent.
		/// </summary>
		[DefaultValue(NumericDataMode.Double)]
		[LocalizedDescription("LD_NumericEdit_DataMode")]
		[LocalizedCategory("LC_Data")]
		public NumericDataMode DataMode
		{
			get
			{
				// A missing or wrongly typed view-state entry falls back to Double, matching the
				// DefaultValue attribute.
				object o = this.ViewState[ DataModeID ];

				if ( ! (o is NumericDataMode) )
					return NumericDataMode.Double;

				return (NumericDataMode) o;
			}

			set
			{
				this.ViewState[ DataModeID ] = value;
				// DataMode changes how ValueText is converted, so the designer is told that Value
				// changed even though the stored text did not.
				this.UpdateDesigner( "Value" );
			}
		}
		#endregion

		#region NullText
		/// <summary>
		/// Gets/sets the text that represents the NULL value of this control.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_NumericEdit_NullText")]
		[DefaultValue("")]
		public string NullText
		{
			get
			{
				// SetTxt maps input equal to this text to empty, and GetTxt shows it for an empty
				// value when Nullable is true.
				object o = this.ViewState[ NullTextID ];

				if ( ! (o is string) )
					return string.Empty;

				return (string) o;
			}

			set
			{
				this.ViewState[ NullTextID ] = value;
			}
		}
		#endregion

		#region NegativeForeColor
		/// <summary>
		/// Gets/sets the color displayed when the value is a negative number.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_NumericEdit_NegativeForeColor")]
		[DefaultValue(typeof(Color), "")]
		public Color NegativeForeColor
		{
			get
			{
				// Color.Empty makes RenderProps send two empty color strings to the client.
				object o = this.ViewState[ NegativeForeColorID ];

				if ( ! (o is Color) )
					return Color.Empty;

				return (Color) o;
			}
			set
			{
				this.ViewState[ NegativeForeColorID ] = value;
			}
		}
		#endregion

		#region MinimumDecimals
		/// <summary>
		/// Gets/sets the minimum amount of decimal places that should be displayed for this control.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[DefaultValue(MinDecimalPlaces.None)]
		[LocalizedDescription("LD_NumericEdit_MinDecimalPlaces")]
		public virtual MinDecimalPlaces MinDecimalPlaces
		{
			get
			{
				// NumberToString and RenderProps use the integer value of this enum; a negative
				// value means "use the format's decimal digit count" in both.
				object o = this.ViewState[ MinimumDecimalsID ];

				if ( ! (o is MinDecimalPlaces) )
					return MinDecimalPlaces.None;
					
				return (MinDecimalPlaces) o;
			}
			set
			{
				this.ViewState[ MinimumDecimalsID ] = value;
			}
		}
		#endregion

		#region MaxValue
		/// <summary>
		/// Gets/sets the maximum number that this control can have.
		/// </summary>
		[TypeConverter(typeof(StringDoubleConverter))]		
		[LocalizedCategory("LC_Data")]
		[DefaultValue(double.NaN)]
		[LocalizedDescription("LD_NumericEdit_MaxValue")]
		public double MaxValue
		{
			get
			{
				// NaN means no upper bound: ValidateRange skips it and RenderProps substitutes the
				// maximum of the current DataMode.
				object o = this.ViewState[ MaxValueID ];

				if ( ! (o is double) )
					return double.NaN;

				return (double) o;
			}
			set
			{
				// The designer is refreshed because the bound can change what an empty value
				// displays, via ValidateRange(0).
				this.ViewState[ MaxValueID ] = value;
				this.UpdateDesigner0( );
			}
		}
		#endregion

		#region MinValue
		/// <summary>
		/// Gets/sets the minimum number that this control can have.
		/// </summary>
		[TypeConverter(typeof(StringDoubleConverter))]		
		[DefaultValue(double.NaN)]
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_NumericEdit_MinValue")]
		public double MinValue
		{
			get
			{
				// NaN means no lower bound, handled the same way as MaxValue.
				object o = this.ViewState[ MinValueID ];

				if ( ! (o is double) )
					return double.NaN;

				return (double) o;
			}
			set
			{
				// Setting a lower bound above zero changes the substitute shown for an empty,
				// non-nullable value.
				this.ViewState[ MinValueID ] = value;
				this.UpdateDesigner0( );
			}
		}
		#endregion

		#region SelectionOnFocus
		
		/// <summary>
		/// Gets/sets which part of the text is selected when this control receives focus.
		/// </summary>
		[DefaultValue(SelectionOnFocus.SelectAll)]
		public override SelectionOnFocus SelectionOnFocus
		{
			get
			{
				// Overridden so a numeric editor defaults to selecting its whole text.
				object o = this.ViewState[ SelectionOnFocusID ];

				if ( ! (o is SelectionOnFocus) )
					return SelectionOnFocus.SelectAll;

				return (SelectionOnFocus) o;
			}

			set
			{
				this.ViewState[ SelectionOnFocusID ] = value;
			}
		}
		#endregion

		#region HorizontalAlign
		/// <summary>
		/// Gets/sets how this control should horizontally align its text.
		/// </summary>
		[DefaultValue(HorizontalAlign.Right)]
		public override HorizontalAlign HorizontalAlign
		{
			get
			{
				// Numbers default to right alignment, unlike the base control.
				object o = this.ViewState[ HorizontalAlignID ];

				if ( ! (o is HorizontalAlign) )
					return HorizontalAlign.Right;

				return (HorizontalAlign) o;
			}
			set
			{
				this.ViewState[ HorizontalAlignID ] = value;
			}
		}
		#endregion

		#region Nullable
		/// <summary>
		/// Gets/sets whether this control will allow a NULL value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		public override bool Nullable
		{
			get
			{
				// Re-exposed for browsing only; when false, empty text is replaced by
				// ValidateRange(0) both in typed getters and in GetTxt instead of showing
				// NullText.
				return base.Nullable;
			}
			set
			{
				base.Nullable = value;
			}
		}
		#endregion

		#region SpinButtons
		/// <summary>
		/// Gets/sets where spin buttons, if any, should be displayed for this control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		public override SpinButtons SpinButtons
		{
			get
			{
				// Re-exposed for browsing; the value itself comes from the base control.
				return base.SpinButtons;
			}
		}
		#endregion

		#region AllowAltPlusDigits
		/// <summary>
		/// Gets/sets whether the text of this control can be changed with Alt+NumPad digits key presses.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AllowAltPlusDigits
		{
			get
			{
				// Alt+NumPad entry is always off for this editor; assignments are ignored.
				return false;
			}
			set
			{
			}
		}
		#endregion

		#region Password Mode
		/// <summary>
		/// Gets/sets whether this control will display its text as and will be used to enter a password.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override bool PasswordMode
		{
			get
			{
				// Delegates to the base control but is hidden from the property grid and editor.
				return base.PasswordMode;
			}
			set
			{
				base.PasswordMode = value;
			}
		}
		#endregion

		#region Spin Wrap
		/// <summary>
		/// Gets/sets whether this control will "wrap" when a value goes out of its range.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		public override bool SpinWrap
		{
			get
			{
				// Re-exposed for browsing; behavior comes from the base control.
				return base.SpinWrap;
			}
			set
			{
				base.SpinWrap = value;
			}
		}
		#endregion
		
		#region ValueDouble
		/// <summary>
		/// Sets/retrieves the value of this control in terms of double.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public double ValueDouble
		{
			get
			{
				// allowNull is false, so empty text becomes ValidateRange(0) when the control is
				// not Nullable; otherwise it stays NaN.
				object o = this.GetFromCleanText( NumericDataMode.Double, false );

				try
				{
					// Unboxing requires the exact stored type, so anything not boxed as double
					// throws here and is handled below.
					return (double) o;
				}
				catch( System.InvalidCastException )
				{
				}

				// Applies to conversion from Float.
				//
				if ( o is float )
					return (float) o;

				// Any other boxed type yields NaN.
				return double.NaN;
			}
			set
			{
				// NaN clears the value; other values are written with the invariant culture so
				// GetFromCleanText can parse them back, e.g. 1234.5 becomes "1234.5".
				this.ValueText = double.IsNaN( value ) ? string.Empty : value.ToString( CultureInfo.InvariantCulture );
			}
		}
		#endregion

		#region ValueFloat
		/// <summary>
		/// Sets/retrieves the value of this control in terms of float.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public float ValueFloat
		{
			get
			{
				try
				{
					// Float mode boxes a float, so this unboxing matches; out-of-range values were
					// already clamped to float.MinValue or float.MaxValue.
					return (float) this.GetFromCleanText( NumericDataMode.Float, false );
				}
				catch( System.InvalidCastException )
				{
				}

				// Returned only if the boxed result was not a float.
				return float.NaN;
			}
			set
			{
				// Written with the invariant culture like every typed setter, independent of the
				// display culture.
				this.ValueText = value.ToString( CultureInfo.InvariantCulture );
			}
		}
		#endregion

		#region ValueLong
		/// <summary>
		/// Sets/retrieves the value of this control in terms of long.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public long ValueLong
		{
			get
			{
				try
				{
					// GetFromCleanText clamps at ±2^63 before converting, so huge text yields
					// long.MaxValue or long.MinValue rather than an overflow.
					return (long) this.GetFromCleanText( NumericDataMode.Long, false );
				}
				catch( System.InvalidCastException )
				{
				}

				return (long) 0;
			}
			set
			{
				// The same invariant text is later reinterpreted through DataMode when read back
				// through Value.
				this.ValueText = value.ToString( CultureInfo.InvariantCulture );
			}
		}
		#endregion

		#region ValueInt
		/// <summary>
		/// Sets/retrieves the value of this control in terms of int.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int ValueInt
		{
			get
			{
				try
				{
					// Values are clamped before conversion, e.g. "3000000000" yields int.MaxValue
					// and "-3000000000" yields int.MinValue.
					return (int) this.GetFromCleanText( NumericDataMode.Int, false );
				}
				catch( System.InvalidCastException )
				{
				}

				return 0;
			}
			set
			{
				this.ValueText = value.ToString( CultureInfo.InvariantCulture );
			}
		}
		#endregion

		#region ValueShort
		/// <summary>
		/// Sets/retrieves the value of this control in terms of short.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public short ValueShort
		{
			get
			{
				try
				{
					// Clamped to the short range first, e.g. "-40000" yields Int16.MinValue.
					return (short) this.GetFromCleanText( NumericDataMode.Short, false );
				}
				catch( System.InvalidCastException )
				{
				}

				return 0;
			}
			set
			{
				this.ValueText = value.ToString( CultureInfo.InvariantCulture );
			}
		}
		#endregion

		#region ValueByte
		/// <summary>
		/// Sets/retrieves the value of this control in terms of byte.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public byte ValueByte
		{
			get
			{
				try
				{
					// Byte has no negatives, so "-5" yields 0 and "300" yields 255.
					return (byte) this.GetFromCleanText( NumericDataMode.Byte, false );
				}
				catch( System.InvalidCastException )
				{
				}

				return 0;
			}
			set
			{
				this.ValueText = value.ToString( CultureInfo.InvariantCulture );
			}
		}
		#endregion

		#region ValueDecimal
		/// <summary>
		/// Sets/retrieves the value of this control in terms of decimal.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public decimal ValueDecimal
		{
			get
			{
				try
				{
					// Decimal mode returns decimal.MaxValue or decimal.MinValue for magnitudes at
					// or beyond about 7.9e28.
					return (decimal) this.GetFromCleanText( NumericDataMode.Decimal, false );
				}
				catch( System.InvalidCastException )
				{
				}

				return 0;
			}
			set
			{
				// Decimal's invariant text keeps its exact digits, e.g. 0.10m is stored as "0.10".
				this.ValueText = value.ToString( CultureInfo.InvariantCulture );
			}
		}
		#endregion

		#region New Functionality

		#region ValueText
		/// <summary>
		/// Gets or sets the culture-independent value of this control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue( "" )]
		[Browsable(false)]
		public string ValueText
		{
			get
			{
				// PersistantText is inherited storage and the single source of truth; every typed
				// property reads and writes through it.
				return this.PersistantText;
			}
			set
			{
				this.PersistantText = value;
			}
		}		
		#endregion

		#region Value
		/// <summary>
		/// Gets/sets the value of this control.
		/// </summary>
		[TypeConverter(typeof(ValueStringConverter))]
		public override object Value
		{
			get
			{
				// Uses allowNull false, so a non-nullable control never reports NaN here for empty
				// text.
				return this.GetFromCleanText( this.DataMode, false );
			}

			set
			{
				// Dispatches on the runtime type to the matching typed setter, and each one writes
				// invariant text.
				if ( value is double )
					this.ValueDouble = (double) value;
				else if ( value is float )
					this.ValueFloat = (float) value;
				else if ( value is long )
					this.ValueLong = (long) value;
				else if ( value is int )
					this.ValueInt = (int) value;
				else if ( value is short )
					this.ValueShort = (short) value;
				else if ( value is byte )
					this.ValueByte = (byte) value;
				else if ( value is decimal )
					this.ValueDecimal = (decimal) value;
				else
				{
					// Null and DBNull both clear the value: the empty string reaches the Text
					// setter, where SetTxt returns empty.
					if ( null == value || value is System.DBNull )
						value = string.Empty;
						
					if ( ! (value is string) )
					{
						try
						{
							this.ValueDecimal = (decimal) value;
							return;
						}
						catch( System.InvalidCastException )
						{
						}
					}

					// Remaining objects are converted with ToString and cleaned by SetTxt through
					// the Text setter.
					try
					{
						value = value.ToString( );
					}
					catch( System.SystemException )
					{
						// A failing ToString clears the value instead of propagating the
						// exception.
						value = string.Empty;
					}

					// Going through Text rather than ValueText makes the string pass SetTxt's
					// cleaning first.
					this.Text = (string) value;
				}

				return;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool				ShouldSerializeValue( )
		{
			// The designer persists Value only when there is stored text.
			return this.ValueText.Length > 0;
		}
		
	
		#endregion

		#region Text
		/// <summary>
		/// Gets/sets the formatted text of this control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				// Formats the stored invariant text for display using NumberFormat.
				return GetTxt( );
			}
			set
			{
				// Cleans user or culture-formatted input into invariant form, e.g. "(1,234.5)"
				// becomes "-1234.5".
				this.ValueText = this.SetTxt( value );
			}
		}		
		#endregion

		#region NumberFormat
		/// <summary>
		/// Gets or sets the information on how to format numbers for the control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumberFormatInfo NumberFormat
		{
			get
			{
				// An explicitly assigned or previously cached format always wins over Culture.
				if ( null != this.numberFormat )
					return this.numberFormat;

				NumberFormatInfo nfi;
				CultureInfo ci = this.Culture;

				if ( null == ci )
					ci = null == Thread.CurrentThread
						? CultureInfo.CurrentCulture
						: Thread.CurrentThread.CurrentCulture;

				nfi = ci.NumberFormat;

				// Not cached at design time, so property-grid Culture edits keep taking effect
				// there.
				if ( ! this.IsDesign && null != this.renderer )
					this.numberFormat = nfi;

				return nfi;
			}
			set
			{
				this.numberFormat = value;
			}
		}
		#endregion

		#region Culture
		/// <summary>
		/// Gets or sets the culture information used to format and interpret numbers.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_DateEdit_Culture")]
		[Editor( typeof(System.Drawing.Design.UITypeEditor), typeof(System.ComponentModel.CultureInfoConverter) )]
		public CultureInfo Culture
		{
			get
			{
				if ( null == this.culture )
				{
					// Names shorter than two characters, including the empty string stored for "no
					// culture", are treated as unset.
					object o = this.ViewState[ CultureID ];

					if (
						o is string
						&& ((string)o).Length > 1 )
					{
						try
						{
							// An unknown name throws ArgumentException, which leaves the culture
							// null and falls back to the thread culture.
							this.culture = new CultureInfo( (string)o );
						}
						catch( System.ArgumentException )
						{
						}
					}
				}

				return this.culture;
			}
			set
			{
				if ( null != value )
				{
					// Neutral cultures are rejected with an ArgumentException.
					if ( value.IsNeutralCulture )
						throw new ArgumentException( SR.GetString("LE_WebTextEdit_NoNeutralCultureInfo") );
					
					// At design time the invariant culture is treated as no culture, so it is
					// never persisted.
					if ( this.IsDesign && value.EnglishName.StartsWith( "Invariant" ) )
						value = null;
				}

				// The cache is set first so the getter does not reparse the stored name.
				this.culture = value;

				if ( this.IsDesign && null == value )
				{
					// At design time a null culture removes the entry so nothing is serialized.
					this.ViewState.Remove( CultureID );
					return;
				}

				// At run time null is stored as an empty string, which the getter and
				// ShouldSerializeCulture both treat as unset.
				this.ViewState[ CultureID ] = null == value ? string.Empty : value.Name;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool				ShouldSerializeCulture( )
		{
			object o = this.ViewState[ CultureID ];

			// Same length rule as the getter: only names longer than one character count as set.
			return		o is string
				&&	((string) o).Length > 1;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void					ResetCulture( )
		{
			// Clears the culture through the setter so design-time removal of the view-state entry
			// applies.
			this.Culture = null;

			this.UpdateDesigner0( );

			return;
		}
		#endregion

		#region ValidateRange
		/// <summary>
		/// Clamps into [MinValue, MaxValue], ignoring NaN bounds; with Min 5 and Max 10, 0 becomes
		/// 5 and 12 becomes 10. A NaN input fails both comparisons and is returned unchanged.
		/// </summary>
		private double ValidateRange( double d )
		{
			double v = this.MinValue;

			if ( ! double.IsNaN( v ) && d < v )
				return v;

			v = this.MaxValue;

			if ( ! double.IsNaN( v ) && d > v )
				return v;

			return d;
		}
		#endregion

		#region Legacy/Removed Web Controls Api

		/// <summary>
		/// Returns the formatted text of this control.
		/// </summary>
		/// <returns>The String that represents the current Text of a WebControl.</returns>
		public override string GetClientText()
		{
			// Returns the culture-formatted display text, not the invariant stored text.
			return this.GetTxt();
		}
		
		/// <summary>
		/// Retrieves the value that a validation control uses to validate a WebControl.
		/// </summary>
		/// <returns>The String value that a validation control uses to validate a WebControl.</returns>
		public override string GetValidatorValue()
		{
            // Validators see the invariant ValueText, so their comparisons do not depend on
            // culture separators or grouping.
            return this.ValueText;
		}
		#endregion

		#endregion

		#endregion

		#region Private Methods

		#region GetFromCleanText
		/// <summary>
		/// The overloads without allowNull default it to true, so empty text stays NaN even on a
		/// non-nullable control.
		/// </summary>
		private object GetFromCleanText( NumericDataMode type )
		{
			return this.GetFromCleanText( this.ValueText, type, true );
		}

		private object GetFromCleanText( string text, NumericDataMode type )
		{
			return this.GetFromCleanText( text, type, true );
		}

		private object GetFromCleanText( NumericDataMode type, bool allowNull )
		{
			return this.GetFromCleanText( this.ValueText, type, allowNull );
		}
			

		/// <summary>
		/// Parses invariant text as double, re-reads it as decimal where that preserves exact
		/// digits, then converts to the requested type, clamping at the type's limits instead of
		/// overflowing.
		/// </summary>
		private object GetFromCleanText( string text, NumericDataMode type, bool allowNull )
		{
			double	d	=	double.NaN;
			
			if ( text.Length > 0 )
			{
				try
				{
					// Unparseable text leaves d as NaN and is handled like empty text.
					d = Convert.ToDouble( text, CultureInfo.InvariantCulture );
				}
				catch( System.ArgumentException )
				{
				}
				catch( System.FormatException )
				{
				}
				catch( System.InvalidCastException )
				{
				}
			}

			// Only when allowNull is false and the control is not Nullable does missing text
			// become a real number: 0 clamped into range, e.g. 5 when MinValue is 5.
			if ( ! allowNull && double.IsNaN( d ) && ! this.Nullable )
				d = this.ValidateRange( 0 );

			if ( double.IsNaN( d ) )
			{
				// NaN maps to each type's empty value: NaN for Double and Float, zero for the
				// others, and for Text the display form of an empty value (NullText or the
				// formatted substitute).
				switch ( type )
				{
					case NumericDataMode.Double : return double.NaN;
					case NumericDataMode.Float : return float.NaN;
					case NumericDataMode.Decimal : return (decimal) 0;
					case NumericDataMode.Text : return this.GetTxt( string.Empty );
					case NumericDataMode.Long : return (long) 0;
					case NumericDataMode.Ulong : return (ulong) 0;
					case NumericDataMode.Int : return (int) 0;
					case NumericDataMode.Uint : return (uint) 0;
					case NumericDataMode.Short : return (short) 0;
					case NumericDataMode.Ushort : return (ushort) 0;
					case NumericDataMode.Sbyte : return (sbyte) 0;
					case NumericDataMode.Byte : return (byte) 0;
					default : return (int) 0;
				}
			}
			
			decimal	e = new decimal( 0 );
			
			
			// The decimal re-parse runs only for magnitudes above 0.001 and below decimal's range
			// of about 7.9e28, so exact digits like "0.1" survive; zero, tiny values and huge
			// values stay on the double path.
			if (
				( d < 79228162514264337593543950336.0 && d > 0.001 )
				|| ( d > -79228162514264337593543950336.0 && d < -0.001 ) )
			{
				try
				{
					// Convert.ToDecimal does not accept exponent notation, so text like "1E5"
					// throws, leaves e at zero and falls to the double path below.
					e = Convert.ToDecimal( text, CultureInfo.InvariantCulture );
				}
				catch( System.ArgumentException )
				{
				}
				catch( System.FormatException )
				{
				}
				catch( System.InvalidCastException )
				{
				}
			}

			// A nonzero e means the decimal parse succeeded; d is refreshed from it so the range
			// checks use the same value that is converted.
			if ( e != new decimal( 0 ) )
			{
				d = (double) e;

				switch ( type )
				{
					case NumericDataMode.Double : return d;
					case NumericDataMode.Float : return (float) e;
					case NumericDataMode.Long :
						// Bounds are checked on the double because converting an out-of-range
						// decimal to long throws OverflowException; 9223372036854775808.0 is 2^63.
						if ( d >= 9223372036854775808.0 )
							return long.MaxValue;
						if ( d <= -9223372036854775808.0  )
							return long.MinValue;
						return (long) e;
					case NumericDataMode.Ulong :
						// Unsigned targets clamp negatives to zero.
						if ( d >= 18446744073709551615.0 )
							return ulong.MaxValue;
						if ( d <= 0 )
							return (ulong) 0;
						return (ulong) e;
					case NumericDataMode.Int :
						if ( d >= 2147483648.0 )
							return int.MaxValue;
						if ( d <= -2147483648.0 )
							return int.MinValue;
						return (int) e;
					case NumericDataMode.Uint :
						if ( d >= 4294967296.0 )
							return uint.MaxValue;
						if ( d <= 0 )
							return (uint) 0;
						return (uint) e;
					case NumericDataMode.Short :
						// The decimal-to-short conversion truncates toward zero, e.g. 123.9
						// becomes 123, and 40000.7 is clamped to Int16.MaxValue.
						if ( d >= Int16.MaxValue )
							return Int16.MaxValue;
						if ( d <= Int16.MinValue )
							return Int16.MinValue;
						return (short) e;
					case NumericDataMode.Ushort :
						if ( d >= UInt16.MaxValue )
							return UInt16.MaxValue;
						if ( d <= 0 )
							return (ushort) 0;
						return (ushort) e;
					case NumericDataMode.Sbyte :
						if ( d >= sbyte.MaxValue )
							return sbyte.MaxValue;
						if ( d <= sbyte.MinValue )
							return sbyte.MinValue;
						return (sbyte) e;
					case NumericDataMode.Byte :
						if ( d >= (double) byte.MaxValue )
							return byte.MaxValue;
						if ( d <= 0 )
							return (byte) 0;
						return (byte) e;
					// Text mode returns the formatted display string of the exact decimal.
					case NumericDataMode.Text : return this.GetTxt( e );
					// Reached for Decimal and any other mode, returning the exact decimal.
					default : return e;
				}
			}

			// Reached for zero, for magnitudes outside the decimal window, or when the decimal
			// parse failed; conversions here work from the double.
			switch ( type )
			{
				case NumericDataMode.Decimal :
					// E.g. "1E30" in Decimal mode is clamped to decimal.MaxValue.
					if ( d >= 79228162514264337593543950336.0 )
						return decimal.MaxValue;
					if ( d <= -79228162514264337593543950336.0 )
						return decimal.MinValue;
					// Small magnitudes such as 0.0005 reach Decimal mode only through this
					// conversion.
					return (decimal) d;
					
				case NumericDataMode.Float :
					if ( d >= float.MaxValue )
						return float.MaxValue;
					if ( d <= float.MinValue )
						return float.MinValue;
					return (float) d;
					
				case NumericDataMode.Long :
					if ( d >= 9223372036854775808.0 )
						return long.MaxValue;
					if ( d <= -9223372036854775808.0  )
						return long.MinValue;
					// The double-to-long cast is safe here because the bounds were checked just
					// above.
					return (long) d;
					
				case NumericDataMode.Ulong :
					if ( d >= 18446744073709551615.0 )
						return ulong.MaxValue;
					if ( d <= 0 )
						return (ulong) 0;
					return (ulong) d;
						
				case NumericDataMode.Int :
					if ( d >= 2147483648.0 )
						return int.MaxValue;
					if ( d <= -2147483648.0 )
						return int.MinValue;
					return (int) d;
						
				case NumericDataMode.Uint :
					if ( d >= 4294967296.0 )
						return uint.MaxValue;
					if ( d <= 0 )
						return (uint) 0;
					return (uint) d;
						
				case NumericDataMode.Short :
					if ( d >= Int16.MaxValue )
						return Int16.MaxValue;
					if ( d <= Int16.MinValue )
						return Int16.MinValue;
					return (short) d;
						
				case NumericDataMode.Ushort :
					if ( d >= UInt16.MaxValue )
						return UInt16.MaxValue;
					if ( d <= 0 )
						return (ushort) 0;
					return (ushort) d;
						
				case NumericDataMode.Sbyte :
					if ( d >= (double) sbyte.MaxValue )
						return sbyte.MaxValue;
					if ( d <= (double) sbyte.MinValue )
						return sbyte.MinValue;
					return (sbyte) d;
						
				case NumericDataMode.Byte :
					if ( d >= (double) byte.MaxValue )
						return byte.MaxValue;
					if ( d <= 0 )
						return (byte) 0;
					return (byte) d;
						
				case NumericDataMode.Text :
					// Text mode formats the double for display.
					return GetTxt( d );
				
				// Double
				default :
					// Double mode returns the parsed value unchanged.
					return d;
			}
		}
		#endregion
		
		#region SetTxt

		// Cleans the text typed in into a valid parse-able format
		//
		/// <summary>
		/// Sets the text of this control.
		/// </summary>
		/// <remarks>
		/// <para class="body">This method can be used to change the text of the control to another string.&nbsp; It is also invoked
		/// before the value of the WebNumericEdit control is changed.</para>
		/// </remarks>
		protected virtual string SetTxt( string value )
		{
			// Null, empty, or text equal to NullText all mean no value.
			if ( null == value || 0 == value.Length || value.Equals( this.NullText ) )
				return string.Empty;

			// Upper-casing lets an exponent written as 'e' be found as 'E'.
			value = value.ToUpper( CultureInfo.InvariantCulture );

			char		c;
			char		dot	= this.GetDot( );
			char		min	= this.GetMinus( );
			// d is the decimal character accepted from input; it starts as the invariant dot and
			// can change only in Text mode below.
			char		d	= dot;
			int			i;
			NumberFormatInfo	nfi	= this.NumberFormat;
			

			// Only the first occurrence of the currency symbol is removed.
			if ( this.editType == EditType.CurrencyType )
			{
				string	sy	= nfi.CurrencySymbol;
				int		l	= null == sy ? 0 : sy.Length;

				if( l > 0 )
				{
					i = value.IndexOf( sy );

					if ( i >= 0 ) // ignore it
						value = value.Remove( i, l );
				}
			}
			
			// Only the first occurrence of the percent symbol is removed.
			if ( this.editType == EditType.PercentType )
			{
				string	sy	= nfi.PercentSymbol;
				int		l	= null == sy ? 0 : sy.Length;

				if( l > 0 )
				{
					i = value.IndexOf( sy );

					if ( i >= 0 )  // ignore it
						value = value.Remove( i, l );
				}
			}

			if ( this.DataMode == NumericDataMode.Text )
			{
				string	sy	= nfi.NumberDecimalSeparator;

				// Currency and percent edit types use their own decimal separators in Text mode.
				if ( this.editType > EditType.NumericType )
					sy	= this.editType == EditType.CurrencyType ? nfi.CurrencyDecimalSeparator : nfi.PercentDecimalSeparator;

				// Only a separator longer than one character changes d, to its first character.
				if ( null != sy && sy.Length > 1 )
					d = sy[0];
			}
						
			int		t	= value.IndexOf( 'E' );

			// An exponent is considered only when 'E' is neither the first nor the last character.
			bool	e = t > 0 && t + 1 < value.Length;

			if ( e )
			{
				i = t;
				c = value[ i - 1 ];

				// The character before 'E' must be a digit or a decimal character for the exponent
				// to count.
				if ( (c >= '0' && c <= '9') || c == dot || c == d )
				{
					c = value[ ++i ];

					// The character after 'E' must be a digit, '+' or the minus character.
					e = (c >= '0' && c <= '9') || c == '+' || c == min;

					while( e && ++i < value.Length )
					{
						c = value[ i ];

						// Everything from the first non-digit after the exponent is cut, e.g.
						// "1.5E12X3" becomes "1.5E12"; the loop then ends because i reaches the
						// new length.
						if ( c < '0' || c > '9' )
							value = value.Substring( 0, i );
					}
				}
				else e = false;
			}

			bool	n;
			
			// Paired parentheses mark a negative; otherwise any minus counts unless it is the
			// exponent sign right after 'E'. So "1E-5" is positive, while "-1E-5" and "5-" are
			// negative.
			if ( (n = value.IndexOf( '(' ) >= 0 && value.IndexOf( ')' ) >= 0) == false )
			{
				if ( (i = value.IndexOf( min )) >= 0 && (! e || --i < 0 || value[ i ] != 'E') )
					n = true;
			}
			
			StringBuilder	sb = new StringBuilder( );
			bool			s = false;

			// Keeps every digit, only the first decimal character, and 'E' with its sign at their
			// original positions; e.g. "12.3.4" becomes "12.34".
			for ( i = 0; i < value.Length; i++ )
			{
				c = value[ i ];
				
				if( ! s && c == d )
				{
					sb.Append( c );
					s	= true;
				}
				else if( c >= '0' && c <= '9' )
				{
					sb.Append( c );
				}
				else if( e && ( i == t || i == t + 1 && ( c == min || c == '+' ) ) )
				{
					sb.Append( c );
				}
			}

			// The sign always ends up as one leading invariant minus, wherever it was typed, e.g.
			// "5-" becomes "-5".
			if( n )
				sb.Insert( 0, min );

			return sb.ToString( );
		}
		#endregion

		#region GetTxt
		private string GetTxt( )
		{
			// Formats the stored invariant text.
			return this.GetTxt( this.ValueText );
		}

		// Gets the formatted text for the editarea.
		// Strips off some unneeded zeros.
		/// <summary>
		/// Returns the text of this control.
		/// </summary>
		/// <remarks>
		///<para class="body">This method can be used to modify and return the text of this control.</para> 
		///</remarks>
		protected virtual string GetTxt( object val )
		{
			NumberFormatInfo	nfi	= this.NumberFormat;
			int					np	= nfi.NumberNegativePattern;
			int					nn	= nfi.NumberDecimalDigits;
			string				ns	= nfi.NegativeSign;

			// Without a negative sign, hyphen, leading-sign pattern and two decimal digits are
			// used.
			if ( null == ns )
			{
				ns = "-";
				np = 1;
				nn = 2;
			}

			string	dd	= nfi.NumberDecimalSeparator;
			
			if ( null == dd )
				dd = ".";

			string	gs	= nfi.NumberGroupSeparator;
			
			if ( null == gs )
				gs = ",";

			int[]	gz	= nfi.NumberGroupSizes;
			
			if ( null == gz || gz.Length == 0 )
				gz = new int[ ] { 3 };
				
			// Produces invariant digits with this culture's decimal separator and sets
			// endOfInteger, which the grouping below depends on.
			StringBuilder	sb	= this.NumberToString( val, nn, dd );

			if ( null == sb )
			{
				// An empty value shows NullText only when Nullable; otherwise 0, clamped into
				// range, is formatted instead.
				if ( this.Nullable )
					return this.NullText;
				
				val	= this.ValidateRange( 0 );
				
				sb = this.NumberToString( val, nn, dd );
			}
			
			int		ei	= this.endOfInteger;
			// Both the invariant minus and a plain hyphen count as the sign; it is removed so
			// grouping sees only digits.
			bool	n	= sb.Length > 0 && ( sb[ 0 ] == this.GetMinus( ) || sb[ 0 ] == '-' );
				
			if ( n )
			{
				sb.Remove( 0, 1 );
				--ei;
			}
				
			int		gp	= gz[ 0 ];
			int		p	= 0;
			int		c	= gp;
			
			// Inserts separators from right to left using the culture group sizes; e.g. sizes
			// {3,2} turn 1234567 into 12,34,567. A later size of 0 leaves the remaining digits
			// ungrouped.
			if ( gp > 0 )
			{
				// Separators are inserted from the rightmost integer position leftward, so each
				// insertion leaves the indexes still to visit unchanged; ei reaching 0 stops
				// before a separator could lead the number.
				while( --ei > 0 )
				{
					if ( --c == 0 )
					{
						sb.Insert( ei, gs );

						// Once the size list is exhausted the last size repeats, so {3} turns
						// 1234567 into 1,234,567.
						if ( ++p < gz.Length )
						{
							if ( gz[ p ] > 0 )
								gp	= gz[ p ];
							else
								gp	= 0;
						}

						c	= gp;

						if ( c < 1 )
							break;
					}
				}
			}
				
			if( n )
			{
				// Applies NumberNegativePattern: 0 uses parentheses, 2 a leading sign and space, 3
				// a trailing sign, 4 a space and trailing sign; every other value uses a leading
				// sign.
				switch( np )
				{
					case 0 :
						sb.Append( ')' ).Insert( 0, '(' );
						break;
					case 2 :
						sb.Insert( 0, ' ' ).Insert( 0, nfi.NegativeSign );
						break;
					case 3 :
						sb.Append( nfi.NegativeSign );
						break;
					case 4 :
						sb.Append( ' ' ).Append( nfi.NegativeSign );
						break;
					default :
						sb.Insert( 0, nfi.NegativeSign );
						break;
				}
			}

			return sb.ToString( );
		}

		/// <summary>
		/// Returns invariant digits with the given decimal separator, or null for empty, NaN or
		/// unconvertible values; its side effect on endOfInteger is read by GetTxt.
		/// </summary>
		internal StringBuilder NumberToString( object val, int decPlaces, string dot )
		{
			NumericDataMode type = this.DataMode;
			
			if ( null == val )
				return null;
				
			if ( val is string )
			{
				if ( 0 == ((string)val).Length )
					return null;

				// In Text mode the string is cleaned first, then parsed as Double; other modes
				// parse straight into their own type with allowNull true.
				if( this.DataMode == NumericDataMode.Text )
					val	= this.SetTxt( (string) val );
					
				val = this.GetFromCleanText( (string) val, type == NumericDataMode.Text ? NumericDataMode.Double : type );
			}

			if (
				(		val is double
					&&	double.IsNaN( (double) val ) )
				|| (
						val is float
					&&	float.IsNaN( (float) val ) )
				|| null == val )
			{
				return null;
			}

			// MinDecimalPlaces can raise the rounding precision above the format's digits.
			int		min	= (int) this.MinDecimalPlaces;

			if ( min > decPlaces )
				decPlaces = min;

			// In Text mode the runtime type of the parsed value selects the formatting path.
			if ( type == NumericDataMode.Text )
				type = val is double ? NumericDataMode.Double : NumericDataMode.Decimal;
				
			string	s = string.Empty;

			// Equals requires the same boxed type, so this matches only int, long, short and sbyte
			// zeros; a boxed 0.0 takes the rounding path and ends up as "0" through its near-zero
			// branch.
			if ( 0.Equals( val ) || 0L.Equals( val ) || ((short) 0).Equals( val ) || ((sbyte) 0).Equals( val ) )
			{
				// Avoiding rounding error down below with Decimal conversion.
				//
				s	= "0";
			}
			else
			{
				try
				{
					// The casts below unbox, so a value boxed as a different type throws
					// InvalidCastException, which leads to the ToString fallback further down.
					switch ( type )
					{
						case NumericDataMode.Long :
							s = ((long) val).ToString( CultureInfo.InvariantCulture );
							break;
					
						case NumericDataMode.Ulong :
							s = ((ulong) val).ToString( CultureInfo.InvariantCulture );
							break;
							
						case NumericDataMode.Int :
							s = ((int) val).ToString( CultureInfo.InvariantCulture );
							break;
							
						case NumericDataMode.Uint :
							s = ((uint) val).ToString( CultureInfo.InvariantCulture );
							break;
						
						case NumericDataMode.Short :
							s = ((short) val).ToString( CultureInfo.InvariantCulture );
							break;
							
						case NumericDataMode.Ushort :
							s = ((ushort) val).ToString( CultureInfo.InvariantCulture );
							break;
						
						case NumericDataMode.Sbyte :
							s = ((sbyte) val).ToString( CultureInfo.InvariantCulture );
							break;
							
						case NumericDataMode.Byte :
							s = ((byte) val).ToString( CultureInfo.InvariantCulture );
							break;
							
						default :
							// Double, Float, Decimal and other modes: floating values go through
							// dd, anything else is unboxed as decimal and rounded.
							decimal	m = 0;
							double	dd = double.NaN;
							bool	f;
							
							if ( f = val is float )
								dd = (float) val;
							else if ( f = val is double )
								dd = (double) val;
							else
							{
								try
								{
									m = Math.Round( (decimal) val, decPlaces );
								}
								catch( System.InvalidCastException )
								{
									// A non-decimal box leaves s null so the ToString fallback
									// handles it.
									s = null;
									break;
								}
							}
							
							if( f )
							{
								if( double.IsNaN( dd ) )
									break;
									
								// Rounding happens here, before any digits are cut later; the cut
								// further down only truncates.
								dd	= Math.Round( dd, decPlaces );
							
								// Values outside decimal range or within 0.001 of zero keep the
								// double's own text, which may use exponent notation such as
								// "1E-05" that the code below expands.
								if(
									dd >= 79228162514264337593543950336.0
									|| dd <= -79228162514264337593543950336.0
									|| ( dd > -0.001 && dd < 0.001 ) )
								{
									s = dd.ToString( CultureInfo.InvariantCulture );
									break;
								}

								// Other doubles go through decimal so their text has no exponent.
								m	= (decimal) dd;
							}
							
							s = m.ToString( CultureInfo.InvariantCulture );
							break;
					}
				}
				catch( System.ArgumentException )
				{
					s = null;
				}
				catch( System.FormatException )
				{
					s = null;
				}
				catch( System.InvalidCastException )
				{
					s = null;
				}
			}

			if ( null == s )
			{
				try
				{
					// The fallback formats with the current culture; replacing the target
					// separator with the invariant dot lets the search for the dot below find it.
					s = val.ToString( );
				}
				catch( System.ArgumentException )
				{
					return null;
				}
				catch( System.FormatException )
				{
					return null;
				}
				
				if ( null == s || 0 == s.Length )
					return null;

				s = s.Replace( dot, this.GetDot( ).ToString( CultureInfo.InvariantCulture ) );
			}
			
			// Upper-casing makes a lowercase exponent marker match 'E'.
			s	= s.ToUpper( CultureInfo.InvariantCulture );
			
			int		i	= s.IndexOf( 'E' );
			int		d	= s.IndexOf( this.GetDot( ) );
			StringBuilder	sb	= new StringBuilder( s );
			int		len	= sb.Length;

			if ( i > 0 )
			{
				// The text after 'E' is the exponent, e.g. "1.5E+20" yields 20.
				int exp = Convert.ToInt32( s.Substring( i + 1 ), CultureInfo.InvariantCulture );

				// A positive exponent is expanded by removing the dot and padding zeros: "1.5E+20"
				// becomes "15" followed by 19 zeros; d = -1 then marks the result as having no
				// fraction.
				if ( exp > 1 )
				{
					if ( d >= 0 )
					{
						sb.Remove( d, 1 );
						--i;
						--len;
					}
					else
					{
						d	= i;
					}

					sb.Length	= i;
					
					// A mantissa longer than the exponent allows is cut to its integer part.
					if ( d + exp < i )
					{
						sb.Length = d + exp;
					}
					else
					{
						while( d + exp > i++ )
						{
							sb.Append( '0' );
						}
					}

					d = -1;
				}
				else if ( exp < 0 )
				{
					sb.Length = i;

					// A mantissa starting with the dot gets a leading "0".
					if ( d == 0 )
					{
						sb.Insert( 0, '0' );
					}
					else if( d < 0 )
					{
						d = sb.Length;
						sb.Append( this.GetDot( ) );
					}

					while( exp++ < 0 )
					{
						--d;

						if ( d > 0 )
						{
							// With digits still left of the dot, swap it one place left, e.g.
							// "12.5" becomes "1.25".
							sb.Remove( d + 1, 1 ).Insert( d, this.GetDot( ) );
						}
						else if(
							d == 0 && sb[ 0 ] != '0' )
						{
							sb.Remove( 1, 1 ).Insert( 0, this.GetDot( ) ).Insert( 0, '0' );
						}
						else
						{
							// Once the dot follows the leading "0", each remaining step inserts a
							// zero right after it.
							sb.Insert( 2, '0' );
						}
					}

					d = 1;
				}
			}

			len	= sb.Length;

			if ( d >= 0 )
			{
				// Modes ordered after Decimal, or zero decimal places, drop the fraction;
				// otherwise at most decPlaces digits remain, truncated because rounding happened
				// earlier.
				if ( type > NumericDataMode.Decimal || decPlaces < 1 )
					sb.Length = d;
				else if ( len > d + decPlaces )
					sb.Length = d + decPlaces + 1;

				// The invariant dot is replaced with the caller's separator.
				if ( d < sb.Length )
					sb.Remove( d, 1 ).Insert( d, dot );
					
				// With a separator, the integer part ends at it; without one, len stays the full
				// length.
				len = d;
			}
				
			int	nn	= (int) this.MinDecimalPlaces;

			if ( nn != 0 )
			{
				// A negative setting means pad to the format's decimal digits.
				if ( nn < 0 )
					nn = decPlaces;

				// With no separator, or one left with no digits after it, a separator and nn zeros
				// are appended; otherwise zeros pad the fraction, e.g. "12.5" with nn 3 becomes
				// "12.500".
				if (
					(		d < 0
						&&  nn > 0 )
					||	sb.Length == d )
				{
					sb.Append( dot );

					while( nn-- > 0 )
						sb.Append( '0' );
				}
				else while( sb.Length < d + nn + 1 )
				{
					sb.Append( '0' );
				}
			}

			// Recorded for GetTxt, which must read it before NumberToString runs again.
			this.endOfInteger	= len;

			return sb;
		}
		#endregion

		#region Chars
		internal char GetDot( )
		{
			if ( this.dotChar != '\0' )
				return this.dotChar;

			// Derives the invariant decimal character from formatting 2.5, using the character
			// after the first digit, or '.' if that is a digit.
			string	s = 2.5.ToString( CultureInfo.InvariantCulture );
			char	c;
			
			if ( s.Length > 2 )
			{
				c = s[ 1 ];

				if ( c < '0' || c > '9' )
					return this.dotChar = c;
			}

			return this.dotChar = '.';
		}

		internal char GetMinus( )
		{
			if ( this.minusChar != '\0' )
				return this.minusChar;

			// Derives the invariant minus from formatting -2, using its first character, or '-' if
			// that is a digit.
			string	s = (-2).ToString( CultureInfo.InvariantCulture );
			char	c;
			
			if ( s.Length > 1 )
			{
				c = s[ 0 ];

				if ( c < '0' || c > '9' )
					return this.minusChar = c;
			}

			return this.minusChar = '-';
		}
		#endregion

		#region GetString
		private string GetString( )
		{
			// The formatted display text is what RenderProps sends as the initial client text.
			return this.GetClientText();
		}
		#endregion

		#endregion

		#region Public Methods

		#region RenderProps
		/// <summary>
		/// Appends a positional argument list: quoted formatted text, decimal separators, group
		/// separator, negative sign, symbol, NullText and the two patterns, then mode, decimal
		/// digits, minimum decimals, bounds, colors and group sizes. Inserting or reordering a
		/// field shifts every later one.
		/// </summary>
		public override void RenderProps( StringBuilder str )
		{
			NumberFormatInfo pnfi = this.NumberFormat;
			// pnfi is the control's own format; cnfi, the thread culture's, only supplies a second
			// accepted decimal separator (gds).
			NumberFormatInfo cnfi = null == Thread.CurrentThread || null == Thread.CurrentThread.CurrentCulture
				? pnfi
				: Thread.CurrentThread.CurrentCulture.NumberFormat;

			if ( null == cnfi )
				cnfi = pnfi;

			// Pattern strings use 'n' for the number, '$' for the symbol slot and '-' for the
			// sign, which is replaced by the real sign below.
			string	pp	= "n";
			string	np	= "-n";
			string	ds	= null;
			string	gds = null;
			string	cs	= null;
			string	sy	= string.Empty;
			int[]	gs	= null;
			int		dd	= 2;
			string	bs	= pnfi.NegativeSign;
			
			switch ( this.editType )
			{
				case EditType.CurrencyType :
					ds	= pnfi.CurrencyDecimalSeparator;
					gds = cnfi.CurrencyDecimalSeparator;
					
					// Maps CurrencyPositivePattern to a placeholder string; unlisted values use
					// the symbol directly before the number.
					switch( pnfi.CurrencyPositivePattern )
					{
						case 1 :
							pp = "n$";
							break;
						case 2 :
							pp = "$ n";
							break;
						case 3 :
							pp = "n $";
							break;
						default :
							pp = "$n";
							break;
					}
					
					// Maps CurrencyNegativePattern 1 to 15; unlisted values use parentheses around
					// symbol and number.
					switch( pnfi.CurrencyNegativePattern )
					{
						case 1 :
							np = "-$n";
							break;
						case 2 :
							np = "$-n";
							break;
						case 3 :
							np = "$n-";
							break;
						case 4 :
							np = "(n$)";
							break;
						case 5 :
							np = "-n$";
							break;
						case 6 :
							np = "n-$";
							break;
						case 7 :
							np = "n$-";
							break;
						case 8 :
							np = "-n $";
							break;
						case 9 :
							np = "-$ n";
							break;
						case 10 :
							np = "n $-";
							break;
						case 11 :
							np = "$ n-";
							break;
						case 12 :
							np = "$ -n";
							break;
						case 13 :
							np = "n- $";
							break;
						case 14 :
							np = "($ n)";
							break;
						case 15 :
							np = "(n $)";
							break;
						default :
							np = "($n)";
							break;
					}
					
					dd	= pnfi.CurrencyDecimalDigits;
					cs	= pnfi.CurrencyGroupSeparator;
					gs	= pnfi.CurrencyGroupSizes;
					
					// A missing currency symbol falls back to "$".
					if ( null == (sy = pnfi.CurrencySymbol) )
						sy = "$";

					break;
				
				case EditType.PercentType :
					// Percent patterns reuse the '$' slot for the percent symbol.
					switch ( pnfi.PercentPositivePattern )
					{
						case 1 :
							pp = "n$";
							break;
						case 2 :
							pp = "$n";
							break;
						default :
							pp = "n $";
							break;
					}
					
					switch ( pnfi.PercentNegativePattern )
					{
						case 1 :
							np = "-n$";
							break;
						case 2 :
							np = "-$n";
							break;
						default :
							np = "-n $";
							break;
					}
					
					dd	= pnfi.PercentDecimalDigits;
					ds	= pnfi.PercentDecimalSeparator;
					gds	= cnfi.PercentDecimalSeparator;
					cs	= pnfi.PercentGroupSeparator;
					gs	= pnfi.PercentGroupSizes;
					
					// A missing percent symbol falls back to "%".
					if ( null == (sy = pnfi.PercentSymbol) )
						sy = "%";

					break;
					
				default :
					// The number negative pattern is mapped only when a decimal separator exists;
					// otherwise np stays "-n".
					if ( null != (ds = pnfi.NumberDecimalSeparator) )
					{
						switch ( pnfi.NumberNegativePattern )
						{
							case 0 :
								np = "(n)";
								break;
							case 2 :
								np = "- n";
								break;
							case 3 :
								np = "n-";
								break;
							case 4 :
								np = "n -";
								break;
							default :
								np = "-n";
								break;
						}
					}
					
					dd	= pnfi.NumberDecimalDigits;
					gds	= cnfi.NumberDecimalSeparator;
					cs	= pnfi.NumberGroupSeparator;
					gs	= pnfi.NumberGroupSizes;
					break;
			}

			// A missing separator forces "." and two decimal digits.
			if ( null == ds || 0 == ds.Length )
			{
				ds = ".";
				dd = 2;
			}

			// Without a separator from the thread culture, the control's own separator is sent
			// twice.
			if ( null == gds || 0 == gds.Length )
				gds = ds;

			if ( null == bs )
				bs = "-";
			else if ( np.IndexOf( '-' ) >= 0 )
				np = np.Replace( "-", bs );
				
			if ( null == cs )
				cs = ",";

			if ( null == gs || 0 == gs.Length )
				gs = new int [] { 3 };
			
			NumericDataMode mode = this.DataMode;

			// Modes ordered after Decimal get no decimal digits, the same rule NumberToString
			// uses.
			if ( mode > NumericDataMode.Decimal )
				dd = 0;
				
			str.Append( '"' ).Append( WebTextEdit.ToClientString( this.GetString() ) ).Append( "\",\"" );
			// Both decimal separators go into one quoted field, e.g. "." and "," become ".,".
			str.Append( WebTextEdit.ToClientString( ds ) ).Append( WebTextEdit.ToClientString( gds ) ).Append( "\",\"" );
			str.Append( WebTextEdit.ToClientString( cs ) ).Append( "\",\"" );
			str.Append( WebTextEdit.ToClientString( bs ) ).Append( "\",\"" );
			str.Append( WebTextEdit.ToClientString( sy ) ).Append( "\",\"" );
			str.Append( WebTextEdit.ToClientString( this.NullText ) ).Append( "\",\"" );
			str.Append( pp ).Append( "\",\"" );
			str.Append( np ).Append( "\"," );
			str.Append( (int) mode ).Append( ',' );

			int	min = (int) this.MinDecimalPlaces;
			
			// Decimal digits are raised to MinDecimalPlaces, and a negative minimum is sent as
			// that digit count.
			if ( min > dd )
				dd = min;

			str.Append( dd ).Append( ',' ).Append( min >= 0 ? min : dd ).Append( ',' );

			// Each bound is "1,value" when present, explicit or taken from the mode's limits, and
			// "0" when absent; for Int with no MinValue this writes "1,-2147483648".
			double	v = this.MinValue;

			if ( double.IsNaN( v ) )
			{
				switch ( mode )
				{
					case NumericDataMode.Float : v = float.MinValue; break;
					case NumericDataMode.Decimal: v = -79228162514264337593543950336.0; break;
					case NumericDataMode.Long : v = -9223372036854775808.0; break;
					case NumericDataMode.Int  : v = -2147483648.0; break;
					case NumericDataMode.Short : v = (double) Int16.MinValue; break;
					case NumericDataMode.Sbyte : v = (double) sbyte.MinValue; break;
					case NumericDataMode.Ulong :
					case NumericDataMode.Uint :
					case NumericDataMode.Ushort :
					case NumericDataMode.Byte : v = 0; break;
					// Double and any other unlisted mode keep NaN here and so send "0", no bound.
					default : break;
				}
			}

			if ( ! double.IsNaN( v ) )
			{
				str.Append( "1," ).Append( v.ToString( CultureInfo.InvariantCulture ) );
			}
			else
			{
				str.Append( '0' );
			}
			
			str.Append( ',' );

			v = this.MaxValue;

			if ( double.IsNaN( v ) )
			{
				switch ( mode )
				{
					case NumericDataMode.Float : v = float.MaxValue; break;
					case NumericDataMode.Decimal: v = 79228162514264337593543950336.0; break;
					// The long maximum is sent as 2^63, the nearest double.
					case NumericDataMode.Long : v = 9223372036854775808.0; break;
					case NumericDataMode.Ulong : v = 18446744073709551615.0; break;
					case NumericDataMode.Int  : v = 2147483647.0; break;
					case NumericDataMode.Uint : v = 4294967295.0; break;
					case NumericDataMode.Short : v = (double) Int16.MaxValue; break;
					case NumericDataMode.Ushort : v = (double) UInt16.MaxValue; break;
					case NumericDataMode.Sbyte : v = (double) sbyte.MaxValue; break;
					case NumericDataMode.Byte : v = (double) byte.MaxValue; break;
					default : break;
				}
			}

			if ( ! double.IsNaN( v ) )
			{
				str.Append( "1," ).Append( v.ToString( CultureInfo.InvariantCulture ) );
			}
			else
			{
				str.Append( '0' );
			}

			str.Append( ',' );

			// An empty negative color sends two empty strings; otherwise both the negative color
			// and ForeColor are sent as HTML color strings, with ForeColor possibly empty.
			if( this.NegativeForeColor.IsEmpty )
			{
				str.Append( "\"\",\"\"," );
			}
			else
			{
				str.Append( '"' ).Append( System.Drawing.ColorTranslator.ToHtml( this.NegativeForeColor ) ).Append( "\",\"" );

				if( !this.ForeColor.IsEmpty )
					str.Append( System.Drawing.ColorTranslator.ToHtml( this.ForeColor ) );

				str.Append( "\"," );
			}

			// Group sizes end at the first size below 1, e.g. {3,2,0} is sent as "3,2".
			str.Append( gs[ 0 ] );
			
			for ( int i = 1, len = gs.Length; i < len; i++ )
			{
				if ( gs[ i ] < 1 )	// no more groupings
					return;

				str.Append( ',' ).Append( gs[ i ] );
			}
		}
		#endregion

		#region UpdateDesigner0
		protected override void UpdateDesigner0( )
		{
			// Reports the stored text to the designer before the base notification.
			this.UpdateDesigner( "ValueText" );

			base.UpdateDesigner0();
		}
		#endregion

		#region SetPostValue
		protected override void SetPostValue( string value, bool old )
		{
			// Data flagged as old is ignored entirely.
			if ( old )
				return;

			string[]	e = null;

			// The posted value may carry extra fields joined by '\x1E': field 0 is the value,
			// field 1 the rejected text and field 2 a numeric InvalidValueType code.
			if ( value.IndexOf( '\x1E' ) >= 0 )
			{
				e	= value.Split( '\x1E' );
				value	= e[ 0 ];
			}

			// The value is stored before the invalid-entry details are examined, so ValueDouble
			// below sees the new value.
			this.ValueText = value;

			// Without all three fields there is nothing to report.
			if (
				null == e
				|| e.Length < 3 )
			{
				return;
			}

			InvalidValueType	i = InvalidValueType.Invalid;
			
			try
			{
				// An unparseable code keeps InvalidValueType.Invalid.
				i = (InvalidValueType) Convert.ToInt32( e[ 2 ], CultureInfo.InvariantCulture );
			}
			catch( System.ArgumentException )
			{
			}
			catch( System.FormatException )
			{
			}

			// The inherited invalidValue field is what OnInvalidValue later checks and passes to
			// subscribers.
			this.invalidValue	= new InvalidNumberEventArgs( e[ 1 ], i, this.ValueDouble );
		}
		#endregion

		#region CanEditType
		/// <summary>
		/// Determines if the specified Type is a valid type to data bind to this control.
		/// </summary>
		/// <param name="type">the Type to check</param>
		/// <returns>whether or not the type to be bound to is valid</returns>
		public override bool CanEditType(Type type)
		{
			if ( null == type )
				return false;

			// Accepts string and the numeric CLR types that have matching NumericDataMode
			// conversions here.
			return type.Equals(typeof(String))  ||
				type.Equals(typeof(Double))  ||
				type.Equals(typeof(Single))  ||
				type.Equals(typeof(Decimal)) ||
				type.Equals(typeof(Int64))   ||
				type.Equals(typeof(UInt64))  ||
				type.Equals(typeof(Int32))   ||
				type.Equals(typeof(UInt32))  ||
				type.Equals(typeof(Int16))   ||
				type.Equals(typeof(UInt16))  ||
				type.Equals(typeof(sbyte))   ||
				type.Equals(typeof(Byte));
		}
		#endregion

		#region RenderValue
		/// <summary>
		/// Used by the service to provide the String value of a WebControl.
		/// </summary>
		public override string RenderValue(object value)
		{
			// Strings are cleaned and converted through the current DataMode with allowNull false,
			// so empty input on a non-nullable control renders the clamped zero.
			if ( value is string )
				value = this.GetFromCleanText( this.SetTxt( (string) value ), DataMode, false );

			return this.GetTxt( value );
		}
		#endregion


		#endregion

		#region Protected Methods

		/// <summary>
		/// Fires the <b>InvalidValue</b> event. Override to provide additional functionality.
		/// </summary>
		protected override void OnInvalidValue( )
		{
			// Raises the event only when there are subscribers and SetPostValue recorded a
			// number-specific invalid entry.
			if (
				null != this.invalidValueHandler
				&& this.invalidValue is InvalidNumberEventArgs )
			{
				InvalidNumberEventArgs xa = (InvalidNumberEventArgs) this.invalidValue;

				this.invalidValueHandler( this, xa );
			}
		}

		#endregion

		#region ISupportPresetSerialization Members

		private XmlDocument filterDoc = null;

		XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get 
			{
				// Loaded once and cached; a missing resource returns null without caching, so
				// later reads try again.
				if( null != this.filterDoc ) return this.filterDoc;
				
				XmlDocument xmlDoc = null;
				Stream filterStream = null;
				XmlTextReader xmlFilterReader = null;
				try
				{
					filterStream = typeof( WebNumericEdit ).Assembly.
						GetManifestResourceStream("Infragistics.WebUI.WebDataInput.WebNumericEditPresetMask.xml");

					if( null == filterStream ) return null;

					xmlFilterReader = new XmlTextReader( filterStream );
					// A null resolver means external references in the XML are not resolved.
					xmlFilterReader.XmlResolver = null;

					if( xmlFilterReader != null ) 
					{
						xmlDoc = new XmlDocument ();
						xmlDoc.Load( xmlFilterReader );
					}

					// Any exception while loading leaves filterDoc null, so the getter returns
					// null.
					this.filterDoc = xmlDoc;
				}
				catch(Exception){}
				finally
				{
					// The reader and stream are closed whether or not loading succeeded.
					if ( null != xmlFilterReader )
						xmlFilterReader.Close ();

					xmlFilterReader = null;

					if ( null != filterStream ) filterStream.Close();
					filterStream = null;
				}

				return this.filterDoc;
			}
		}

		#endregion

		#region Events

		#region InvalidValue
		
		/// <summary>
		/// Event raised when the user has finished data entry for the <see cref="WebNumericEdit"/> control and its contents are deemed invalid.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_NumericEdit_InvalidValue")]
		public event InvalidNumberHandler InvalidValue
		{
			// Synchronized accessors lock on the control instance, so concurrent subscriptions
			// cannot lose each other's delegates.
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				this.invalidValueHandler += value;
			}
			// Removal uses the same lock as add.
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				this.invalidValueHandler -= value;
			}
		}
		#endregion

		#endregion
	}
}
