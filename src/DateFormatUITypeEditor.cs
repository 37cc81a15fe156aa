/*
 * Provides a property-grid drop-down for picking a date format: the list shows readable names, and
 * the matching format string is returned. Two static arrays are kept parallel by index, so the
 * selected list position maps straight into formatValues. EditValue opens the list through the
 * designer's IWindowsFormsEditorService, and OnListClick sets a flag and closes the list. Only a
 * mouse click therefore changes the value; closing the list any other way returns the original
 * value.
 */
using System;
using System.Drawing.Design;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.Win32;
using System.Text;

using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebDataInput
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DateFormatUITypeEditor:UITypeEditor
	{
        /// <summary>
        /// Parallel to formatValues. The first 14 entries name .NET standard specifiers and can
        /// have localized names; the last 4 are custom patterns shown as their own text.
        /// </summary>
        static string[] formatNames;
        static string[] formatValues;
        /// <summary>
        /// Set only by OnListClick and reset after use; it separates a real choice from a dismissed
        /// drop-down.
        /// </summary>
        private bool clicked = false;
        private IWindowsFormsEditorService service;

        static DateFormatUITypeEditor()
        {
            formatNames = new string[]{
                           "Short Date",
                           "Long Date",
                           "Long Date and Short Time",
                           "Long Date and Long Time",
                           "General Short Date and Short Time",
                           "General Short Date and Long Time",
                           "Short Time",
                           "Long Time",
                           "RFC 1123",
                           "Sortable ISO 8601",
                           "Universal Sortable",
                           "Full Date and Time",
                           "Month Day",
                           "Year Month",
                           "MM/dd/yyyy",
                           "MM/dd/yyyy h:mm:ss tt",
                           "MMM-dd-yyyy ddd",
                           "H:mm:ss fff"
                       };
            formatValues = new string[]{
                            "d",
                            "D",
                            "f",
                            "F",
                            "g",
                            "G",
                            "t",
                            "T",
                            "r",
                            "s",
                            "u",
                            "U",
                            "m",
                            "y",
                            "MM/dd/yyyy",
                            "MM/dd/yyyy h:mm:ss tt",
                            "MMM-dd-yyyy ddd",
                            "H:mm:ss fff"                            
                       };
        }
		public DateFormatUITypeEditor()
		{
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
            if (context == null || context.Instance == null || provider == null)
                return value;

            service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (service != null)
			{
				ListBox lb = new ListBox();
				lb.BorderStyle = BorderStyle.None;
                // After the fill loop, i equals formatNames.Length, which is where the reverse
                // search below starts.
                int i = -1;
                
                while (++i < formatNames.Length)
                    lb.Items.Add (GetLocalizedName(i));
                // The standard specifiers R, M and Y mean the same as r, m and y, so they are
                // mapped to the lowercase entries to preselect the right row.
                object shown = value;
                if ("R".Equals(value))
                    shown = "r";
                if ("M".Equals(value))
                    shown = "m";
                if ("Y".Equals(value))
                    shown = "y";

                while (i-- > 0)
                {
                    if (formatValues[i].Equals(shown))
                    {
                        lb.SelectedIndex = i;
                        break;
                    }
                }

                lb.Click += new EventHandler(OnListClick);
                // PreferredHeight covers all items, so this sizes the list to show every entry
                // without scrolling.
                if (lb.Height < lb.PreferredHeight)
                    lb.Height = lb.PreferredHeight + 1;
				// Blocks until the drop-down closes.
				service.DropDownControl(lb);
                if (lb.SelectedItem != null && this.clicked)
                {
                    this.clicked = false;
                    i = lb.SelectedIndex;
                    if (i >= 0)
                        return (formatValues[i]);
                }
                
			}
			return value;
		}

        private string GetLocalizedName(int id)
        {
            string name = formatNames[id];

            // Only the standard entries have resource keys. A key is the name with interior spaces
            // removed plus a prefix; for example, "Short Date" gives
            // LD_DateFormatEditor_ShortDate. The loop scans from the third-last character down to
            // index 2, right to left, so each removal never shifts a position not yet visited.
            if (id < 14)
            {
                StringBuilder buf = new StringBuilder(name);
                id = buf.Length - 2;
                while (id-- > 2)
                {
                    if (buf[id] == ' ')
                        buf.Remove(id, 1);
                }
                buf.Insert(0, "LD_DateFormatEditor_");
                // A missing resource or an empty string falls back to the English name.
                try
                {
                    string res = SR.GetString(buf.ToString());
                    if (res != null && res.Length > 0)
                        return res;
                }
                catch (MissingManifestResourceException) { }
            }
                
            return name;
        }
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}

		private void OnListClick (object sender, EventArgs e)
		{
            this.clicked = true;
			if (this.service != null)
				this.service.CloseDropDown();
		}
	}   

}
