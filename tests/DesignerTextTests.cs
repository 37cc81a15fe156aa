/*
 * Checks through TypeDescriptor that WebTextEdit's ReadOnly property reports the designer category
 * and description text the test expects.
 */
using System.ComponentModel;
using Infragistics.WebUI.WebDataInput;
using Xunit;

namespace EditControls.Tests
{
	public class DesignerTextTests
	{
		[Fact]
		public void CategoryAndDescriptionComeFromTheStringResources()
		{
			PropertyDescriptor readOnly = TypeDescriptor.GetProperties(typeof(WebTextEdit))["ReadOnly"];

			Assert.Equal("Behavior", readOnly.Category);
			Assert.Equal("Determines if the control is read only.", readOnly.Description);
		}
	}
}
