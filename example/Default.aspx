<%@ Page Language="C#" %>
<%@ Register TagPrefix="edit" Namespace="Infragistics.WebUI.WebDataInput" Assembly="WebEditControls" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Web edit controls</title>
</head>
<body>
	<form id="form1" runat="server">
		<p>Text: <edit:WebTextEdit ID="TextEdit1" runat="server" Text="Some text" /></p>
		<p>Mask: <edit:WebMaskEdit ID="MaskEdit1" runat="server" InputMask="(###) ###-####" /></p>
		<p>Numeric: <edit:WebNumericEdit ID="NumericEdit1" runat="server" /></p>
		<p>Currency: <edit:WebCurrencyEdit ID="CurrencyEdit1" runat="server" /></p>
		<p>Percent: <edit:WebPercentEdit ID="PercentEdit1" runat="server" /></p>
		<p>Date and time: <edit:WebDateTimeEdit ID="DateTimeEdit1" runat="server" /></p>
		<p><edit:WebImageButton ID="ImageButton1" runat="server" Text="Image button" /></p>
		<p><asp:Button ID="Submit1" runat="server" Text="Submit" /></p>
	</form>
</body>
</html>
