using System;
using System.ComponentModel;
using Infragistics.WebUI.WebDataInput;
using Xunit;

namespace EditControls.Tests
{
	public class LicenceTests
	{
		[Theory]
		[InlineData(typeof(WebTextEdit))]
		[InlineData(typeof(WebImageButton))]
		// Every edit control is created through WebTextEdit's constructor, the image button
		// through its base's.
		public void CreatingAControlIsRefusedWithoutALicence(Type control)
		{
			var refused = Assert.Throws<LicenseException>(() =>
			{
				try { Activator.CreateInstance(control); }
				catch (System.Reflection.TargetInvocationException e) { throw e.InnerException; }
			});
			Assert.Equal(control, refused.LicensedType);
		}
	}
}
