// Stand-in for the maker's shared library, which cannot be had here: the interfaces and the
// enum that the edit controls implement and use.
using System.Text;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// A control that can serve as the editor of another control's cells or fields.
	/// </summary>
	public interface IProvidesEmbeddableEditor
	{
		string EditorID { get; }
		string EditorClientID { get; }
	}

	/// <summary>
	/// A control whose client-side event handlers can be listed by name.
	/// </summary>
	public interface IGetClientSideEvents
	{
		object GetClientSideEvents();
		string GetClientSideControlName();
	}

	/// <summary>
	/// A control that adds its CSS classes to the page's one style block.
	/// </summary>
	public interface IGlobalCssRegistration
	{
		void GlobalCssAppend(StringBuilder cssItems);
	}

	/// <summary>
	/// A Boolean setting that may also be left to its default.
	/// </summary>
	public enum DefaultableBoolean
	{
		Default,
		True,
		False
	}
}
