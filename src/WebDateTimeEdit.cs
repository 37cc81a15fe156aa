namespace Infragistics.WebUI.WebDataInput
{	
    using System;
	using System.Xml;
	using System.ComponentModel;
	using System.Globalization;
	using System.Reflection;
	using System.Text;
	using System.Threading;
	
	using Infragistics.WebUI.Shared;
	using Infragistics.WebUI.Util;

	/// <summary>
	/// WebDateTimeEdit contains the functionality of both a date picker and date masked edit control. 
	/// </summary>
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[UltraLicense("WebDataInput.WebDateTimeEdit")]
	[System.Web.UI.ValidationProperty("Text")]
	[System.Web.UI.ToolboxData("<{0}:WebDateTimeEdit runat=server></{0}:WebDateTimeEdit>")]
	public class WebDateTimeEdit : WebTextEdit, Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization
	{
		#region variables

		private const string MinimumNumberOfValidFieldsID = "A1";
		private const string UseLastGoodDateID = "B1";
		private const string YearToFillCenturyID = "C1";
		private const string CultureID = "D1";
		private const int DefYearToFillCentury = 29;

		private InvalidDateHandler invalidValueHandler;
		private CultureInfo culture = null;

		private System.Text.StringBuilder maskEditMode = null;
		private System.Text.StringBuilder maskDisplayMode = null;

		private XmlDocument filterDoc = null;
		private int hasDOWs = 0;
		private int hasMonths = 0;
		private int hasAMPM0 = 0;
		private int hasAMPM1 = 0;

		private string[] months = null;

		#endregion //variables

		#region constructors
		//constructors
		/// <summary>
		/// Creates a new WebDateTimeEdit
		/// </summary>
		public WebDateTimeEdit()
		{
			editType = 2;
		}

		#endregion //constructors

		#region Properties

		#region EditModeFormat
		/// <summary>
		/// Gets or sets a system.datetime format string that will be shown while editing. This is ignored if DataMode is Text and EditModeText is set from the client.
		/// </summary>
		[LocalizedDescription("LD_DateEdit_EditModeFormat")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue("d")]
		[Editor(typeof(DateFormatUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string EditModeFormat 
		{
			get
			{				
				object o = this.ViewState[FormatID];

				return o is string ? (string)o : "d";
			}
			set
			{
				this.ViewState[FormatID] = value;
				// Setting the edit format also rebuilds the display mask while no display format
				// is set, since display falls back to it.
				DoPattern(value, true);
				if (DisplayModeFormat.Length == 0)
					DoPattern(value, false);
			}
		}
		#endregion //EditModeFormat

		#region DisplayModeFormat
		/// <summary>
		/// Gets or sets a system.datetime format string that will be shown in the control. Default is the EditModeFormat.
		/// </summary>
		[LocalizedDescription("LD_DateEdit_DisplayModeFormat")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue("")]
		[Editor(typeof(DateFormatUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public virtual string DisplayModeFormat
		{
			get
			{				
				object o = this.ViewState[DisplayFormatID];

				return o is string ? (string)o : "";
			}
			set
			{
				this.ViewState[DisplayFormatID] = value;
				DoPattern(value, false);
			}
		}
		#endregion //DisplayModeFormat

		#region PromptChar
		/// <summary>
		/// Gets or sets the character used masking characters that have not been typed. Default is _.
		/// </summary>
		[LocalizedDescription("LD_DateEdit_PromptChar")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue('_')]
		public char PromptChar
		{
			get
			{				
				object o = this.ViewState[PromptCharID];

				return o is char ? (char)o : '_';
			}
			set
			{
				// Control chars are replaced with a space.
				this.ViewState[PromptCharID] = value < ' ' ? ' ' : value;
			}
		}
		#endregion //PromptChar

		#region DataMode
		/// <summary>
		/// Guts or sets the DataMode.  When Text, the control will operate on a string. When DateOrNull, the control will operate on a system.datetime and null if appropriate. When DateOrDBNull, the control will operate on a system.datetime and DBNull if appropriate. When Date, the control will operate on a system.datetime and never null.
		/// </summary>
		[LocalizedDescription("LD_DateEdit_DataMode")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue(DateDataMode.Date)]
		public DateDataMode DataMode
		{
			get
			{				
				object o = this.ViewState[DataModeID];

				return o is DateDataMode ? (DateDataMode)o : DateDataMode.Date;
			}
			set
			{
				this.ViewState[DataModeID] = value;
				UpdateDesigner("Value");
			}
		}
		#endregion //DataMode
		
		#region MinimumNumberOfValidFields
		/// <summary>
		/// Returns or sets the minimum number of date/time fields required for a date to be valid when using multiple fields.
		/// </summary>
		[LocalizedDescription("LD_DateEdit_MinimumNumberOfValidFields")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(3)]
		public int MinimumNumberOfValidFields
		{
			get
			{				
				object o = this.ViewState[MinimumNumberOfValidFieldsID];

				return o is int ? (int)o : 3;
			}
			set
			{
				if (value < 0) value = 0;
				// Clamped to 0..7; 0 is sent to the client as 9.
				if (value > 7) value = 7;
				this.ViewState[MinimumNumberOfValidFieldsID] = value;
			}
		}
		#endregion //MinimumNumberOfValidFields

		#region UseLastGoodDate
		/// <summary>
		/// Returns or sets whether the there is a bias to use the last good date as a base for determining the date from partial field input.  If this is false and the MinimumNumberOfValidFields is set to 2 and the time of the day is typed, a date will be created from the current month and day and with the time typed in.  If this was set to true, the date set here would be reused.
		/// </summary>
		[LocalizedDescription("LD_DateEdit_UseLastGoodDate")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		public bool UseLastGoodDate
		{
			get
			{				
				object o = this.ViewState[UseLastGoodDateID];

				return o is bool ? (bool)o : false;
			}
			set
			{
				this.ViewState[UseLastGoodDateID] = value;
			}
		}
		#endregion //UseLastGoodDate
		
		#region NullText
		/// <summary>
		/// Gets or sets the text displayed when the Date is System.DateTime.MinValue.
		/// </summary>
		[LocalizedDescription("LD_DateEdit_NullText")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue("")]
		public string NullText
		{
			get
			{				
				object o = this.ViewState[NullTextID];
				return o is string ? (string)o : "";
			}
			set
			{
				this.ViewState[NullTextID] = value;
			}
		}
		#endregion //NullText

		#region YearToFillCentury
		/// <summary>
		/// Gets or sets the last year in this year's century to be filled in when the year is entered as a partial year. For example if the YearToFillCentury is 55, and the '96 is entered the year will be 1996, but a year of 11 would become 2011.
		/// </summary>
		[LocalizedDescription("LD_DateEdit_YearToFillCentury")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(DefYearToFillCentury)]
		public int YearToFillCentury
		{
			get
			{				
				object o = this.ViewState[YearToFillCenturyID];
				return o is int ? (int)o : DefYearToFillCentury;
			}
			set
			{
				// Values outside -1..99 are stored as -1.
				if ( value < -1 || value > 99)
					value = -1;
				this.ViewState[YearToFillCenturyID] = value;
			}
		}
		#endregion //YearToFillCentury

		#region MaxLength
		/// <summary>
		/// Returns or sets the number of characters that can be entered into the edit area.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override int MaxLength
		{
			get
			{
				return 0;
			}
			set
			{
				//can't set
			}
		}
		#endregion //MaxLength

		#region SelectionOnFocus
		/// <summary>
		/// Returns or sets a value that determines how text is selected when the control gets focus.
		/// </summary>
		[DefaultValue(SelectionOnFocus.SelectAll)]
		public override SelectionOnFocus SelectionOnFocus
		{
			get
			{				
				object o = this.ViewState[SelectionOnFocusID];

				return o is SelectionOnFocus ? (SelectionOnFocus)o : SelectionOnFocus.SelectAll;
			}
			set
			{
				this.ViewState[SelectionOnFocusID] = value;
			}
		}
		#endregion //SelectionOnFocus

		#region Nullable
		/// <summary>
		/// When true, an empty string or null can be returned as the current text. When false, the current date value will be returned instead of empty strings or null.
		/// </summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override bool Nullable
		{
			get
			{
				return base.Nullable;
			}
			set
			{
				base.Nullable = value;
			}
		}
		#endregion //Nullable

		#region SpinButtons
		/// <summary>
		/// The object that represents the spin buttons assosciated with the control.
		/// </summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override SpinButtons SpinButtons
		{
			get
			{
				return base.SpinButtons;
			}
		}
		#endregion //SpinButtons

		#region AllowAltPlusDigits
		/// <summary>
		/// Gets/sets a value which determines whether the control will accept alt-[numpad] keypresses.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AllowAltPlusDigits
		{
			get
			{
				return false;
			}
			set
			{
				// can't set
			}
		}
		#endregion //AllowAltPlusDigits

		#region PasswordMode
		/// <summary>
		/// A boolean value. If true, the control will mask its value so as to not to display it (for password inputs). Default is false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override bool PasswordMode
		{
			get
			{
				return base.PasswordMode;
			}
			set
			{
				base.PasswordMode = value;
			}
		}
		#endregion //PasswordMode

		#region SpinWrap
		/// <summary>
		/// Determines whether the value will wrap when decremented/incremented.
		/// </summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override bool SpinWrap
		{
			get
			{
				return base.SpinWrap;
			}
			set
			{
				base.SpinWrap = value;
			}
		}
		#endregion //SpinWrap

		#region ///Fields
		/// <summary>
		/// Gets or sets the date fields as they are persisted.
		/// </summary>
		[
		DefaultValue(""),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public string Fields{ get{ return PersistantText;} set{ PersistantText = value;}}
		#endregion //Fields
        
		#region Date
		/// <summary>
		/// Gets or sets the Date as a system.datetime object.
		/// </summary>
		[
		DefaultValue(typeof(System.DateTime), ""),
		LocalizedDescription("LD_DateEdit_Date"),
		LocalizedCategory("LC_Data"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public System.DateTime Date
		{
			// Fields holds "year-month-day-hour-minute-second-ms"; a string that cannot form a
			// date yields MinValue before the range check.
			get
			{
				System.DateTime v = System.DateTime.MinValue;
				string fields = Fields;
				if ( fields.Length > 1)
				{
					string [] f = fields.Split('-');
					try
					{
						if ( f.Length > 2)
							v = new System.DateTime(
								Convert.ToInt32(f[0]),
								Convert.ToInt32(f[1]),
								Convert.ToInt32(f[2]),
								f.Length > 3 ? Convert.ToInt32(f[3]) : 0,
								f.Length > 4 ? Convert.ToInt32(f[4]) : 0,
								f.Length > 5 ? Convert.ToInt32(f[5]) : 0,
								f.Length > 6 ? Convert.ToInt32(f[6]) : 0
								);
					}
					catch(FormatException ) {}
					catch(ArgumentException ) {}
				}
				return ValidateRange(v);
			}
			set
			{
				System.DateTime v = System.DateTime.MinValue;
				// MinValue is stored as an empty Fields string, which is how empty dates persist.
				Fields = v.Equals(value) ? string. Empty : new System.Text.StringBuilder()
					.Append(value.Year      ).Append('-')
					.Append(value.Month     ).Append('-')
					.Append(value.Day       ).Append('-')
					.Append(value.Hour      ).Append('-')
					.Append(value.Minute    ).Append('-')
					.Append(value.Second    ).Append('-')
					.Append(value.Millisecond)
				. ToString();
			}
		}
		#endregion //Date

		#region MaxValue
		/// <summary>
		/// Returns or sets the maximum value that may be typed in.
		/// </summary>
		[LocalizedDescription("LD_DateEdit_MaxDate")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue(typeof(System.DateTime), "")]
		public virtual System.DateTime MaxValue
		{
			get
			{				
				object o = this.ViewState[MaxValueID];
			
				return o is System.DateTime ? (System.DateTime)o : System.DateTime.MinValue;
			}
			set
			{
				this.ViewState[MaxValueID] = value;
				UpdateDesigner0();
			}
		}
		#endregion //MaxValue

		#region MinValue
		/// <summary>
		/// Returns or sets the minimum value that may be typed in.
		/// </summary>
		[LocalizedDescription("LD_DateEdit_MinDate")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue(typeof(System.DateTime), "")]
		public virtual System.DateTime MinValue
		{
			get
			{				
				object o = this.ViewState[MinValueID];
				return o is System.DateTime ? (System.DateTime)o : System.DateTime.MinValue;
			}
			set
			{
				this.ViewState[MinValueID] = value;
				UpdateDesigner0();
			}
		}
		#endregion //MinValue

		#region Value
		/// <summary>
		/// Gets or sets the value according to the DataMode to determine which object is returned.
		/// </summary>
		[TypeConverter(typeof(ValueStringConverter))]
		public override object  Value
		{
			get
			{
				DateDataMode mode = DataMode;

				// return a string value if wanted
				if (mode == DateDataMode.Text || mode == DateDataMode.EditModeText)
					return GetTxt(mode == DateDataMode.EditModeText);				

				System.DateTime d = Date;				

				// or return system.datetime
				if (d.Equals(System.DateTime.MinValue))
				{
					if (mode == DateDataMode.DateOrNull) 
						return null;
					else if (mode == DateDataMode.DateOrDBNull)
						return System.DBNull.Value;
				}
				return d;
			}
			set
			{
				// Null, DBNull and SQL null types all become MinValue, the empty date.
				if ( value == null || value is System.DBNull || (value is System.Data.SqlTypes.INullable && ((System.Data.SqlTypes.INullable)value).IsNull)  )
					value = (System.DateTime.MinValue);
				if (! ( value is System.DateTime ) )
					value = ToDate(value.ToString(), DataMode != DateDataMode.Text);
				Date = (System.DateTime)value;
			}
		}

		/// <summary>
		/// Helper method for serializing the value property. This method should not be called directly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool ShouldSerializeValue()
		{
			System.DateTime d = System.DateTime.MinValue;
			return !d.Equals(Date);
		}

		/// <summary>
		/// Helper method to reset the value. This method should not be called directly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetValue()
		{
			Date = System.DateTime.MinValue;
			UpdateDesigner0();
		}

		#endregion //Value

		#region Text
		/// <summary>
		/// Gets or sets the text in the control (according to the DataMode).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				return GetTxt(false, Date, true);
			}
			set
			{
				Date = ToDate(value, false, true);
			}
		}
		#endregion //Text
		
		#region EditModeText
		/// <summary>
		/// Gets or sets the text (in EditMode) in the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string EditModeText
		{
			get
			{
				return GetTxt(true, Date, true);
			}
			set
			{
				Date = ToDate(value, true, true);
			}
		}
		#endregion //EditModeText

		#region Culture

		/// <summary>
		/// Returns or sets the CultureInfo used to parse and display date/time data. Defaults to thread culture, and if not set will update dynamically when it changes.
		/// </summary>
		[
		LocalizedDescription("LD_DateEdit_Culture"),
		Editor(typeof(System.Drawing.Design.UITypeEditor),typeof(System.ComponentModel.CultureInfoConverter)),
		LocalizedCategory("LC_Appearance")
		]
		public System.Globalization.CultureInfo Culture
		{
			get
			{
				if ( culture == null )
				{
					object  culturename = this.ViewState[CultureID];
					if (culturename is string && ((string)culturename).Length > 1)
					{
						try
						{
							culture = new CultureInfo((string)culturename);
						}
						catch(System.ArgumentException ) {}
					}
				}
				// At run time a missing culture falls back to the thread culture on each read; in
				// the designer it can return null.
				if ( !IsDesign && culture == null)
					return System.Threading.Thread.CurrentThread.CurrentCulture; //#23087
				else
					return culture;
			}
			set
			{
				if(value != null)
				{
					if ( value.IsNeutralCulture ) 
						throw(new System.ArgumentException(SR.GetString("LE_WebTextEdit_NoNeutralCultureInfo")));
					else if(IsDesign && value.EnglishName.StartsWith("Invariant"))
						value = null;
				}
				culture = value;
				// Masks and month names depend on the culture, so they are cleared to be rebuilt.
				maskEditMode = maskDisplayMode = null;
				months = null;
				if ( IsDesign && value == null )
					this.ViewState.Remove(CultureID);
				else
					this.ViewState[CultureID] = (value == null ? string.Empty : value.Name);
			}
		}

		private CultureInfo Culture0
		{
			get
			{		
				if ( culture == null)
				{
					CultureInfo c = this.Culture;
					// While rendering, the resolved culture is cached so later lookups in this
					// request use the same one.
					if ( !IsDesign && this.renderer != null )
					{
						culture = c;
						if ( culture == null )
							culture = System.Threading.Thread.CurrentThread.CurrentCulture; //#23087
					}
					if ( culture == null )
						return System.Threading.Thread.CurrentThread.CurrentCulture; //#23087
				}
				return culture;
			}
		}


		/// <summary>
		/// Helper method for serializing the Culture property. This method should not be called directly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected  bool ShouldSerializeCulture()
		{
			object  culturename = this.ViewState[CultureID];
			return (culturename is string && ((string)culturename).Length>1);
		}
		
		/// <summary>
		/// Helper method to reset the Culture property. This method should not be called directly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public  void ResetCulture()
		{
			Culture = null;
			UpdateDesigner0();
		}
		#endregion //Culture

		#endregion //Properties

		#region private & protected

		/// <summary>
		/// Applies the empty rule and the bounds: MinValue stays empty only when Nullable, else
		/// becomes today, then it is clamped to MinValue/MaxValue. MinValue in either bound means
		/// no bound.
		/// </summary>
		private System.DateTime ValidateRange(System. DateTime  d)
		{
			System.DateTime min;
			System.DateTime max;

			if ( System.DateTime.MinValue.Equals(d) ) 
			{
				if ( Nullable ) return d; else d = System.DateTime. Today ; 
			}
			min = MinValue;
			if ( !System.DateTime.MinValue.Equals(min) )
				if ( d.CompareTo(min) < 0 ) return min;
  
			max = MaxValue;
			if (!System.DateTime.MinValue.Equals(max) )
				if (d.CompareTo(max) > 0) return max;

			return d;
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <returns></returns>
		public override string GetClientText()
		{
			return GetTxt(false, Date, true);
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <returns></returns>
		public override string GetValidatorValue()
		{
			return GetTxt(true);
		}

		/// <summary>
		/// Rebuilds the edit and display masks before the control is rendered to the client.
		/// </summary>
		protected override void BeforeRenderToClient()
		{
			// Masks are rebuilt here so they follow the current culture and formats.
			months = null;
			DoPattern(string.Empty, true);
			DoPattern(string.Empty, false);
		}

		/// <summary>
		/// Renders json values for fields, low value, and high value as strings
		/// </summary>
		/// <param name="str">string builder</param>
		public override void RenderProps(StringBuilder str)
		{
			// Client data order matters: value/min/max, edit mask, prompt char, data mode with the
			// field minimum (0 sent as 9) and an optional last-good flag, display mask, null text,
			// century pivot, calendar year offset, then names.
			str.Append('\"').Append(GetString()).Append("\",\"");
			str.Append( ToClientString(GetMask(true)) ).Append("\",\"");
			str.Append( ToClientString( PromptChar ) ).Append("  ");
			int n =  MinimumNumberOfValidFields;
			str.Append( (int) DataMode ).Append(n == 0 ? 9 : n);
			if ( this.UseLastGoodDate ) str.Append('1');
			str.Append("\",\"");

			str.Append( ToClientString(GetMask(false)) ).Append("\",\"");
			str.Append( ToClientString(NullText) ).Append('\"');

			str.Append(",").Append(this.YearToFillCentury);
			// The year offset of the culture's calendar from Gregorian for today, e.g. 0 for
			// Gregorian.
			str.Append( "," ).Append( this.Culture0.Calendar.GetYear(System.DateTime.Now) - System.DateTime.Now.Year );

			
			// Names are sent only when a mask uses AM/PM, month names or day names.
			if ( hasAMPM0 == 0 && hasAMPM1 == 0 && hasMonths == 0 && hasDOWs == 0 ) return;

			str.Append( ",\"");


			DateTimeFormatInfo f = Culture0.DateTimeFormat;
			string  s;

			if ( hasAMPM0 > 0 || hasAMPM1 > 0 )
			{
				s = f.AMDesignator;
				str.Append(s == null ? string.Empty : s).Append(',');
				s = f.PMDesignator;
				str.Append(s == null ? string.Empty : s).Append(',');
			}
			else
				str.Append(",,");

				
			if ( hasMonths > 0 || hasDOWs > 0 )
			{
				n = -1;
				while ((++n) < 12)
				{
					// hasMonths 6 means abbreviated names, 7 full names; likewise hasDOWs 20 and
					// 21 for days.
					if ( hasMonths > 0 ) str.Append(hasMonths == 6 ? f.AbbreviatedMonthNames[n] : f.MonthNames[n]);
					str.Append(',');
				}
				n = -1;
				while ((++n) < 7)
				{
					if ( hasDOWs > 0) str.Append( hasDOWs == 20 ? f.AbbreviatedDayNames[n] : f.DayNames[n] );
					if ( n < 6 ) str.Append(',');
				}
			}
			str.Append('\"');
		}

		/// <summary>
		/// Updates ASP.NET control designer if available with contents of given properties
		/// </summary>
		protected override void UpdateDesigner0()
		{
			UpdateDesigner("Fields");
			UpdateDesigner("Date");
			base.UpdateDesigner0 ();
		}

		#region prviate render methods
		private string GetString()
		{	
			System.Text.StringBuilder sb = new StringBuilder();
			System.DateTime d = Date;
			if ( !System.DateTime.MinValue.Equals(d) )
				sb.Append(d.Year).Append('-').Append(d.Month - 1).Append('-').Append(d.Day).Append('-').Append(d.Hour).Append('-')
					.Append(d.Minute).Append('-').Append(d.Second).Append('-').Append(d.Millisecond);
			sb.Append(',');
			d = MinValue;
			if ( !System.DateTime.MinValue.Equals(d) )
				sb.Append(d.Year).Append('-').Append(d.Month - 1).Append('-').Append(d.Day).Append('-').Append(d.Hour).Append('-')
					.Append(d.Minute).Append('-').Append(d.Second).Append('-').Append(d.Millisecond);
			sb.Append(',');
			d = MaxValue;
			if ( !System.DateTime.MinValue.Equals(d) )
				sb.Append(d.Year).Append('-').Append(d.Month - 1).Append('-').Append(d.Day).Append('-').Append(d.Hour).Append('-')
					.Append(d.Minute).Append('-').Append(d.Second).Append('-').Append(d.Millisecond);
			return sb.ToString();
		}			

		private string GetMask(bool edit)
		{
			System.Text.StringBuilder fmt =edit ?  this.maskEditMode : this.maskDisplayMode; if ( fmt == null){ DoPattern(string.Empty, edit); fmt = edit ? this.maskEditMode : this.maskDisplayMode;}
			System.Text.StringBuilder sb = new  StringBuilder();
			int ch ;
			for (int i = 0; i < fmt.Length; i++) 
			{
				ch = fmt[i];
				// Codes 1..28 are fields, sent as two digits; other chars are literals, with
				// digits and backslash escaped so the client does not read them as codes.
				if ( ch < 1 || ch > 28 )
				{
					if ( char.IsDigit((char)ch) || ch == '\\' )
						sb.Append( '\\' );
					if ( edit && WebMaskEdit.Flag(ch, 0) > 0 )
						sb.Append( '\\' );
					if ( ch > 28 )
						sb.Append((char)ch);
				}
				else //date field code, written as two digits
				{
					if ( ch < 10 )  sb.Append('0');
					sb.Append(ch);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Renders d through the mask: chars above 28 are literal, 1..28 are field codes. MinValue
		/// counts as empty, giving "" in edit mode and NullText for display.
		/// </summary>
		private string GetTxt(bool edit, System.DateTime d, bool cultureYear)
		{
			if ( System.DateTime.MinValue.Equals(d) ) return edit ? "" : NullText;
			System.Text.StringBuilder fmt =edit ?  this.maskEditMode : this.maskDisplayMode; if ( fmt == null){ DoPattern(string.Empty, edit); fmt = edit ? this.maskEditMode : this.maskDisplayMode;}			
			DateTimeFormatInfo f = Culture0.DateTimeFormat;
			System.Text.StringBuilder sb = new StringBuilder();
			int i, n, ch;
			for ( i = 0; i < fmt.Length; i++) 
			{
				n = -1;
				ch = fmt[i];
				if ( ch > 28 ) //literal character
					sb.Append( (char)ch );
				else if ( ch >= 1 )
				{
					if ( ch < 4 ) //year
					{
						// With cultureYear the year comes from the culture's calendar, so a
						// non-Gregorian calendar shows its own year number.
						n = cultureYear ? this.Culture0.Calendar.GetYear( d ) : d.Year;
						if ( ch < 3 )
						{
							// Codes 1 and 2 are two-digit years: 2007 shows as "7" for code 1 and
							// "07" for code 2.
							n %= 100;
							if ( n < 10 && ch == 2 )
								sb.Append('0');
						}
						else
						{
							// Code 3 pads to at least three digits only: 45 becomes "045"; 4
							// digits pass unchanged.
							if ( n < 1000 )
								sb.Append('0');
							if ( n < 100 )
								sb.Append('0');
						}
					}
					else if ( ch < 8 ) //month
					{
						n = d.Month;
						if ( ch > 5 ) //month in words
						{
							sb.Append( ch == 6 ? f.AbbreviatedMonthNames[n-1] : f.MonthNames[n-1] );
							continue;
						}
						if ( ch == 5 && n < 10 ) //month with leading zero
							sb.Append('0');
					}
					else if ( ch < 10 ) //day
					{
						n = d.Day;
						if ( ch == 9 && n < 10 ) //day with leading zero
							sb.Append('0');
					}
					else if ( ch < 14 ) //hour 12/24
					{
						n = d.Hour;
						if ( ch < 12 )
						{
							// 12-hour codes 10/11 turn 0 and 12 into 12, e.g. 13:00 shows as 1.
							n %= 12;
							if ( n == 0 ) n = 12;
						}
						if ( (ch == 11 || ch == 13) && n < 10 )
							sb.Append('0');
					}
					else if ( ch < 16 ) //am pm designator
					{
						string designator = d.Hour < 12 ? f.AMDesignator : f.PMDesignator;
						if ( designator != null && designator.Length > 0 )
						{
							if ( ch == 14 )
								sb.Append( designator[0] );
							else
								sb.Append( designator );
						}
					}
					else if ( ch < 18 ) //minutes
					{
						n = d.Minute;
						if ( ch == 17 && n < 10 )
							sb.Append('0');
					}
					else if ( ch < 20 ) //seconds
					{
						n = d.Second;
						if ( ch == 19 && n < 10 )
							sb.Append('0');
					}
					else if ( ch < 22 ) //day in week in words
					{
						n = (int)d.DayOfWeek ;
						sb.Append( ch == 20 ? f.AbbreviatedDayNames[n] : f.DayNames[n] );
						continue;
					}
					else //milliseconds
					{
						n = d.Millisecond;
						// Scales milliseconds to the field width: code 22 has one digit (123 → 1),
						// 24 keeps three, and each width past three adds a trailing zero.
						int digits = ch - 21;
						while ( digits-- > 3 )
							n *= 10;
						while ( digits++ < 2 )
							n /= 10;
						sb.Append( n );
						// Set to -1 so the general append below does not write the value twice.
						n = -1;
					}
					if ( n >= 0 ) sb.Append( n );
				}
			}
			return sb.ToString();
		}

		private string GetTxt(bool edit, System.DateTime  d)
		{
			return GetTxt(edit, d, false);
		}

		private string GetTxt(bool edit)
		{
			return GetTxt(edit, Date, false);
		}
		#endregion //private render methods

		#region private parse methods
		/// <summary>
		/// Parses text by walking the mask and taking one number or name per field in order;
		/// literals in the text are skipped, not checked. Unset fields stay at -2, while -1 means
		/// the text ran out.
		/// </summary>
		private System.DateTime ToDate(string v, bool edit, bool cultureYear)
		{
			if ( v == null || v.Length == 0 ) return System.DateTime.MinValue;
			bool dow = false;

			// Lower-cased so month names and the PM designator match the lower-case copies.
			v = v.ToLower(CultureInfo.InvariantCulture); //viewstate is ran through i18n parser which force everything to inviarnt culture.

			System.Text.StringBuilder fmt = edit ? this.maskEditMode : this.maskDisplayMode; if ( fmt == null) { DoPattern(string.Empty, edit); fmt = edit ? this.maskEditMode : this.maskDisplayMode;}
			int i, ch;
			i = 0;
			
			int x = -2; int yr = x; int mon = x; int dy = x; int h = x; int am = x; int m = x; int s = x; int ms = x;
			for (int j = 0; j < fmt.Length; j++) 
			{
				ch = fmt[j];

				if ( ch > 28 || ch < 1 ) continue;
				
				if ( ch < 4 ) //year ..
				{

					yr = this.GetInt(v, ref i);
					// Two-digit years use YearToFillCentury as the pivot: with 29, "29" gives 2029
					// and "30" gives 1930. Years of 3 or more digits are shifted back from the
					// culture calendar when cultureYear is set.
					if ( yr >= 0 && yr < 100 && ch < 3 )
						yr += ( yr <= this.YearToFillCentury )
											  ? 2000
											  : 1900;
					else if ( cultureYear )
						yr -= this.Culture0.Calendar.GetYear( System.DateTime.Now ) - System.DateTime.Now.Year;

				}
				else if ( ch < 8 ) //month numeric or month in words, MONTH=4/7
					mon = ch < 6 ? 
						this.GetInt(v, ref i) : 
						this.GetMonth(v, ref i, dow);
				else if ( ch < 10 ) //day of month, DAY=9
					dy = this.GetInt(v, ref i);
				else if ( ch < 14  ) //hour has 12 12/24h
					h = this.GetInt(v, ref i);
				else if ( ch < 16 ) //am/pm char 
				{
					if ( am <= 0 )
					{
						am = 0;
						string ampmDesignator = this.Culture0.DateTimeFormat.PMDesignator;
						if ( ampmDesignator != null && ampmDesignator.Length >= 1)
						{

							ampmDesignator = ampmDesignator.ToLower(CultureInfo.InvariantCulture);
							// PM is detected if its first letter appears in the next three chars;
							// nothing advances i here.
							if ( ( i < v.Length && v[i] == ampmDesignator[0] )
								|| ( (i + 1) < v.Length && v[i + 1] == ampmDesignator[0] )
								|| ( (i + 2) < v.Length && v[i + 2] == ampmDesignator[0] )
								)
							{
								am = 1;
							}
						}
					}
				}
				else if ( ch < 18 ) //minutes
					m = this.GetInt(v, ref i);
				else if ( ch < 20 ) //seconds
					s = this.GetInt(v, ref i);
				else if ( ch < 22 ) //day of week
					dow = true;
				else if ( ch < 28 ) //milliseconds
				{
					ms = this.GetInt(v, ref i);
					// Scales typed milliseconds to three digits from the field width: with "f"
					// (23), "5" becomes 500.
					while ( ch-- > 24 )
						ms /=  10;
					while ( ch++ < 23 )
						ms *=  10;
				}
			}
			// Turns 12-hour input to 24-hour: 3 PM becomes 15, 12 AM becomes 0.
			if ( am > 0 && h < 12 ) h += 12;
			if ( am == 0 && h == 12 ) h = 0;

			// Any field that ran out of text or is out of range makes the result empty (MinValue),
			// not an error.
			if ( yr == -1 || yr > 9998 || mon == -1 || mon == 0 || mon > 12 || dy == -1 || dy == 0 || dy > 31 ) return System.DateTime.MinValue;

			System.DateTime c = System.DateTime.Today;

			// With no date fields and no time text, the input counts as empty.
			if ( yr == x && mon == x && dy == x && h == -1) return System.DateTime.MinValue;

			if ( yr ==  x )  yr = c.Year;
			if ( mon == x ) mon = c.Month;
			if ( dy == x  )
			{
				dy = c.Day;	
				// An untyped day from today may not exist in the month used, so it is tried and
				// reduced by one on failure.
				if ( dy > 28) //check to see if the day/month represents a valid date
				{ 
					// Day 29 is tried for February.
					if ( mon == 2) dy = 29; //february
					try
					{
						c = new System.DateTime( yr, mon, dy, CultureInfo.InvariantCulture.Calendar);
					} catch(System.ArgumentOutOfRangeException ) {if(dy > 0) dy--;}
				}
			}
			else if ( dy > 28 ) //check to see if the day/month combination is valid, dep. on year
			{ 
				// A typed Feb day above 29 is moved to March; other days too large for the month,
				// typed or taken from today, advance the month by one rather than fail.
				if ( mon == 2 && dy > 29 ) mon = 3; //months
				switch(mon)
				{ 
					case 1: case 12:  //dates that dont change .. saves creating a IDateTimeFormat
						break;
					default:
						try
						{
							c = new System.DateTime( yr, mon, dy, CultureInfo.InvariantCulture.Calendar);
						} catch(System.ArgumentOutOfRangeException )
						{
							if ( mon < 12 ) mon++;
						}
						break;
				}
			}

			// Out-of-range time parts fall back to zero, so bad times do not make the date empty.
			if ( h < 0 || h > 23 ) h = 0;
			if ( m < 0 || m > 59 ) m = 0;
			if ( s < 0 || s > 59 ) s = 0;
			if ( ms < 0 ) ms = 0;
			while ( ms >= 1000 ) ms = ( ms / 10 );
			
			return new System.DateTime(
				yr, mon, dy, h, m, s, ms, CultureInfo.InvariantCulture.Calendar
				);
		}
		private System.DateTime ToDate(string v, bool edit)
		{
			return ToDate(v, edit, false);
		}

		/// <summary>
		/// Reads the next run of digits from i, skipping any non-digits first; returns -1 at end of
		/// text. Large runs can overflow int.
		/// </summary>
		private int GetInt(string v, ref int i)
		{
			if (i >= v.Length ) return -1;   	
			while ( !char.IsDigit(v[i]) )
				if ( (++i) >= v.Length ) return -1; 	
			int n = v[i] - '0';
			while ((++i) < v.Length )
			{
				if ( !char.IsDigit(v[i]) ) break;
				n = n * 10 + v[i] - '0';
			}
			return n;
		}

		/// <summary>
		/// Matches a month name by prefix, so "jan" or "ja" both give 1; with no cached names it
		/// reads a number. When dow is set, a first word that is not a month is taken as a day name
		/// and the next word is tried.
		/// </summary>
		private int GetMonth(string v, ref int i, bool dow)
		{
			if ( months == null ) return GetInt(v, ref i);
			if (i >= v.Length ) return -1;   
			while ( !char.IsLetter(v[i]) ) 
				if ((++i) >= v.Length ) return -1;   
			int x = i;
			while ( char.IsLetter(v[i]) ) 
				if((++i) >= v.Length ) break;    
			string mon = v.Substring(x, i - x);
			for (x = 0; x < months.Length; x++)
				if ( months[x].StartsWith(mon) ) return x + 1; 
			if ( dow == false || (i + 1) >= v.Length ) return -1;

			//need to ignore days of week
			while ( !char.IsLetterOrDigit(v[i]) ) 
				if ( (++i) >= v.Length ) return -1; 
			if ( char.IsLetter(v[i]) )  return GetMonth(v, ref i, false);

			return -1;
		}
		#endregion //private parse methods

		#region private format pattern methods
		/// <summary>
		/// Builds the mask for edit or display mode from a format string: one-letter standard
		/// formats expand to the culture's pattern, then each run of date letters becomes one code
		/// char (1..28) and everything else is kept as literal text. An empty argument falls back
		/// to DisplayModeFormat (display only), then EditModeFormat, then "d".
		/// </summary>
		private void DoPattern(string v, bool edit)
		{
			System.Text.StringBuilder pattern = new StringBuilder();
			DateTimeFormatInfo f = this.Culture0.DateTimeFormat;
			if ( v.Length == 0 )
			{
				if ( !edit) v = this.DisplayModeFormat;
				if ( v.Length == 0 ) v = this.EditModeFormat;
				if ( v.Length == 0 ) v = "d";
			}
			if ( v.Length == 1 )
			{
				switch (v[0])
				{
					case 'd': pattern.Append( f.ShortDatePattern ); break;
					case 'D': pattern.Append( f.LongDatePattern ); break;
					case 'f': pattern.Append( f.LongDatePattern ).Append(' ').Append( f.ShortTimePattern ); break;
					case 'F': pattern.Append( f.LongDatePattern ).Append(' ').Append( f.LongTimePattern ); break;
					case 'g': pattern.Append( f.ShortDatePattern ).Append(' ').Append( f.ShortTimePattern ); break;
					case 'G': pattern.Append( f.ShortDatePattern ).Append(' ').Append( f.LongTimePattern ); break;
					case 'm': case 'M': pattern.Append( f.MonthDayPattern ); break;
					case 'r': case 'R': pattern.Append( f.RFC1123Pattern ); break;
					case 's': pattern.Append( f.SortableDateTimePattern ); break;
					case 't': pattern.Append( f.ShortTimePattern ); break;
					case 'T': pattern.Append( f.LongTimePattern ); break;
					case 'u': pattern.Append( f.UniversalSortableDateTimePattern ); break;
					case 'U': pattern.Append( f.LongDatePattern ).Append(' ').Append( f.LongTimePattern ); break;
					case 'y': case 'Y': pattern.Append( f.YearMonthPattern ); break;
					default: pattern.Append( f.ShortDatePattern ); break;
				}
			}
			if (pattern.Length < 2 ) pattern.Append(v);
			if ( edit ) this.hasAMPM0 = 0; else this.hasDOWs = this.hasMonths = this.hasAMPM1 = 0;
			System.Text.StringBuilder maskFmt = (edit ? this.maskEditMode : this.maskDisplayMode ); if ( maskFmt == null ) maskFmt = new StringBuilder(); else maskFmt.Length = 0;
			int start = 0;
			int i = -1;
			int max = pattern.Length - 1;
			bool lit = false;
			char repeat = '\0';
			while ((++i) <=max)
			{
				char ch = pattern[i];
				// Any run of these letters is one field; the run length picks the code, so "MMM"
				// gives 4+min(2,3)=6 and "MMMM" gives 7.
				bool dateChar = ( ch == 'd' || ch == 'm' || ch == 'M' || ch == 'y' || ch == 'h' || ch == 'H' || ch == 's' || ch == 'f' || ch == 't'  );
				// A run is closed when a different char starts or the pattern ends; at the last
				// char a date letter still belongs to the run, so i is pushed past max to count
				// it.
				if (!lit && ( (repeat != 0 && (repeat != ch || i == max ) )  || ( i == max  && dateChar != false ) ) )
				{
					if ( repeat == 0 ) { repeat = ch; start = i; }
					if (dateChar && i == max) i++;
					// Reused here as the run length minus one, e.g. "dd" starting at 3 and closed
					// at 5 gives 1.
					start = i - start - 1;
					switch(repeat)
					{
						case 'M':
							if ( start > 1)
							{
								// Month names are cached in lower case only when a named month
								// appears; GetMonth parses by number while this stays null.
								if (this.months == null || months.Length != f.MonthNames.Length) months = new string[f.MonthNames.Length];
								for (int j = 0; j < f.MonthNames.Length; j++)
									months[j] = f.MonthNames[j].ToLower(CultureInfo.InvariantCulture);
							}
							// Edit mode caps the month at 5 (numeric), so typed months are digits;
							// display allows 6/7 for names.
							start = 4 + System.Math.Min(start, edit ? 1 : 3);
							if ( start >= 6 ) this.hasMonths = start;
							break;
						case 'd': 
							// "d" is 8 and "dd" is 9; "ddd"/"dddd" are day-of-week names 20/21 in
							// display mode and are dropped (-1) in edit mode.
							if ( start < 2 ) start = 8 + start;
							else start = ( edit ? -1 : (20 + System.Math.Min(start - 2, 1)));
							if ( start >= 20 ) this.hasDOWs = start;
							break;
						case 'h':
							start = 10 + System.Math.Min(start, 1);
							break;
						case 'H':
							start = 12 + System.Math.Min(start, 1);
							break;
						// Fractional seconds map to 22..28; "fff" gives 24, the width used as the
						// three-digit reference elsewhere.
						case 'f': start = 22 + System.Math.Min(start, 6); break;
                        case 't':
                            start = 14 + System.Math.Min(start, 1); 
                            if ( edit) this.hasAMPM0 = start; else this.hasAMPM1 = start;
                            break;
                        case 'm': start = 16 + System.Math.Min(start, 1); break;
                        case 's': start = 18 + System.Math.Min(start, 1); break;
                        case 'y': start = 1 + System.Math.Min(start, 2); break;
					}
					// Codes of zero or below, such as a day name in edit mode, add nothing to the
					// mask.
					if (start > 0) maskFmt.Append( (char)start );
                    repeat = '\0';
				}
				if ( i > max ) break;
				if ( ch == '\'' ) { if (lit) lit = false; else lit = true; repeat = '\0'; }
				else if (lit) { maskFmt.Append( ch ); repeat = '\0'; }
				else if ( ch == '\\') { if (i < max) maskFmt.Append(pattern[++i]); repeat = '\0'; }
				else if (ch != repeat)
				{
					if ( dateChar)
					{
						// In edit mode two adjacent fields are split by a space so the client can
						// tell where one ends.
						if ( edit && repeat != 0) maskFmt.Append(' ');
						start = i; repeat = ch;
					}
					else
						switch (ch)
						{
							case 'g': case 'z':  continue ; //era and time zone not supported
							case '/': //date separator
								maskFmt.Append( f.DateSeparator ); repeat = '\0';
								break;
							case ':': //time separator
								maskFmt.Append( f.TimeSeparator ); repeat = '\0';
								break;
							case '%':
								// Jumps past the end, so any pattern text after '%' is dropped.
								i = max + 1;
								break;
							default:
								// Reaching here after a dropped field (start -1) skips the
								// literal.
								if (start >= 0) { maskFmt.Append(ch); repeat = '\0'; }
								break; //treat it as a string character
						}
				}
			}
			// The builder is reused when present, so GetMask and GetTxt always see the latest mask
			// for this mode.
			if ( edit ) this.maskEditMode = maskFmt; else this.maskDisplayMode = maskFmt;
		}


		private bool IsMaskChar(char ch)
		{
			return ch == 'd' || ch == 'm' || ch == 'M' || ch == 'y' || ch == 'h' || ch == 'H' || ch == 's' || ch == 'f' || ch == 't';
		}


		#endregion //private format pattern methods
		#endregion //private & protected

		#region SetPostValue
		/// <summary>
		/// Called internally to return the post value of the editor.  Overridden so that invald value information can be parsed too.
		/// </summary>
		/// <param name="value">The value returned from the linked Form's post rooutine.</param>
		/// <param name="old">If true, this indicates that the value hasn't changed since last post.  In the case of the  Edit, this is for internal use because we suppress any post values 
		/// that do not change since last post because overwriting server side state that's more important like the text caret would make the control useless after an async postback.</param>
		protected override void SetPostValue(string value, bool old)
		{
			// Unchanged posts are ignored so server state is not overwritten.
			if ( old) return;
			// Post data is "fields:extra"; extra, when at least 5 chars, holds up to seven ints
			// and an optional invalid-value type for InvalidValue.
			int i = value.IndexOf(':');
			string s = null;
			if ( i >= 0)
			{
				s = value.Substring(i + 1);
				value = value.Substring(0, i);
			}
			Fields = value;
			if ( s == null || s.Length < 5 ) return;
			string[] f = s.Split(',');
			int[] ints = new int[7];
			for (i = 0; i < 7; i++)
			{
				ints[i] = -1;
				if ( i < f.Length)
				{
					try
					{
						ints[i] = Convert.ToInt32( f[i] );
					}
					catch(FormatException ) {}
					catch(ArgumentException ) {}
				}
			}
			InvalidValueType type = InvalidValueType.Invalid;
			if ( f.Length > 7)
			{
				try
				{
					type = (InvalidValueType) Convert.ToInt32( f[7] );
				}
				catch(FormatException ) {}
				catch(ArgumentException ) {}
			}
			this.invalidValue = new InvalidDateEventArgs(ints, type, Date );
		}
		#endregion //SetPostValue

		#region ISupportTypeNeutralValueEditing

		/// <summary>
		/// Overriden so that we can sense if they can edit a string or a datetime
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
        public override bool CanEditType(Type type)
        {
            return type != null && (type.Equals( typeof(string) ) || type.Equals( typeof(System.DateTime) ) );
        }

        /// <summary>
        /// Returns the string representation for the specified value, according to the specified formatInfo
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string RenderValue(object value)
        {
			if ( value is string) value = this.ToDate( (string) value , DataMode != DateDataMode.Text );
			return this.GetTxt(false, value is System.DateTime ?  (System.DateTime) value : System.DateTime.MinValue, true  );
        }
		#endregion //!ISupportTypeNeutralValueEditing

		#region IPresetSerialization
		/// <summary>
		/// A preset xml filter information that lets the designer serialize certain properties as tag attributes
		/// </summary>
		System.Xml.XmlDocument Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization.FilterDocument
		{
			get
			{
				if ( this.filterDoc != null) return this.filterDoc;
				System.Xml.XmlDocument doc = null;
				System.IO.Stream str = null;
				System.Xml.XmlTextReader r = null;
				try
				{
					str = typeof(WebDateTimeEdit).Assembly.GetManifestResourceStream("Infragistics.WebUI.WebDataInput.WebDateTimeEditPresetMask.xml");
					if ( str == null) return null;
					r = new System.Xml.XmlTextReader(str);
					if ( r != null )
					{
						doc = new XmlDocument();
						doc.Load(r);
					}
					this.filterDoc = doc;
				}
				catch(Exception ) {}
				finally
				{
					if ( r != null) r.Close(); r = null;
					if ( str != null) str.Close(); str = null;
				}
				return this.filterDoc;
			}

		}

		#endregion

		#region OnInvalidValue

		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_DateEdit_InvalidValue")]
		public event InvalidDateHandler InvalidValue
		{
			add { lock(this){ invalidValueHandler += value; }}
			remove { lock(this){ invalidValueHandler -= value; }}
		}

		/// <summary>
		/// Method called when a user enters a value that is out of range, where range is based on the MinimumNumberOfValidFields.
		/// </summary>
		protected override void OnInvalidValue()
		{
			if (this.invalidValueHandler != null && this.invalidValue is InvalidDateEventArgs)
			{
				InvalidDateEventArgs  e = (InvalidDateEventArgs )this.invalidValue;
				invalidValueHandler(this, e);
			}
		}
		#endregion //OnInvalidValue


	}

	
}
