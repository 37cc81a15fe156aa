/*
 * Holds the client-side script handler strings for an edit control and keeps them in an ASP.NET
 * StateBag, so they persist through view state across postbacks. Each public property reads and
 * writes one bag entry under its own one-letter key. The bag is created only on first access
 * through the ViewState property. The IStateManager members pass tracking, saving and loading on
 * to that bag, and a tracking request made before the bag exists is remembered and applied when
 * the bag is created. HasData, Copy and ToString all pass through IsDataPossible first, so an
 * object whose bag was never populated reads as empty without allocating one.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Drawing.Design;
using System.Resources;
using System.Web.UI;

using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.WebDataInput
{
    /// <summary>
    /// The StateBag saves only entries marked dirty while tracking, so values assigned before
    /// TrackViewState is called are not returned by SaveViewState.
    /// </summary>
    public class ClientSideEvents : IStateManager
    {

        /// <summary>
        /// Keys for the StateBag entries; every property uses its own key, so two properties
        /// sharing a key would overwrite each other's handler.
        /// </summary>
        const string InitializeID = "A";
        const string CustomButtonPressID = "B";
        const string CustomButtonClickID = "C";
        const string BeforeValueChangeID = "D";
        const string ValueChangeID = "E";
        const string TextChangedID = "F";
        const string KeyDownID = "G";
        const string KeyPressID = "H";
        const string BlurID = "K";
        const string FocusID = "L";
        const string SpinID = "M";
        const string InvalidValueID = "O";
        const string MouseDownID = "P";
        const string MouseUpID = "R";
        const string MouseMoveID = "S";
        const string MouseOutID = "T";

        /// <summary>
        /// The Editor attributes resolve this type by its assembly-qualified name, so the design
        /// assembly is needed only when a designer asks for the editor.
        /// </summary>
        const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, " + AssemblyRef.Design;

        /// <summary>
        /// Null until first accessed through the ViewState property; several members test this
        /// field directly so that reading never creates the bag.
        /// </summary>
        StateBag viewState;
        /// <summary>
        /// Set once by TrackViewState and never cleared; the ViewState getter consults it when the
        /// bag is created late, so the new bag starts tracking too.
        /// </summary>
        bool isTrackingViewState = false;

        public ClientSideEvents()
        {
        }
        /// <summary>
        /// With isTrack true the object tracks from construction, so every value assigned
        /// afterwards is marked dirty and written out by SaveViewState.
        /// </summary>
        internal ClientSideEvents(bool isTrack)
        {
            if (isTrack)
                ((IStateManager)this).TrackViewState();
        }

        /// <summary>
        /// The attributes drive design-time behaviour: the script editor, an empty-string default,
        /// a localized description key and the argument list given to ClientSideEventArguments. The
        /// other properties follow the same pattern with their own key and argument list.
        /// </summary>
        [Editor(ClientSideEventEditor, typeof(UITypeEditor)), NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_Initialize"), ClientSideEventArguments("oEdit, text")]
        public string Initialize
        {
            get 
            {
                // Reading ViewState creates the bag if needed; a missing key yields null, and any
                // non-string entry is treated the same way, so the getter returns a non-null
                // string.
                object res = this.ViewState[InitializeID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                // Stored as given, and marked dirty when the bag is tracking. An empty string
                // still creates an entry, which makes IsDataPossible true while HasData can stay
                // false.
                ViewState[InitializeID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_ValueChange"), ClientSideEventArguments("oEdit, oldValue, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string ValueChange
        {
            get 
            {
                object res = this.ViewState[ValueChangeID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[ValueChangeID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_TextChanged"), ClientSideEventArguments("oEdit, newText, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string TextChanged
        {
            get 
            {
                object res = this.ViewState[TextChangedID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[TextChangedID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_InvalidValue"), ClientSideEventArguments("oEdit, fields, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string InvalidValue
        {
            get 
            {
                object res = this.ViewState[InvalidValueID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[InvalidValueID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_CustomButtonPress"), ClientSideEventArguments("oEdit, text, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string CustomButtonPress
        {
            get 
            {
                object res = this.ViewState[CustomButtonPressID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[CustomButtonPressID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_KeyDown"), ClientSideEventArguments("oEdit, keyCode, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string KeyDown
        {
            get 
            {
                object res = this.ViewState[KeyDownID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[KeyDownID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_KeyPress"), ClientSideEventArguments("oEdit, keyCode, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string KeyPress
        {
            get 
            {
                object res = this.ViewState[KeyPressID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[KeyPressID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_Focus"), ClientSideEventArguments("oEdit, text, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string Focus
        {
            get 
            {
                object res = this.ViewState[FocusID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[FocusID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_Blur"), ClientSideEventArguments("oEdit, text, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string Blur
        {
            get 
            {
                object res = this.ViewState[BlurID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[BlurID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_Spin"), ClientSideEventArguments("oEdit, delta, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string Spin
        {
            get 
            {
                object res = this.ViewState[SpinID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[SpinID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_MouseDown"), ClientSideEventArguments("oEdit, text, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string MouseDown
        {
            get 
            {
                object res = this.ViewState[MouseDownID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[MouseDownID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_MouseUp"), ClientSideEventArguments("oEdit, text, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string MouseUp
        {
            get 
            {
                object res = this.ViewState[MouseUpID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[MouseUpID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_MouseMove"), ClientSideEventArguments("oEdit, text, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string MouseMove
        {
            get 
            {
                object res = this.ViewState[MouseMoveID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[MouseMoveID] = value;
            }
        }
        [NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_ClientSideEvents_MouseOut"), ClientSideEventArguments("oEdit, text, oEvent"), Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        public string MouseOut
        {
            get 
            {
                object res = this.ViewState[MouseOutID];
                if (!(res is string))
                    return string.Empty;
                return (string)res;
            }
            set 
            {
                ViewState[MouseOutID] = value;
            }
        }

        /// <summary>
        /// Returns the localized has-data text only when some handler is set; with no handlers, or
        /// when the resource is missing from the manifest, it returns an empty string.
        /// </summary>
        public override string ToString()
        {
            string res = string.Empty;
            if (HasData())
            try
            {
                res = SR.GetString("ToString_HasData");
            }
            catch (MissingManifestResourceException)
            {
            }
            return res;
        }
		/// <summary>
		/// Empties the bag but keeps the bag and its tracking state, so IsDataPossible returns
		/// false until something is assigned again.
		/// </summary>
		public void Reset()
		{
			if (viewState != null)
				viewState.Clear();
		}

        /// <summary>
        /// The IsDataPossible guard must come first because each getter below goes through
        /// ViewState and would otherwise allocate a bag on an empty object. Any single non-empty
        /// handler makes the result true. A newly added handler property must be listed here and in
        /// Copy to take part.
        /// </summary>
        internal bool HasData()
        {
            if (!IsDataPossible(this))
                return false;
                
            return Initialize.Length > 0 ||
                InvalidValue.Length > 0 ||
                TextChanged.Length > 0 ||
                ValueChange.Length > 0 ||
                CustomButtonPress.Length > 0 ||
                KeyDown.Length > 0 ||
                Blur.Length > 0 ||
                Focus.Length > 0 ||
                KeyPress.Length > 0 ||
                Spin.Length > 0 ||
                MouseDown.Length > 0 ||
                MouseMove.Length > 0 ||
                MouseOut.Length > 0 ||
                MouseUp.Length > 0;
        }
        /// <summary>
        /// When the source is null or its bag is empty, the method returns without touching this
        /// object, so existing handlers are kept rather than cleared. Otherwise all fourteen
        /// properties are overwritten, including with empty strings.
        /// </summary>
        public void Copy(ClientSideEvents evts)
        {
            if (!IsDataPossible(evts))
                return;

            Initialize = evts.Initialize;
            InvalidValue = evts.InvalidValue;
            TextChanged = evts.TextChanged;
            ValueChange = evts.ValueChange;
            CustomButtonPress = evts.CustomButtonPress;
            KeyPress = evts.KeyPress;
            KeyDown = evts.KeyDown;
            Blur = evts.Blur;
            Focus = evts.Focus;
            Spin = evts.Spin;
            MouseDown = evts.MouseDown;
            MouseMove = evts.MouseMove;
            MouseOut = evts.MouseOut;
            MouseUp = evts.MouseUp;
        }

        /// <summary>
        /// Reads the private field rather than the ViewState property so the check never creates a
        /// bag. The result is true only for a non-null object whose bag holds at least one entry,
        /// even if that entry is an empty string.
        /// </summary>
        internal static bool IsDataPossible( ClientSideEvents evts)
        {
            return evts != null && evts.viewState != null && evts.viewState.Count > 0;
        }

        internal StateBag ViewState 
        {
            get 
            {
                // The false argument makes keys case-sensitive. If tracking was requested before
                // the bag existed, the new bag starts tracking as well; otherwise values set from
                // now on would not be saved.
                if (viewState == null) 
                {
                    viewState = new StateBag(false);
                    if(isTrackingViewState)
                        ((IStateManager)viewState).TrackViewState();
                }
                return viewState;
            }
        }
        bool IStateManager.IsTrackingViewState 
        {
            get 
            {
                return isTrackingViewState;
            }
        }
        /// <summary>
        /// Going through the ViewState property creates the bag on demand, so loading works even
        /// when nothing was assigned before.
        /// </summary>
        void IStateManager.LoadViewState(object savedState) 
        {
            ((IStateManager)this.ViewState).LoadViewState(savedState);
        }
        /// <summary>
        /// Null means no bag was ever created and there is no state to save.
        /// </summary>
        object IStateManager.SaveViewState() 
        {
            if (viewState != null)
                return ((IStateManager)viewState).SaveViewState();

            return null;
        }
        /// <summary>
        /// A second call returns early. An existing bag begins tracking now; otherwise the flag
        /// makes the ViewState getter start tracking when it creates the bag.
        /// </summary>
        void IStateManager.TrackViewState() 
        {
            if (isTrackingViewState)
                return;

            isTrackingViewState = true;
            if (viewState != null)
                ((IStateManager)viewState).TrackViewState();
        }

    }
}
