namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Codes of the kinds of editor, written to editType and sent to the client: text 0, mask 1,
	/// date 2, numeric 4, currency 5, percent 6.
	/// </summary>
	internal sealed class EditType
	{
		internal const int NumericType = 4, CurrencyType = 5, PercentType = 6;
	}

	/// <summary>
	/// The same codes under the names the mask and percent editors use.
	/// </summary>
	internal sealed class CtrlType
	{
		internal const int Mask = 1, Percent = EditType.PercentType;
	}
}
