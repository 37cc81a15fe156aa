/*
 * Provides a property-grid drop-down for picking an input mask. FillValues fills the list box and
 * the values array side by side. It reads first from a FormatMasks.xml file located through a
 * registry install path, and if that yields nothing, from five built-in masks whose names and
 * values may be localized. EditValue preselects the current mask, opens the list through the
 * designer's IWindowsFormsEditorService and returns the value at the clicked position. OnListClick
 * sets the flag that marks a real choice, so closing the list without a click keeps the old value.
 */
using System;
using System.Drawing.Design;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.IO;
using Microsoft.Win32;
using System.Xml;
using System.Collections;
using System.Text;

using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebDataInput
{
	[System.Runtime.InteropServices.ComVisible(false)]
	
	public class MaskUITypeEditor:UITypeEditor
	{
        static string[] maskNames;
        static string[] maskValues;
        /// <summary>
        /// Mask strings in the same order as the list box items; FillValues rebuilds this array on
        /// every EditValue call.
        /// </summary>
        object[] values;
        private bool clicked = false;
        private IWindowsFormsEditorService service;

        static MaskUITypeEditor()
        {
            maskNames = new string[] { "Telephone Number1", "Telephone Number2", "Social Security", "Zip Code", "State" };
            maskValues = new string[] { "(###) ###-####", "(###) ###-#### Ext. 99999", "###-##-####", "#####", ">LL" };
        }
		public MaskUITypeEditor()
		{
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
            if (context == null || context.Instance == null || provider == null)
                return value;

            service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if(service != null)
			{
				ListBox lb = new ListBox();
				lb.BorderStyle = BorderStyle.None;

                FillValues(lb);
                // Searches from the end, and the first match selects that row; with no match, no
                // row is preselected.
                int i = values.Length;
                while (i-- > 0)
                {
                    if (values[i].Equals(value))
                    {
                        lb.SelectedIndex = i;
                        break;
                    }
                }

                lb.Click += new EventHandler(OnListClick);
                if (lb.Height < lb.PreferredHeight)
                    lb.Height = lb.PreferredHeight + 1;
				service.DropDownControl(lb);
                if (lb.SelectedItem != null && this.clicked)
                {
                    this.clicked = false;
                    i = lb.SelectedIndex;
                    if (i >= 0)
                        return (values[i]);
                }
                
			}
			return value;
		}
        private void FillValues(ListBox listBox)
        {
            // The key's default value is the install folder, and the file name is appended to it
            // with no separator added. A missing key skips straight to the built-in masks.
            RegistryKey rkRoot = Registry.ClassesRoot.OpenSubKey("Infragistics.UltraWebDataInput.NET\\Version1\\InstallDir");
            int count = 0;
            XmlTextReader reader = null;
            if (rkRoot != null)
            {
                string file = (string)rkRoot.GetValue(null) + "FormatMasks.xml";
                rkRoot.Close();
                try
                {
                    reader = new XmlTextReader(file);
                    // DTDs are skipped and no external resources are resolved while reading.
                    reader.DtdProcessing = DtdProcessing.Ignore;
                    reader.XmlResolver = null;
                }
                catch (FileNotFoundException) { }
            }
            if (reader != null)
            {
                ArrayList list = null;
                // Every element at any depth is a candidate. Elements without both a non-empty
                // Name and a non-empty Value are skipped for both collections, which keeps list
                // box rows and values aligned.
                while (true)
                {
                    try
                    {
                        if (!reader.Read())
                            break;
                    }
                    // A missing file or folder ends the list; a malformed file falls back to the
                    // built-in masks.
                    catch (IOException) { break; }
                    catch (XmlException) { listBox.Items.Clear(); count = 0; break; }
                    if ( reader.NodeType == XmlNodeType.Element )
                    {
                        if ( list == null )
                            list = new ArrayList();
                        string name = reader.GetAttribute("Name");
                        string value = reader.GetAttribute("Value");
                        if ( name != null && name.Length > 0 &&
                            value != null && value.Length > 0 )
                        {
                            listBox.Items.Add(name);
                            list.Add(value);
                            count++;
                        }
                    }
                }
                reader.Close();
                // Zero usable entries, including after an XmlException, fall through to the
                // built-ins. When an IOException ends a partial read, the entries read so far are
                // kept.
                if ( count > 0 )
                {
                    this.values = list.ToArray();
                    return;
                }
            }

            // Each built-in mask contributes a localized display name and a localized mask value,
            // and each falls back to the static arrays.
            count = maskNames.Length;
            int i = -1;
            this.values = new string[count];
            while (++i < count)
            {
                listBox.Items.Add(GetLocalizedName(i, true));
                this.values[i] = GetLocalizedName(i, false);
            }
        }
        /// <summary>
        /// Builds a resource key from the name with interior spaces removed, a suffix and a prefix;
        /// for example, "Zip Code" with name true gives LD_MaskPropertyEditor_ZipCode_Name. A
        /// missing or empty resource returns the English name or the matching maskValues entry.
        /// </summary>
        private string GetLocalizedName(int id, bool name)
        {
            string baseName = maskNames[id];
            StringBuilder buf = new StringBuilder(baseName);
            int i = buf.Length - 2;
            while (i-- > 2)
            {
                if (buf[i] == ' ')
                    buf.Remove(i, 1);
            }
            buf.Append(name ? "_Name" : "_Value");
            buf.Insert(0, "LD_MaskPropertyEditor_");
            try
            {
                string res = SR.GetString(buf.ToString());
                if (res != null && res.Length > 0)
                    return res;
            }
            catch (MissingManifestResourceException) { }
            return (name ? baseName : maskValues[id]);
        }
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}

		private void OnListClick(object sender, EventArgs e)
		{
            this.clicked = true;
			if (this.service != null)
				this.service.CloseDropDown();
		}
	}
}
