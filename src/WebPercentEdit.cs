/*
 * Converts numbers to and from text for a percent input control. StringDoubleConverter hands any
 * string that has no digit to its base converter as "NaN". WebPercentEdit loads an XML preset
 * document from an embedded resource the first time it is asked for it, then returns the cached
 * copy. It keeps MinDecimalPlaces in view state. GetTxt turns a value into digits with
 * NumberToString, takes off the sign, inserts group separators from the end of the integer part
 * leftward, and then wraps the result in the culture's percent pattern.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Globalization;
using Infragistics.WebUI.Util.Serialization;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebDataInput
{
	#region Class StringDoubleConverter

	internal class StringDoubleConverter : DoubleConverter 
	{
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
		{
			if (value is string) 
			{
				int i = ((string)value).Length;
				// Scans backward from the last character and stops at the first digit, so i ends
				// at -1 only when the string, including an empty one, has no digit at all.
				while (i-- > 0) 
				{
					if (Char.IsDigit ((string)value,  i)) 
						break;
				}
				if (i < 0) 
					value = "NaN";
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
	#endregion //Class StringDoubleConverter
	// Web Percent edit
    [ LicenseProvider( typeof( UltraLicenseProvider ) ) ]  
	[ ToolboxData( "<{0}:WebPercentEdit runat=server></{0}:WebPercentEdit>" ) ]
    [UltraLicense( "WebDataInput.WebPercentEdit" )]
	public class WebPercentEdit : WebNumericEdit, ISupportPresetSerialization
	{
		#region ISupportPresetSerialization Members

		private XmlDocument filterDoc = null;
		/// <summary>
		/// On success filterDoc is cached and later calls return it at once. A missing resource
		/// returns null without caching, and an exception while loading leaves filterDoc null, so
		/// the next call tries again.
		/// </summary>
		XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{
				if (filterDoc != null)
					return filterDoc;
				
				XmlDocument xmlDocument = null;
				Stream numFilterStream = null; 
				XmlTextReader xmlReader = null;

				try 
				{
					numFilterStream = typeof(WebPercentEdit).Assembly.GetManifestResourceStream ("Infragistics.WebUI.WebDataInput.WebCurrencyEditPresetMask.xml");
					//get the document
					if (numFilterStream == null) 
						return null;

					xmlReader = new XmlTextReader (numFilterStream);
					if (xmlReader != null) 
					{
						xmlDocument = new XmlDocument ();
						xmlDocument.Load (xmlReader);
					}
					filterDoc = xmlDocument;
				}
				catch (Exception) {}
				finally
				{
					if (xmlReader != null) 
						xmlReader.Close ();

					xmlReader = null;
					if (numFilterStream != null) 
						numFilterStream.Close ();

					numFilterStream = null;
				}

				return filterDoc;
			}
		}

		#endregion

		/// <summary>
		/// Constructs the web percent edit
		/// 
		/// </summary>
		public WebPercentEdit() 
		{
			editType = CtrlType.Percent;
		}
        /// <summary>
		/// Sets or returns the minimum number of decimal places displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default is &quot;Same as decimal places&quot;. The minimum number of decimal places will be the same as the maximum number of decimal places.
		/// </p>
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_NumericEdit_MinDecimalPlaces")]
		[DefaultValue(MinDecimalPlaces.SameAsDecimalPlaces)]
		public override MinDecimalPlaces MinDecimalPlaces 
		{
			get 
			{
				object obj = ViewState[ MinimumDecimalsID ];
				// Falls back to SameAsDecimalPlaces when view state holds no value of this enum
				// type.
				return (obj is MinDecimalPlaces) ? (MinDecimalPlaces)obj : MinDecimalPlaces.SameAsDecimalPlaces;
			}
			set
			{
				ViewState[ MinimumDecimalsID ] = value;
			}
		}

		#region GetTxt

		/// <summary>
		/// Converts the value to a string representation that can be displayed in the tag
		/// </summary>
		protected override string GetTxt(object val) 
		{
			NumberFormatInfo nfNumber = this.NumberFormat;
            // A null PercentSymbol also forces the digit count to 2 along with the "%" fallback.
            int digits = nfNumber.PercentDecimalDigits;
            string szPercent = nfNumber.PercentSymbol;
            if(szPercent == null)
            {
                szPercent = "%";
                digits = 2;
            }
            string szDecimal = nfNumber.PercentDecimalSeparator;
            if(szDecimal == null)
                szDecimal = ".";
            string szSeparator = nfNumber.PercentGroupSeparator;

            string szMinus = nfNumber.NegativeSign;
            if(szSeparator == null)
                szSeparator = ",";
            int[] sizes = nfNumber.PercentGroupSizes;
            if(sizes == null || sizes.Length == 0)
                sizes = new int[] {3};
            StringBuilder buffer = NumberToString(val, digits, szDecimal);
            if(buffer == null)
                return NullText;
            int endOfInt = this.endOfInteger;
			
            //
            // If it's negative sign it and delete sign from the buffer 
            bool bIsMinus = buffer.Length > 0 && buffer[0] == this.GetMinus();
            // The sign is removed so grouping counts only digits, and endOfInt drops by one
            // because the integer part now ends one index earlier.
            if(bIsMinus)
            {
                buffer.Remove(0, 1);
                --endOfInt;
            }
            int nSize = sizes[0];
            int nIndex = 0;
            int nDigit = nSize;
            // Works right to left, so an insert never moves the indexes still to be visited. For
            // example, "1234567" with endOfInt 7 and sizes {3} gets a separator at index 4 and
            // then at index 1, giving "1,234,567".
            while(--endOfInt > 0 && nSize > 0)
            {
                if(--nDigit == 0)
                {
                    buffer.Insert(endOfInt, szSeparator);
                    //
                    // Check if it is the last and if
                    // it is && 0 set nSize to 0.
                    if(++nIndex < sizes.Length)
                    {
                        // A group size of zero leaves the remaining digits ungrouped.
                        if(sizes[nIndex] > 0)
                            nSize = sizes[nIndex];
                        else
                            nSize = 0;
                    }
                    nDigit = nSize;
                    if(nDigit < 1) break;
                }
            }

            string szPattern = string.Empty;

		    // In each pattern, n stands for the grouped digits and $ for the percent symbol. Any
		    // pattern number other than 1 or 2 falls back to the spaced form, so with pattern 1,
		    // "12.50" becomes "12.50%".
		    if(bIsMinus)
		    {
			    switch(nfNumber.PercentNegativePattern)
			    {
			    case 1: szPattern = "-n$"; 
				    break;
			    case 2: szPattern = "-$n"; 
				    break;
			    default:szPattern = "-n $"; 
    				break;
		    	}
			    if(null != szMinus && szMinus.Length > 0) 
				    szPattern = szPattern.Replace("-", szMinus);
		    }
		    else
		    {
			    switch(nfNumber.PercentPositivePattern)
			    {
			    case 1: szPattern = "n$"; 
				    break;
			    case 2: szPattern = "$n"; 
				    break;
			    default:szPattern = "n $"; 
				    break;
		    	}
		    }
		    // n is replaced before $, so a percent symbol that contains the letter n is not itself
		    // substituted.
		    return szPattern.Replace("n", buffer.ToString()).Replace("$", szPercent);
		}
		#endregion //GetTxt
	}
}
