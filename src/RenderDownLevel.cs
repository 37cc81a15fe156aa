/*
 * Renders a WebTextEdit as one plain HTML input element, writing its text, title, id and name, and
 * its read-only, disabled and tab-index settings taken from the owner.
 */
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using Infragistics.WebUI.Shared;
namespace Infragistics.WebUI.WebDataInput
{
	internal class RenderDownLevel : RendererBase
	{
		internal WebTextEdit owner = null;
		
	    internal RenderDownLevel(WebTextEdit owner)
		{
			this.owner = owner;
		}

		public override void VisitObjects(HtmlTextWriter o)
		{
			this.wl();
	        
			
			this.iw(this.owner.PasswordMode ? "<input type=\"password\"" : "<input type=\"text\"");
			
			string currentText = WebTextEdit.ToElementValue(owner.GetClientText());
			if( currentText.Length > 0 )
			{
				this.w(" value=\"");
				this.w(currentText);
				this.w("\"");
			}

			currentText =  owner.ToolTip;
			// With Section508Compliant set, an empty tooltip is replaced by the control's Text, so
			// a title attribute is written.
			if(currentText.Length > 0||owner.Section508Compliant)
			{
				if(currentText.Length == 0) currentText = owner.Text;
				this.w(" title=\"");this.w(WebTextEdit.ToElementValue(currentText));this.w("\"");
			}

			this.w(" id=\"" );this.w( owner.htmlID );this.w( "\"" );
		    this.w(" name=\"" );this.w(owner.htmlID );this.w( "\"" );

			if(owner.ReadOnly )this.w(" readonly");
			
			if( !owner.Enabled0 )this.w(" disabled");

			// Zero is treated as unset, so no tabindex is written.
			if( owner.TabIndex != 0 ) {this.w(" tabindex=\""); this.w(owner.TabIndex.ToString());this.w("\"");}
			
			this.wl(">");
		}
	}
}
