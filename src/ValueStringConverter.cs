using System.ComponentModel;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Shows the object-typed Value of an editor as its text and hands text typed in the designer
	/// back unchanged, for the Value setter to parse.
	/// </summary>
	internal class ValueStringConverter : StringConverter
	{
	}
}
