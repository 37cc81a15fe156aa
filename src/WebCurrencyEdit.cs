using System;
using System.ComponentModel;
using System.Web.UI;
using System.Xml;
using System.IO;
using System.Text;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Util.Serialization;

namespace Infragistics.WebUI.WebDataInput
{	
	/// <summary>
	/// Represents a WebCurrencyEdit, which is a control you can add to a Web page to display currency.
	/// </summary>
	[ToolboxData("<{0}:WebCurrencyEdit runat=server></{0}:WebCurrencyEdit>"),
	LicenseProvider(typeof(UltraLicenseProvider)), UltraLicenseAttribute("WebDataInput.WebCurrencyEdit") ]
	public class WebCurrencyEdit : WebNumericEdit, ISupportPresetSerialization
	{
		#region Private Variables

		private XmlDocument	filterDoc			= null;

		#endregion Private Variables

		/// <summary>
		/// Gets the initial text that will be displayed in the control. 
		/// </summary>
		/// <param name="val">Initialize text to return primarily if the text is empty.</param>
		/// <returns>The InitialText is formatted according to the locale settings or CurrencyLocaleID.</returns>
		protected override string GetTxt( object val )
		{
			System.Globalization.NumberFormatInfo nf =  this.NumberFormat;
			int decimalDigits = nf.CurrencyDecimalDigits;

			string currSymbol = nf.CurrencySymbol;
			// With no currency symbol, the dollar layout with 2 decimals is used, whatever
			// CurrencyDecimalDigits says.
			if ( null == currSymbol )
			{
				currSymbol = "$";
				decimalDigits = 2;
			}

			string decimalSeparator = nf.CurrencyDecimalSeparator;
			if ( null == decimalSeparator )
				decimalSeparator = ".";

			string groupSeparator = nf.CurrencyGroupSeparator;
			string negSign = nf.NegativeSign;

			if ( null == groupSeparator )
				groupSeparator = ",";

			int[] sizes = nf.CurrencyGroupSizes;
			if ( null == sizes || sizes.Length == 0 )
				sizes = new int [] { 3 };

			StringBuilder sb = NumberToString( val, decimalDigits, decimalSeparator );
			// NumberToString gives null when there is no number to show, and NullText is shown
			// instead.
			if ( null == sb )
				return this.NullText;

			int end = this.endOfInteger;

			bool isNeg = sb.Length > 0 && sb[0] == this.GetMinus( );
			if ( isNeg )
			{
				// remove inserted negative minus sign
				//
				sb.Remove( 0, 1 );
				// endOfInteger counts the removed minus sign, so the index moves back one to keep
				// pointing past the last integer digit.
				end--;
			}

			// go thru digits and insert groups 
			//
			int size = sizes[0], sizeIndex = 0, count = size;
			if ( size > 0 )
			{
				// Walks leftward from the end of the integer digits and stops before index 0, so a
				// separator is never put in front of the first digit. With sizes {3} and 1234567
				// this gives 1,234,567.
				while ( --end > 0 )
				{
					if ( --count == 0 )
					{
						sb.Insert( end, groupSeparator );
						sizeIndex++;

						// After the last entry of CurrencyGroupSizes, the last size keeps
						// repeating. A zero entry leaves the remaining digits ungrouped.
						if ( sizeIndex < sizes.Length )
						{
							if ( sizes[sizeIndex] > 0 )
								size = sizes[sizeIndex];
							else
								size = 0;
						} 

						count = size;

						// this will happen after inserting separator 
						//
						if ( count < 1 )
							break;
					}
				}
			}

			// now the number has separators and decimal seperator, add negative 
			// sign if negative and format the number with symbol ($s)
			//
			string format = string.Empty;
			if ( isNeg ) 
			{
				switch ( nf.CurrencyNegativePattern ) 
				{
					// Pattern 0, and any value outside 1 to 15, shows the amount in parentheses
					// with no sign.
					default: format = "($n)";	break;
					case  1: format = "-$n";	break;
					case  2: format = "$-n";	break;
					case  3: format = "$n-";	break;
					case  4: format = "(n$)";	break;
					case  5: format = "-n$";	break;
					case  6: format = "n-$";	break;
					case  7: format = "n$-";	break;
					case  8: format = "-n $";	break;
					case  9: format = "-$ n";	break;
					case 10: format = "n $-";	break;
					case 11: format = "$ n-";	break;
					case 12: format = "$ -n";	break;
					case 13: format = "n- $";	break;
					case 14: format = "($ n)";	break;
					case 15: format = "(n $)";	break;
				}

				// The patterns are written with "-", and the culture's negative sign takes its
				// place. A null or empty sign leaves "-" as it is.
				if ( null != negSign && negSign.Length > 0 )
					format = format.Replace( "-", negSign );
			} 
			else 
			{
				switch ( nf.CurrencyPositivePattern )
				{
					default: format = "$n";		break;
					case 1: format = "n$";		break;
					case 2: format = "$ n";		break;
					case 3: format = "n $";		break;
				}
			}

			// "n" is replaced before "$", so a currency symbol that contains the letter n is not
			// overwritten by the digits.
			return format.Replace( "n", sb.ToString( ) ).Replace( "$", currSymbol);
		}

		#region ISupportPresetSerialization Members

		/// <summary>
		/// Used for serialization purposes. Returns the xml document containing the properties which affect the control's behavior to be saved.
		/// </summary>
		System.Xml.XmlDocument Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization.FilterDocument
		{
			get
			{
				//if there is a cached document, use it.
				//
				if ( filterDoc != null ) return filterDoc;
        
				System.Xml.XmlDocument doc = null;
				System.IO.Stream stm = null;
				System.Xml.XmlTextReader reader = null;

				try
				{//load the serialization filter xml doc and return the XmlDocument
				 //
					stm = typeof(WebCurrencyEdit).Assembly.GetManifestResourceStream( ("Infragistics.WebUI.WebDataInput.WebCurrencyEditPresetMask.xml") );
					if ( stm != null )
					{
						reader = new XmlTextReader(stm);
						if ( reader != null )
						{
							doc = new XmlDocument();
							doc.Load( reader );
						}

						//cache the xml doc for future performance.
						//
						filterDoc = doc;
					}
				}
				catch( System.Exception )
				{//fail silently and return null document
				}
				finally
				{
					// The reader and stream are closed even when loading throws, and any exception
					// from the load is swallowed.
					if ( reader != null ) reader.Close( );
					reader = null;
					if ( stm != null ) stm.Close( );
					stm	= null;
				}

				return filterDoc;
			}
		}

		#endregion ISupportPresetSerialization Members

		[LocalizedDescription("LD_NumericEdit_MinDecimalPlaces")]
		[DefaultValue(MinDecimalPlaces.SameAsDecimalPlaces)]
		[LocalizedCategory("LC_Data")]
		public override MinDecimalPlaces MinDecimalPlaces 
		{
			get
			{
				object v = this.ViewState[ MinimumDecimalsID ];
				// Anything in view state that is not a MinDecimalPlaces falls back to
				// SameAsDecimalPlaces, which matches DefaultValue.
				return v is MinDecimalPlaces ? (MinDecimalPlaces)v : MinDecimalPlaces.SameAsDecimalPlaces;
			}
			set
			{
				this.ViewState[ MinimumDecimalsID ] = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the WebCurrencyEdit class. 
		/// </summary>
		public WebCurrencyEdit()
		{
            editType = EditType.CurrencyType;
		}
	}
}
