using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.WebUI.WebDataInput;
using Xunit;

namespace EditControls.Tests
{
	public class DropDownEditorTests
	{
		/// <summary>
		/// A designer's property grid as the editors see it: a context with an instance, and a
		/// drop-down service that shows the list, selects an item and, when told to, clicks it.
		/// </summary>
		private sealed class PropertyGrid : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			/// <summary>
			/// Text of the list item to pick; null leaves the list as the editor filled it, so only
			/// the preselection is recorded.
			/// </summary>
			private readonly string itemToSelect;
			private readonly bool click;
			internal ListBox List;
			internal object Preselected;

			internal PropertyGrid(string itemToSelect, bool click = true)
			{
				this.itemToSelect = itemToSelect;
				this.click = click;
			}

			public void DropDownControl(Control control)
			{
				List = (ListBox)control;
				Preselected = List.SelectedItem;
				if (itemToSelect == null)
					return;
				// IndexOf gives -1 when the text is not in the list, and that index clears the
				// selection.
				List.SelectedIndex = List.Items.IndexOf(itemToSelect);
				// OnClick is protected on Control, so reflection raises the click; the tests
				// expect the returned value to change only after this click.
				if (click)
					typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(List, new object[] { EventArgs.Empty });
			}

			public object GetService(Type serviceType)
			{
				// Only the editor service is offered, served by the grid itself; any other request
				// gets null.
				return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
			}

			public object Instance { get { return this; } }
			public IContainer Container { get { return null; } }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
			public void CloseDropDown() { }
			public DialogResult ShowDialog(Form dialog) { return DialogResult.None; }
		}

		/// <summary>
		/// Strings of the control assembly, so list texts can be compared with the resource text
		/// and need not be written out.
		/// </summary>
		private static readonly ResourceManager Strings = new ResourceManager("Infragistics.WebUI.WebDataInput.Strings", typeof(WebTextEdit).Assembly);

		[Fact]
		public void MaskEditorReturnsTheMaskOfTheClickedItemAndListsTheResourceNames()
		{
			PropertyGrid grid = new PropertyGrid("Zip Code");

			object mask = new MaskUITypeEditor().EditValue(grid, grid, "");

			Assert.Equal("#####", mask);
			// The list holds five items, and item 3 shows the resource text of the zip code entry.
			Assert.Equal(Strings.GetString("LD_MaskPropertyEditor_ZipCode_Name"), grid.List.Items[3]);
			Assert.Equal(5, grid.List.Items.Count);
		}

		[Fact]
		public void MaskEditorKeepsTheValueWhenTheListClosesWithoutAClick()
		{
			PropertyGrid grid = new PropertyGrid("Zip Code", false);

			Assert.Equal("###-##-####", new MaskUITypeEditor().EditValue(grid, grid, "###-##-####"));
			// The value passed in preselects its item before any item is chosen.
			Assert.Equal("Social Security", grid.Preselected);
		}

		[Fact]
		public void MaskEditorWithoutAContextReturnsTheValue()
		{
			PropertyGrid grid = new PropertyGrid("Zip Code");

			Assert.Equal("(###)", new MaskUITypeEditor().EditValue(null, grid, "(###)"));
			// With a null context, List stays null, so no list was dropped down.
			Assert.Null(grid.List);
		}

		[Fact]
		public void DateFormatEditorReturnsTheFormatOfTheClickedItem()
		{
			PropertyGrid grid = new PropertyGrid(Strings.GetString("LD_DateFormatEditor_LongDate"));

			Assert.Equal("D", new DateFormatUITypeEditor().EditValue(grid, grid, "d"));
		}

		[Fact]
		public void DateFormatEditorPreselectsTheItemOfAnUpperCaseRAndKeepsIt()
		{
			PropertyGrid grid = new PropertyGrid(null);

			Assert.Equal("R", new DateFormatUITypeEditor().EditValue(grid, grid, "R"));
			// An upper-case R preselects the RFC 1123 item, and with nothing chosen the value
			// comes back as it was.
			Assert.Equal("RFC 1123", grid.Preselected);
		}
	}
}
