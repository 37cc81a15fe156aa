/*
 * Holds string constants that name design-time types and assemblies by assembly-qualified name.
 * Each one ends with the same shared version, culture and public key token suffix, so all of them
 * change together when that suffix changes.
 */
using System;

internal class AssemblyRef
{
	// Constants.
	private const string AssemblyVersionString = "Version=7.1.20071.1055, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

	/// <summary>
	/// Names only an assembly, while the three constants below also name a type inside an assembly.
	/// </summary>
	public const string Design = "Infragistics.WebUI.Design.v7.1, " + AssemblyVersionString;
	public const string Designer = "Infragistics.WebUI.WebDataInput.Design.WebTextEditDesigner, Infragistics.WebUI.WebDataInput.v7.1.Design, " + AssemblyVersionString;
	public const string ImageButtonDesigner = "Infragistics.WebUI.WebDataInput.Design.WebImageButtonDesigner, Infragistics.WebUI.WebDataInput.v7.1.Design, " + AssemblyVersionString;
	public const string StyleEditor =  "Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v7.1, " + AssemblyVersionString;

	// Name of the resource file for this assembly.
	public const string BaseResourceName = "Infragistics.WebUI.WebDataInput.Strings";
}
