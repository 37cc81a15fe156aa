// Stand-in for the maker's shared library, which cannot be had here: the design-time editor and
// the two attributes that the controls use.
using System;
using System.Web.UI.Design;

namespace Infragistics.WebUI.Design
{
	/// <summary>
	/// Lets the user pick an image of the web application and returns its URL.
	/// </summary>
	public class FilePathUIEditor : ImageUrlEditor
	{
	}

	/// <summary>
	/// Names the XML namespace that editors offer IntelliSense for in a control's markup.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class IntellisenseTargetNamespaceAttribute : Attribute
	{
		private readonly string xmlNamespace;

		public IntellisenseTargetNamespaceAttribute(string xmlNamespace)
		{
			this.xmlNamespace = xmlNamespace;
		}

		public string XmlNamespace
		{
			get { return xmlNamespace; }
		}
	}

	/// <summary>
	/// Lists the arguments that a client-side event handler receives.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ClientSideEventArgumentsAttribute : Attribute
	{
		private readonly string argumentList;

		public ClientSideEventArgumentsAttribute(string argumentList)
		{
			this.argumentList = argumentList;
		}

		public string ArgumentList
		{
			get { return argumentList; }
		}
	}
}
