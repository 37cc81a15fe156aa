/*
 * Implements a server-side ASP.NET text editor control that keeps its settings in ViewState,
 * renders through a browser-specific renderer and raises server events from posted form data.
 * Simple properties read and write short keys in ViewState. Nested objects such as borders,
 * padding, buttons and client events are created on first use and saved into a compact array
 * alongside the base state. On each request OnInit clears cached per-request flags, and
 * OnPreRender registers postback handling and script includes. Render then picks the up-level or
 * down-level renderer. LoadPostData records the old and posted values, and
 * RaisePostDataChangedEvent or RaisePostBackEvent compare them to decide which events fire.
 */
#region Using directives

using System;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Runtime.CompilerServices;
using Infragistics.WebUI.WebDataInput;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Shared.AppStyling;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.Util.Serialization;

#endregion

namespace Infragistics.WebUI.WebDataInput
{
    using System.Reflection;
    using System.IO;
    using System.Xml;
	using Style = Infragistics.WebUI.Shared.Style;
	using ClientScript = Infragistics.WebUI.Shared.Util.ClientScript;

	/// <summary>
	/// Server side control used for validation, formatting, and data binding editable fields. 
	/// </summary>
	[DefaultProperty("Text")]
	[DefaultEvent("ValueChange")]
	
	[ValidationProperty("Text")]
	[ToolboxData("<{0}:WebTextEdit runat=server></{0}:WebTextEdit>")]
	[Designer(AssemblyRef.Designer)]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[UltraLicense("WebDataInput.WebTextEdit")]
[IntellisenseTargetNamespaceAttribute("http://schemas.infragistics.example/ASPNET/WebControls/WebDataInput")]
	public class WebTextEdit : WebControl, IPostBackDataHandler, IPostBackEventHandler, IProvidesEmbeddableEditor, IGetClientSideEvents, IGlobalCssRegistration, IUltraLicensedComponent, IProvideAppStyling, ISupportPresetSerialization
	{		
		#region Constants

		/// <summary>
		/// Short keys into ViewState, one per persisted property; each must stay unique because two
		/// properties sharing a key would overwrite each other's stored value.
		/// </summary>
		private const string BrowserTargetID = "A";
		private const string JavaScriptID = "B";
		private const string JavaScriptCommonID = "C";
		private const string ImageDirectoryID = "D";
		private const string TextID = "E";
        internal const string DataModeID = "F";
		private const string ReadOnlyID = "G";
		private const string UseBrowserDefaultsID = "I";
		internal const string NullableID = "J";
		internal const string NullTextID = "K";
		internal const string PadCharID = "L";
		internal const string PromptCharID = "M";
		internal const string HorizontalAlignID = "N";
		internal const string EmptyPositionCharID = "O";
		internal const string InputMaskID = "P";
	    internal const string MinValueID = "R";
		internal const string MaxValueID = "S";
		internal const string FormatID = "T";
		private const string HideEnterKeyID = "Q";
		internal const string DisplayFormatID = "U";
		internal const string MaxLengthID = "X";
		private const string AutoPostBackID = "Y";
		internal const string SelectionOnFocusID = "Z";
		private const string AllowAltPlusDigitsID = "W";
		private const string CellSpacingID = "V";
		private const string Section508CompliantID = "AA";
		internal const string PasswordModeID = "BB";
		internal const string SpinWrapID = "CC";
		private const string LinkedRefreshControlIDID = "DD";
		private const string AsyncModeEnabledID = "EE";
		private const string RegisterInitJavaScriptID = "FF";
		private const string EnableAppStylingID = "GG";
		private const string StyleSetNameID = "II";
		private const string StyleSetPathID = "KK";
		private const string FocusOnInitializationID = "LL";

        /// <summary>
        /// File name handed to the script registration helper together with the full default path
        /// and the embedded resource name.
        /// </summary>
        internal const string DefJavaScriptFile = "ig_edit.js";

		/// <summary>
		/// Fallback image folder used by ImagePath when ImageDirectory is empty; it is resolved
		/// through ClientScript.ResolveImageDirectory when it is the folder in use.
		/// </summary>
		private const string DefImageDirectory = "/ig_common/images/";
		private const string DefImageDirectory_Property = "";
		/// <summary>
		/// Default script path returned by JavaScriptFileName when nothing is stored, and
		/// substituted by JSFile when the stored name is empty.
		/// </summary>
		internal const string DefJavaScript = "/ig_common/20071/scripts/ig_edit.js";
		internal const string DefJavaScriptCommon = "/ig_common/20071/scripts/ig_shared.js";
		internal const string ResJavaScript = "Resources.Client.ig_edit.js";

		// text edit costomization styles 
		private const string DefaultStyleSheetFileName = "ig_textedit.css";
		/// <summary>
		/// Prefix and style sheet name are reported through IProvideAppStyling; their setters
		/// ignore assignments, so these values cannot be changed from outside.
		/// </summary>
		private const string StylePrefixStr = "igtxt_";

		#endregion Constants

		#region Members
				
		/// <summary>
		/// Backing delegates for the three server events; customButtonPress and enterKeyPress being
		/// non-null is also what IsAutoPostCustomButton and IsAutoPostEnterKey report.
		/// </summary>
		private ValueChangeHandler valueChange;
		private CustomButtonPressHandler     customButtonPress;
		private EnterKeyPressHandler   enterKeyPress;

		/// <summary>
		/// License obtained in the constructor and released in Dispose.
		/// </summary>
		private UltraLicense license;
		private ClientSideEvents clientSideEvents;
		private Padding padding;
		private BorderDetails borderDetails;
		private ButtonsAppearance buttonsAppearance;
		private SpinButtons spinButtons;
		/// <summary>
		/// Cached renderer chosen by GetRenderer; setting BrowserTarget and OnInit clear it so the
		/// choice is made again.
		/// </summary>
		internal RendererBase renderer;
		/// <summary>
		/// Client-side id derived once by InitID from ClientID and reused by htmlPostID, editorID
		/// and EditorClientID.
		/// </summary>
		internal string htmlID;
		private Infragistics.WebUI.WebControls.ClientMachine client;
		private WebAgent agent;
		private ParsedStyleCollection parsedStyles;

		/// <summary>
		/// Cache for the preset filter document; it stays null if the resource is missing or
		/// loading fails, so later reads try again.
		/// </summary>
		System.Xml.XmlDocument filterDoc = null;
		System.Xml.XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{
				// A document that loaded once is returned without touching the assembly again.
				if (filterDoc != null)
					return filterDoc;
				XmlDocument doc = null;
				Stream s = null;
				XmlTextReader r = null;
				try
				{
					// The filter rules come from an XML file embedded in this assembly, not from
					// disk.
					s = typeof(WebTextEdit).Assembly.GetManifestResourceStream("Infragistics.WebUI.WebDataInput.WebTextEditPresetMask.xml");
					// A missing resource returns null without caching, and the finally block still
					// runs with nothing to close.
					if(s == null)
						return null;
					r = new XmlTextReader(s);
					if (r != null)
					{
						doc = new XmlDocument();
						doc.Load(r);
					}
					// Any exception while reading is swallowed, leaving filterDoc null so the
					// getter returns null.
					filterDoc = doc;
				}
				catch (Exception)
				{
				}
				finally
				{
					if(r != null) r.Close();
					r = null;
					if(s != null) s.Close();
					s = null;
				}
				// Reader and stream are closed in finally on every path, including the early
				// return.
				return filterDoc;
			}
		}

		/// <summary>
		/// The SavePreset and LoadPreset overloads differ only in the target (file path, writer,
		/// stream or reader) and pass this control straight to the shared Serializer.
		/// </summary>
		public void SavePreset(string filePath, string name, string desc, PresetType presetType) 
		{
			Infragistics.WebUI.Util.Serialization.Serializer.SavePreset(this, filePath, name, desc, presetType);
		}

		public void SavePreset(System.IO.TextWriter textWriter, string name, string desc, PresetType presetType) 
		{
			Infragistics.WebUI.Util.Serialization.Serializer.SavePreset(this, textWriter, name, desc, presetType );
		}

		public void SavePreset(System.IO.Stream stream, string name, string desc, PresetType presetType) 
		{
			Infragistics.WebUI.Util.Serialization.Serializer.SavePreset(this, stream, name, desc, presetType);
		}

		public void LoadPreset(string filePath, bool reset) 
		{
			Infragistics.WebUI.Util.Serialization.Serializer.LoadPreset(this, filePath, reset);
		}

		public void LoadPreset(System.IO.Stream stream, bool reset) 
		{
			Infragistics.WebUI.Util.Serialization.Serializer.LoadPreset(this, stream, reset);
		}

		public void LoadPreset(System.IO.TextReader reader, bool reset) 
		{
			Infragistics.WebUI.Util.Serialization.Serializer.LoadPreset(this, reader, reset);
		}

		/// <summary>
		/// Value last assigned through StylePreset; it is not stored in ViewState, so it does not
		/// survive a postback.
		/// </summary>
		internal StylePreset stylePreset = StylePreset.NoChange;
		/// <summary>
		/// Tri-state design flag: 0 means not yet known, 1 or above means design time, negative
		/// means run time. The Client getter doubles it (-1 becomes -2) to mark that browser values
		/// were filled.
		/// </summary>
		private int designModeFlag = 0;
		/// <summary>
		/// Editor kind used by PersistantText; text whose kind lies in the numeric-to-percent range
		/// of EditType is stored upper-cased.
		/// </summary>
		internal int editType = 0;
		/// <summary>
		/// Set by HasButtons at run time when the client is a Mac or is neither IE nor Netscape.
		/// </summary>
		internal bool isBad = false;
		/// <summary>
		/// Cache for IsAppStyling: 0 means not computed, 1 means yes, -1 means no. The
		/// EnableAppStyling setter and OnInit reset it.
		/// </summary>
		private int isAppStyling = 0;
		internal bool globalCssRendered = false;
		/// <summary>
		/// Cache for HasButtons with the same 0 / 1 / -1 meaning; it is recomputed on every read at
		/// design time.
		/// </summary>
		private int _hasButtons = 0;
		/// <summary>
		/// Set by Focus; only stored here, and reset to false by OnInit when the instance is
		/// reused.
		/// </summary>
		internal bool setFocus = false;
		/// <summary>
		/// Cache for Enabled0: 0 means unknown, 1 means enabled, -1 means this control or an
		/// ancestor WebControl is disabled; Render resets it to 0.
		/// </summary>
		private int enabled0 = 0;

		#endregion Members

		/// <summary>
		/// Constructs a new <b>WebTextEdit</b>.
		/// </summary>
		public WebTextEdit() : base() 
		{
			// Validation runs on every construction, so a failing license check surfaces when the
			// control is created.
			license = LicenseManager.Validate(GetType(), this) as UltraLicense;
			// The agent handles app styling and image resolution; OnInit replaces it when the
			// instance is reused.
			agent = new WebAgent(this, StyleInfoNames.WebTextEdit);
		}

		#region Properties

		#region Appearance

		/// <summary>
		/// Gets or sets a <see cref="Padding"/> providing information about
		/// padding inside <see cref="Control"/>.
		/// </summary>		
		[LocalizedCategory("LC_Appearance"),
		 PersistenceMode(PersistenceMode.InnerProperty),
	     LocalizedDescription("LD_TextEdit_Padding")]
		public Padding Padding
		{
			get
			{
				// Created on first read so an untouched padding costs nothing in ViewState.
				if (padding == null)
				{
					padding = new Padding();
					// If the control is already tracking, the new object must start tracking too,
					// or its changes would not be saved by SaveViewState.
					if (IsTrackingViewState)
						((IStateManager)padding).TrackViewState();
				}
				return padding;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializePadding()
		{
			// Designer persistence writes padding only when it exists and holds a value.
			return (padding != null) && (!padding.IsEmpty());
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetPadding()
		{
			// Nothing to reset if padding was never created; the designer is notified only when a
			// reset actually happened.
			if (padding != null)
			{
				padding.Reset();
				UpdateDesigner("Padding");
			}
		}

		[LocalizedCategory("LC_Appearance"),
		 PersistenceMode(PersistenceMode.InnerProperty),
		 LocalizedDescription("LD_TextEdit_BorderDetails")]
		public BorderDetails BorderDetails
		{
			get
			{
				if (borderDetails == null)
				{
					borderDetails = new BorderDetails();
					if (IsTrackingViewState)
						((IStateManager)borderDetails).TrackViewState();
				}
				return borderDetails;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeBorderDetails()
		{
			return (borderDetails != null) && (!borderDetails.IsEmpty());
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetBorderDetails()
		{
			if (borderDetails != null)
			{
				borderDetails.Reset();
				UpdateDesigner("BorderDetails");
			}
		}

		/// <summary>
		/// Builds the combined control style that InitializeStyles hands to app styling: the base
		/// ControlStyle plus border details and padding when they exist.
		/// </summary>
		internal void CopyToStyle(Style style)
		{
			// Reset first so nothing left in the target style leaks into the copy.
			style.Reset();
			style.CopyFrom(ControlStyle);
			if (borderDetails != null)
				style.BorderDetails.CopyFrom(borderDetails);
			if (padding != null)
				style.Padding.Copy(padding);
		}

		#endregion Appearance

		#region Behavior

		[LocalizedCategory("LC_Behavior"),
		 DefaultValue(false),
		 LocalizedDescription("LD_TextEdit_AutoPostBack")]
		public bool AutoPostBack 
		{
			get 
			{
				object o = ViewState[AutoPostBackID];
                // The `is bool` test covers both a missing key and a value of another type, so
                // either case yields the default false.
                return (o is bool) ? (bool) o : false;
			}
			set 
			{
				ViewState[AutoPostBackID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the browsers to target when rendering a control.
		/// </summary>
		[LocalizedCategory("LC_Behavior"),
		 DefaultValue(BrowserTarget.Auto),
		 LocalizedDescription("LD_TextEdit_BrowserTarget")]
		public BrowserTarget BrowserTarget 
		{
			get 
			{
				object o = ViewState[BrowserTargetID];
				// Unlike the bool getters this casts directly, so a non-null value of the wrong
				// type would throw.
				return (o != null) ? (BrowserTarget) o : BrowserTarget.Auto;
			}
			set 
			{
				ViewState[BrowserTargetID] = value;
				// Dropping the cached renderer forces GetRenderer to choose up-level or down-level
				// again with the new target.
				renderer = null;
			}
		}

		/// <summary>
		/// Determines if the control is read only.
		/// </summary>
		[LocalizedCategory("LC_Behavior"),
		 DefaultValue(false),
		 LocalizedDescription("LD_TextEdit_ReadOnly")]
		public bool ReadOnly 
		{
			get 
			{
				object o = ViewState[ReadOnlyID];
                return (o is bool) ? (bool) o : false;
			}
			set 
			{
				ViewState[ReadOnlyID] = value;
			}
		}

		/// <summary>
		/// Determines if the control should use the browser's default appearance. 
		/// Default value is true.
		/// </summary>
		[LocalizedCategory("LC_Appearance"),
		 DefaultValue(true),
		 LocalizedDescription("LD_TextEdit_UseBrowserDefaults")]
		public bool UseBrowserDefaults 
		{
			get 
			{
				object o = ViewState[UseBrowserDefaultsID];
				// Defaults to true when nothing is stored, matching the DefaultValue attribute.
				return (o is bool) ? (bool) o : true;
			}
			set 
			{
				ViewState[UseBrowserDefaultsID] = value;
			}
		}

        [LocalizedCategory("LC_Behavior"),
        DefaultValue(true),
        LocalizedDescription("LD_TextEdit_AllowAltPlusDigits")]
        public virtual bool AllowAltPlusDigits
        {
            get
            {
                object o = ViewState[AllowAltPlusDigitsID];
                return (o is bool) ? (bool)o : true;
            }
            set
            {
                ViewState[AllowAltPlusDigitsID] = value;
            }
        }

		[LocalizedCategory("LC_Behavior"),
        DefaultValue(false),
		LocalizedDescription("LD_TextEdit_HideEnterKey")]
		public bool HideEnterKey 
		{
			get 
			{
				object o = ViewState[HideEnterKeyID];
                return (o is bool) ? (bool) o : false;
			}
			set 
			{
				ViewState[HideEnterKeyID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximum number of characters that are allowed in the control.
		/// </summary>
		[LocalizedCategory("LC_Behavior"),
		DefaultValue(0),
		LocalizedDescription("LD_TextEdit_MaxLength")]
		public virtual int MaxLength
		{
			get 
			{
				object o = ViewState[MaxLengthID];
                return (o is int) ? (int) o : 0;
			}
			set 
			{
				ViewState[MaxLengthID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the mode that indicates whether the control should 
        /// toggle between normal and password-masked mode. The control will 
		/// show a bullet character 'l' in place of each character typed. All other
		/// functionality such as copy and cut remain the same as in normal mode.
		/// </summary>
		[LocalizedCategory("LC_Behavior"),
        DefaultValue(false),        
		LocalizedDescription("LD_TextEdit_PasswordMode")]
		public virtual bool PasswordMode 
		{
			get 
			{
				object o = ViewState[PasswordModeID];
                return (o is bool) ? (bool) o : false;
			}
			set 
			{
				ViewState[PasswordModeID] = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the control should register its initialization 
		/// JavaScript. Default is true.
		/// </summary>
		[LocalizedCategory("LC_Behavior"),
		 DefaultValue(true),
		 LocalizedDescription("LD_TextEdit_RegisterInitJavaScript")]
		public bool RegisterInitJavaScript 
		{
			get 
			{
				object o = ViewState[RegisterInitJavaScriptID];
                return (o is bool) ? (bool) o : true;
			}
			set 
			{
				ViewState[RegisterInitJavaScriptID] = value;
			}
		}

		/// <summary>
		/// Gets or sets whether this control will be automatically sets the 
		/// focus (draws the outline) on the control after the initialization.
		/// Default is false.
		/// </summary>
		[LocalizedCategory("LC_Behavior"),
		 DefaultValue(false),
		 LocalizedDescription("LD_TextEdit_FocusOnInitialization")]
		public bool FocusOnInitialization 
		{
			get 
			{
				object o = ViewState[FocusOnInitializationID];
                return (o is bool) ? (bool) o : false;
			}
			set 
			{
				ViewState[FocusOnInitializationID] = value;
			}
		}

		/// <summary>
		/// Sets or gets the value of the control at design time and redering time.
		/// </summary>
		[Bindable(true),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 TypeConverter(typeof(StringConverter)),
		 LocalizedCategory("LC_Data"),
		 LocalizedDescription("LD_TextEdit_Value")]
		public virtual object Value 
		{
			get
			{
				return Text;
			}
			set 
			{
				// Null becomes the empty string, and any other object is stored as its ToString
				// text, so Value always reads back as a string here.
				Text = (value == null) ? "" : value.ToString();
				UpdateDesigner("Text");
			}
		}

		/// <summary>
		/// Gets or sets the raw text in the text box.
		/// </summary>
		[LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_TextEdit_Text")]
		public virtual string Text 
		{
			get 
			{
				return PersistantText;
			}
			set 
			{
				PersistantText = value;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool ShouldSerializeText()
		{
			// Text is never null because PersistantText returns String.Empty for a missing entry.
			return Text.Length > 0;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetText()
		{
			Text = String.Empty;
			UpdateDesigner("Text");
		}

		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual String PersistantText
		{
			get 
			{
				String s = ViewState[TextID] as String;
				
				if (s != null) 
				{
					return s;
				}
				return String.Empty;
			}
			set 
			{
				// Null is stored as empty. For numeric through percent edit types the text is
				// upper-cased with the invariant culture, for example "1e5" is stored as "1E5".
				if (value == null)
				{
					value = String.Empty;
				}
				else if (editType >= EditType.NumericType && editType <= EditType.PercentType)
					value = value.ToUpper(CultureInfo.InvariantCulture);

				// The text lives in ViewState under TextID, so it round-trips across postbacks
				// with the rest of the state.
				ViewState[TextID] = value;

				// Virtual hook that refreshes the designer for both Text and Value, since Value
				// mirrors Text.
				UpdateDesigner0();
			}
		}

		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		LocalizedCategory("LC_Behavior"),
		DefaultValue(true),
		LocalizedDescription("LD_TextEdit_Nullable")]
		public virtual bool Nullable
		{
			get
			{
				object s = ViewState[NullableID];
				// Nullable defaults to true when nothing is stored.
				return (s is bool) ? (bool)s : true;
			}
			set
			{
				ViewState[NullableID]=value;
			}
		}

		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		LocalizedCategory("LC_Behavior"),
		DefaultValue(false),
		LocalizedDescription("LD_TextEdit_SpinWrap")]
		public virtual bool SpinWrap
		{
			get
			{
				object s = ViewState[SpinWrapID];
				return (s is bool) ? (bool)s : false;
			}
			set
			{
				ViewState[SpinWrapID]=value;
			}
		}

		[LocalizedCategory("LC_Appearance"),
		DefaultValue(HorizontalAlign.NotSet),
		LocalizedDescription("LD_TextEdit_HorizontalAlign")]
		public virtual HorizontalAlign HorizontalAlign
		{
			get
			{
				object o = ViewState[HorizontalAlignID];
				return (o is HorizontalAlign) ? (HorizontalAlign)o : HorizontalAlign.NotSet;
			}
			set
			{
				ViewState[HorizontalAlignID]=value;
			}
		}

		[LocalizedCategory("LC_Behavior"),
		DefaultValue(SelectionOnFocus.CaretToEnd),
		LocalizedDescription("LD_TextEdit_SelectionOnFocus")]
		public virtual SelectionOnFocus SelectionOnFocus
		{
			get
			{
				object o = ViewState[SelectionOnFocusID];
				return (o is SelectionOnFocus) ? (SelectionOnFocus)o : SelectionOnFocus.CaretToEnd;
			}
			set
			{
				ViewState[SelectionOnFocusID]=value;
			}
		}

		[LocalizedCategory("LC_Appearance"),
		DefaultValue(0),
		LocalizedDescription("LD_TextEdit_CellSpacing")]
		public int CellSpacing
		{
			get
			{
				object o = ViewState[CellSpacingID];
				return (o is int) ? (int)o : 0;
			}
			set
			{
				ViewState[CellSpacingID]=value;
			}
		}

		/// <summary>
		/// Gets a <see cref="ClientSideEvents"/> that contains
		/// properties related to the client side events supported by
		/// WebTextEdit.
		/// </summary>
		[LocalizedCategory("LC_Behavior"),
		 TypeConverter(typeof(ExpandableObjectConverter))]
         [PersistenceMode(PersistenceMode.InnerProperty),
		 LocalizedDescription("LD_TextEdit_ClientSideEvents")]
		public ClientSideEvents ClientSideEvents
		{
			get
			{
				if (clientSideEvents == null)
				{
					// The tracking flag is passed in at creation so events added after tracking
					// began are persisted.
					clientSideEvents = new ClientSideEvents(IsTrackingViewState);
				}
				return clientSideEvents;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeClientSideEvents()
		{
			return clientSideEvents != null &&
				clientSideEvents.HasData();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetClientSideEvents()
		{
			if (clientSideEvents != null)
			{
				clientSideEvents.Reset();
				Shared.Style.UpdateDesigner(this, "ClientSideEvents");
			}
		}

		[LocalizedCategory("LC_Appearance"),
         PersistenceMode(PersistenceMode.InnerProperty),
		TypeConverter(typeof(ExpandableObjectConverter)),
		LocalizedDescription("LD_TextEdit_ButtonsAppearance")]
		public ButtonsAppearance ButtonsAppearance
		{
			get
			{
				if (buttonsAppearance == null)
				{
					// Buttons objects get a back-reference to this control plus the current
					// tracking state.
					buttonsAppearance = new ButtonsAppearance(this, IsTrackingViewState);
				}
				return buttonsAppearance;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeButtonsAppearance()
		{
			return buttonsAppearance != null &&
				buttonsAppearance.HasData();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetButtonsAppearance()
		{
			if (buttonsAppearance != null)
			{
				buttonsAppearance.Reset();
				Shared.Style.UpdateDesigner(this, "ButtonsAppearance");
			}
		}

		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		LocalizedCategory("LC_Appearance"),
        PersistenceMode(PersistenceMode.InnerProperty),
		TypeConverter(typeof(ExpandableObjectConverter)),
		LocalizedDescription("LD_TextEdit_SpinButtons")]
		public virtual SpinButtons SpinButtons
		{
			get
			{
				if (spinButtons == null)
				{
					spinButtons = new SpinButtons(this, IsTrackingViewState);
				}
				return spinButtons;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSpinButtons()
		{
			return spinButtons != null &&
				spinButtons.HasData();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSpinButtons()
		{
			if (spinButtons != null)
			{
				spinButtons.Reset();
				Shared.Style.UpdateDesigner(this, "SpinButtons");
			}
		}

		/// <summary>
		/// True unless this control or any WebControl ancestor has Enabled false; the answer is
		/// cached in enabled0 until Render clears it.
		/// </summary>
		internal bool Enabled0
		{
			get
			{
				Control c = this;
				// Walks up the Parent chain; reaching null means no disabled WebControl was found,
				// so the result is enabled.
				while (enabled0 == 0)
				{
					if (c == null)
					{
						enabled0 = 1;
						break;
					}
					WebControl wb = c as WebControl;
					// Setting -1 ends the loop, because its condition requires enabled0 to be 0.
					if (wb != null && !wb.Enabled)
						enabled0 = -1;
					else
						c = c.Parent;		
				}
				// 1 gives true and -1 gives false.
				return enabled0 >= 0;
			}
		}

		#endregion Behavior

		#region Design

		/// <summary>
		/// Sets or gets a style associated with the WebTextEdit.
		/// </summary>
		[LocalizedCategory("LC_Appearance"),
		 DefaultValue(StylePreset.NoChange),
		LocalizedDescription("LD_TextEdit_StylePreset"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StylePreset StylePreset
		{
			get
			{
				return stylePreset;
			}
			set
			{
				// Stores the preset first, then applies it to this control's properties through
				// StylePresetFromCode.
				StylePresetFromCode.Preset(this, stylePreset = value, true);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never),
		LocalizedCategory("LC_Design"),
		LocalizedDescription("LD_TextEdit_About"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		DesignOnly(true),
		ParenthesizePropertyName(true),
		Editor("Infragistics.WebUI.Shared.AboutDialogEditor, " + AssemblyRef.Design, typeof(UITypeEditor))]
		public object About
		{
			get { return null; }
		}

		#endregion Design

		#region Imaging

		/// <summary>
		/// Sets or gets the path to the JavaScript (.js) file. Set if you want 
		/// to use a file other than the default 
		/// <code>/ig_common/20071/scripts/ig_edit.js</code>.
		/// If a partial path is set it will be resolved using <code>ClientScript.ResolveUrl()</code>.
		/// This property has priority over mapping specified in configuration file.
		/// </summary>
		[DefaultValue(DefJavaScript),
		 LocalizedCategory("LC_JavaScriptFiles"),
		 LocalizedDescription("LD_TextEdit_JavaScriptFileName")]
		public String JavaScriptFileName 
		{
			get 
			{
				object o = ViewState[JavaScriptID];
				// A stored name is trimmed on read; only a missing or non-string entry falls back
				// to the default path.
				return (o is string) ? ((string) o).Trim() : DefJavaScript;
			}
			set 
			{
				ViewState[JavaScriptID] = value;
			}
		}

		/// <summary>
		/// Sets or gets the path to the common JavaScript (.js) file. 
		/// Set if you want to use a file other than the default 
		/// <code>/ig_common/20071/scripts/ig_shared.js</code>.
		/// If a partial path is set it will be resolved using <code>ClientScript.ResolveUrl()</code>.
		/// This property has priority over mapping specified in configuration file.
		/// </summary>
		[DefaultValue(DefJavaScriptCommon),
		LocalizedCategory("LC_JavaScriptFiles"),
		LocalizedDescription("LD_TextEdit_JavaScriptFileNameCommon")]
		public string JavaScriptFileNameCommon 
		{
			get 
			{
				object o = ViewState[JavaScriptCommonID];
				return (o is string) ? ((string) o).Trim() : DefJavaScriptCommon;
			}
			set 
			{
				ViewState[JavaScriptCommonID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the directory where images will be copied from. Will be 
		/// appended to the relative path of the image at runtime to create the 
		/// value of the image's URL attribute. Set if you want to use a 
		/// directory other than the default directory returned by 
		/// <code>ClientScript.ResolveUrl(DefImageDirectory)</code>.
		/// If a partial path is set it will be resolved using <code>ClientScript.ResolveUrl()</code>.
		/// This property has priority over mapping specified in configuration file. 
		/// </summary>
		[DefaultValue(DefImageDirectory_Property),
		 LocalizedCategory("LC_Images"),
		 LocalizedDescription("LD_TextEdit_ImageDirectory")]
		public string ImageDirectory 
		{
			get 
			{
				object o = ViewState[ImageDirectoryID];
				// An empty result makes ImagePath use DefImageDirectory instead.
				return (o is string) ? ((string) o).Trim() : DefImageDirectory_Property;
			}
			set 
			{
				ViewState[ImageDirectoryID] = value;
			}
		}

		#endregion Imaging

		#region AccessibilityFlags

        [DefaultValue(false),
         LocalizedCategory("LC_Behavior"),
         LocalizedDescription("LD_TextEdit_Section508Compliant")]
		public bool Section508Compliant 
		{
			get 
			{
				object o = ViewState[Section508CompliantID];
                return (o is bool) ? (bool) o : false;
			}
			set 
			{
				ViewState[Section508CompliantID] = value;
			}
		}

		#endregion AccessibilityFlags

		#endregion Properties

		/// <summary>
		/// Sets focus on this control.
		/// </summary>
		public void Focus()
		{
			// Only a flag is set; OnInit clears it when the instance is reused.
			setFocus = true;
		}
		
		internal void UpdateDesigner(String propName)
		{
			Shared.Style.UpdateDesigner(this, propName);
		}	

		/// <summary>
		/// Creates a style that follows the current tracking state and reports its changes to the
		/// designer under propName.
		/// </summary>
		private Style CreateStyle(String propName)
		{
			Style style = new Style(IsTrackingViewState);
			style.SetDesignerOwner(this, propName);
			return style;
		}

		/// <summary>
		/// Overrides can add more designer refreshes; the base refreshes both Text and Value.
		/// </summary>
		protected virtual void UpdateDesigner0()
		{
			UpdateDesigner("Text");
			UpdateDesigner("Value");
		}

		#region IProvidesEmbeddableEditor Members

		string IProvidesEmbeddableEditor.EditorID
		{
			get 
			{
				return this.ID;
			}
		}

		string IProvidesEmbeddableEditor.EditorClientID 
		{
			get 
			{
				InitID();
				// Up-level rendering exposes the inner editor element id; down-level uses the
				// plain html id.
				return IsRenderUp() ? editorID : htmlID;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool CanEditType( Type type)
		{
			// Only string is accepted; a null type returns false.
			return (type != null) && type.Equals(typeof(string));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool CanRenderType( Type type)
		{
			return CanEditType(type);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual string RenderValue(object value)
		{
			return value == null ? string.Empty : value.ToString();
		}

		#endregion IProvidesEmbeddableEditor Members

		#region IGetClientSideEvents Members

		object IGetClientSideEvents.GetClientSideEvents()
		{
			return this.ClientSideEvents;
		}

		string IGetClientSideEvents.GetClientSideControlName()
		{
			return this.ID;
		}

		#endregion IGetClientSideEvents Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void RenderProps(StringBuilder str)
		{
			// Emits Text as a double-quoted script literal, escaped by ToClientString so
			// backslashes and quotes cannot end the literal early.
			str.Append('"').Append(ToClientString(Text)).Append('"');
		}

		#region State restoration code

		/// <summary>
		/// Loads the state of the WebTextEdit control including 
		/// primitives that make up its state
		/// </summary>
		/// <param name="savedState">State data of the control</param>		
		protected override void LoadViewState(object savedState)
		{			
			// Nothing was saved, so there is no base or nested state to restore.
			if (savedState == null)
			{				
				return;
			}

			object[] myState = null;

			// restore base state and our state
			if (savedState is System.Web.UI.Pair)
			{			
				// SaveViewState may have put a six-slot array into the base Pair's Second, with
				// the base's own Second kept in slot 5.
				object baseSecond = ((System.Web.UI.Pair)savedState).Second;
				if (baseSecond != null && baseSecond is object[]) 
				{
					myState = (object[]) baseSecond;
					// A six-element array means slot 5 holds the base value, which is put back
					// into the Pair; any other length means the base had no Second.
					if (myState.Length == 6) 
					{
						baseSecond = myState[5];
						myState[5] = null;
					} 
					else 
						baseSecond = null;

					((System.Web.UI.Pair)savedState).Second = baseSecond;
				}

				// Base state is loaded only when something remains for it after our array is taken
				// out.
				if (((System.Web.UI.Pair)savedState).First != null || baseSecond != null)
                    base.LoadViewState(savedState);
			}
			else
			{
				// The non-Pair layout is the two-element array { baseState, myState } produced by
				// SaveViewState.
				if (savedState is object[])
				{
					object[] vals = (object[]) savedState;
					if (vals.Length == 2) 
					{
						if (vals[1] is object[]) 
							myState = (object[]) vals[1];

						base.LoadViewState(vals[0]);
					}
				}
			}

			// No nested state was saved, so the nested objects keep their defaults and stay
			// uncreated.
			if (myState == null)
			{
				return;
			}
		
			// Slots are read in the same order SaveViewState writes them (border, buttons, spin,
			// client events, padding). Shorter arrays are allowed because trailing null slots are
			// trimmed on save.
			object val;
			int i=0;
			if (myState.Length > i)
			{
				if ((val=myState[i]) != null)
					((IStateManager)BorderDetails).LoadViewState(val);			
			}
			++i;
			if (myState.Length > i)
			{
				if ((val=myState[i]) != null)
					((IStateManager) ButtonsAppearance).LoadViewState(val);
			}
			++i;
			if (myState.Length > i)
			{
				if ((val=myState[i]) != null)
					((IStateManager) SpinButtons).LoadViewState(val);
			}
			++i;
			if (myState.Length > i)
			{
				if ((val=myState[i]) != null)
					((IStateManager) ClientSideEvents).LoadViewState(val);
			}
			++i;
			if (myState.Length > i)
			{
				if ((val=myState[i]) != null)
					((IStateManager) Padding).LoadViewState(val);
			}
		}
		
		/// <summary>
		/// Saves the state and primitives that make up the state of the WebTextEdit control.
		/// </summary>
		/// <returns>Serializable data of the control</returns>		
		protected override object SaveViewState()
		{
			// myState becomes the saved slots with trailing nulls removed, or stays null when
			// every nested object is absent or unchanged.
			object[] myState = null;

			// first prepare our state		
			object[] vals = new object[6];
			int i=0;

			// Slot order here must match the read order in LoadViewState.
			vals[i++] = borderDetails == null ? null : ((IStateManager)borderDetails).SaveViewState();
			vals[i++] = buttonsAppearance == null ? null : ((IStateManager)buttonsAppearance).SaveViewState();
			vals[i++] = spinButtons == null ? null : ((IStateManager)spinButtons).SaveViewState();
			vals[i++] = clientSideEvents == null ? null : ((IStateManager)clientSideEvents).SaveViewState();
			vals[i++] = padding == null ? null : ((IStateManager)padding).SaveViewState();
			
			// Scans from the end for the last non-null slot. For [b, null, s, null, null] it stops
			// at i = 2, so myState gets three entries; if all are null the loop ends with i = -1.
			while (i-- > 0)
			{				
				if (vals[i] != null) break;
			}
			
			if (i >= 0)
			{
				++i;
				myState = new object[i];
				while (i-- > 0)
					myState[i] = vals[i];
			}			

			// then do other saves
			object baseState = base.SaveViewState();
			
			// ok, we dont have to worry about our stuff
			if (baseState == null) 
			{
				// Without base state a Pair with a null First is returned, which LoadViewState
				// recognizes through its Pair branch.
				if (myState == null) return null;
				else return new Pair(null, myState);
			}

			// if this is pair we can store our state in second
			if (baseState is System.Web.UI.Pair)
			{
				// When the base Pair already uses Second, the full six-slot vals is stored with
				// the base value in slot 5, which is the length LoadViewState checks for.
				if (((System.Web.UI.Pair)baseState).Second != null) 
				{
					vals[5] = ((System.Web.UI.Pair)baseState).Second;
					((System.Web.UI.Pair)baseState).Second = vals;
				} 
				else 
					((System.Web.UI.Pair)baseState).Second = myState;

				// The base Pair object is reused as the container for both parts of the state.
				return baseState;
			}
			
			// the simplest case now , since count == 2 , we can just 
			// store one object into array.
			return new Object[] { baseState, myState };
		}
		
		/// <summary>
		/// Causes the tracking of state changes for the WebTextEditor Control.
		/// </summary>		
		protected override void TrackViewState()
		{
			// Nested objects that already exist start tracking together with the control; ones
			// created later start tracking in their getters.
			base.TrackViewState();

			// get all tracked styles to track their view states
			if (borderDetails != null)
				((IStateManager)borderDetails).TrackViewState();
			if (buttonsAppearance != null)
				((IStateManager)buttonsAppearance).TrackViewState();
			if (spinButtons != null)
				((IStateManager)spinButtons).TrackViewState();
			if (clientSideEvents != null)
				((IStateManager)clientSideEvents).TrackViewState();
			if (padding != null)
				((IStateManager)padding).TrackViewState();
		}

		#endregion State restoration code

		/// <summary>
		/// Exposes the protected ViewState to other classes in this assembly.
		/// </summary>
		internal StateBag GetBag() 
		{
			return ViewState;
		}

		protected override void OnInit(EventArgs e) 
		{
			base.OnInit(e);

			// A cached renderer means the instance is being reused, so every per-request cache is
			// cleared before this request uses it.
			if (renderer != null)
			{
				renderer = null;
				postValue = null;
				oldValue = null;
				invalidValue = null;
				isAppStyling = 0;
				globalCssRendered = false;
				_hasButtons = 0;
				setFocus = false;
				cssStrings = null;
				agent = new WebAgent(this, StyleInfoNames.WebTextEdit);
				parsedStyles = null;
			}

			Page page =Page;
			if(page == null)
				return;

			// App styling setup needs a page; without one the method ends after the reset.
			agent.HandleAppStylingOnInit(this);
		}

		protected override void Render(HtmlTextWriter output)
		{
			// Some outputs are declared null-rendering by the shared helper, and then nothing is
			// written.
			if (ClientScript.IsNullRendering(this, output))
				return;

			// Forces Enabled0 to check the parent chain again for this render.
			enabled0 = 0;
			InitID();
			// Locks the design flag to run time when no designer is present, so IsDesign no longer
			// checks Site on later calls.
			if (designModeFlag == 0 && !IsDesign)
				designModeFlag = -1; //run time
			
			// Virtual hook that subclasses use to prepare just before rendering to the browser.
			if (!IsDesign)
				BeforeRenderToClient();

			bool useAgsServerSideRendering = this.IsAppStyling;
			
			// In the designer with app styling the writer is wrapped by the agent, and
			// HandlePostRender finishes that work after the renderer writes.
			if (useAgsServerSideRendering && this.IsDesign)
			{
				output = agent.HandleInitRender(output);
			}

			agent.HandleAppStylingRender(output);
			
			// Global CSS is rendered only at run time and only when app styling is not in use.
			if (!useAgsServerSideRendering && !IsDesign)
				GlobalCssHelper.OnRender(output, this, null);

			// The renderer, up-level or down-level, writes the actual markup.
			GetRenderer().Render(output);

			if (useAgsServerSideRendering && this.IsDesign)
				agent.HandlePostRender();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual void BeforeRenderToClient() {}

		/// <summary>
		/// Reports whether any server handler is attached to the custom button event.
		/// </summary>
		internal bool IsAutoPostCustomButton()
		{
			return customButtonPress != null;
		}

		internal bool IsAutoPostEnterKey()
		{
			return enterKeyPress != null;
		}

		/// <summary>
		/// Gets or Sets Client object based on client browser capabilities.
		/// </summary>
		[BrowsableAttribute(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 EditorBrowsable(EditorBrowsableState.Advanced)]
		internal Infragistics.WebUI.WebControls.ClientMachine Client {
            get {
                // The client object is created on first use and filled from the request only while
                // it is not ready.
                if (client == null) {
                    client = new Infragistics.WebUI.WebControls.ClientMachine();
                }
                if (!client.IsReady) {
                    // Values are filled only when not in design mode; doubling turns -1 into -2
                    // and leaves 0 as 0, so IsDesign still reads run time afterwards.
                    if (designModeFlag == 0 || designModeFlag == -1) { //not changed to design mode.
                        designModeFlag *= 2;
                        client.FillValues(this);
                    }
                }
				return client;
			}
		}

		protected override void OnPreRender(EventArgs e) 
		{
			// InitID runs even in design mode so the ids are ready before rendering.
			base.OnPreRender(e);

			InitID();
			Page page = Page;
			// Postback and script registration are skipped without a page or in the designer.
			if (page == null || IsDesign)
				return;
			bool useAgsServerSideRendering = this.IsAppStyling;

			if (useAgsServerSideRendering)
			{
				agent.HandleAppStylingPreRender();
			}
			
			if (!useAgsServerSideRendering)
			{
				globalCssRendered = GlobalCssHelper.OnInit(this, page);
				GlobalCssHelper.OnPreRender(this, null);
			}

			if (designModeFlag == 0) 
				designModeFlag = -1; //run time					

			// Registering for both raise-event and post-data makes the page call LoadPostData and
			// RaisePostBackEvent on each postback.
			page.RegisterRequiresRaiseEvent(this);
			// for onchange postback...
			page.RegisterRequiresPostBack(this);
			// Requesting a postback reference makes the page emit its postback script.
			page.GetPostBackEventReference(this);

			// JSFile is null for down-level rendering or for a script name shorter than four
			// characters, and then no scripts are registered.
			string s = JSFile;
			if (s == null)
				return;
			string s2 = JavaScriptFileNameCommon;
			// A common script name shorter than three characters, including an empty one, falls
			// back to the default.
			if (s2.Length < 3)
				s2 = DefJavaScriptCommon;

			// The shared script is registered before the editor script.
			ClientScript.RegisterCommonScriptResource(this, page, s2);
			ClientScript.ResolveAndRegisterClientScriptInclude(
				DefJavaScript, 
				ResJavaScript,
				s, 
				DefJavaScriptFile, 
				this,
				"IG_TEXT",
				typeof(WebTextEdit));
		}

		private RendererBase GetRenderer()
		{
			// The choice is cached until BrowserTarget changes or OnInit clears it.
			if (renderer != null)
				return renderer;

			// Up-level and down-level renderers both take this control and read its properties
			// while rendering.
			if (IsRenderUp())
				renderer = new RenderUpLevel(this);
			else
				renderer = new RenderDownLevel(this);

			return renderer;
		}

		private bool IsRenderUp()
		{
			// UpLevel always renders up-level and DownLevel always down-level. Auto asks
			// Client.IsUpLevel.
			return BrowserTarget == BrowserTarget.UpLevel || (BrowserTarget != BrowserTarget.DownLevel && Client.IsUpLevel);
		}

		internal string JSFile
		{
			get
			{
				// Down-level rendering uses no editor script.
				if (!IsRenderUp())
					return null;
				string s = JavaScriptFileName;
				if (s.Length == 0)
					s = DefJavaScript;
				// An empty stored name becomes the default; any other name shorter than four
				// characters yields null.
				return (s.Length >= 4) ? s : null;
			}
		}

		private void InitID()
		{
			// Computed once per instance; OnInit does not clear it.
			if (htmlID == null) 
			{
				htmlID = this.ClientID;			// get the ID
				// An empty ClientID becomes "x", and in up-level mode an id such as "_ctl0" that
				// does not start with a letter or digit becomes "x_ctl0".
				if (htmlID.Length == 0)			// blank?
					htmlID = "x";				// No ID, use a dummy
				// if starts with invalid char
				else if (IsRenderUp() && !Char.IsLetterOrDigit(htmlID[0]))
					htmlID = "x" + htmlID;		// So it will be valid
			}
		}

		internal string htmlPostID 
		{
			get 
			{
				InitID();
				// Name of the posted form field that LoadPostData reads; in up-level mode it
				// carries the renderer's post suffix.
				return IsRenderUp() ? htmlID + RenderUpLevel.PostID : htmlID;
			}
		}

		internal string editorID
		{
			get 
			{
				InitID();
				// The editor element id is the renderer's prefix followed by the html id.
				return RenderUpLevel.EditorID + htmlID;
			}
		}

		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument) 
		{
			// Argument "1" raises CustomButtonPress and "2" raises EnterKeyPress; other values are
			// ignored here.
			if ("1".Equals(eventArgument)) 
				OnCustomButtonPress();

			if ("2".Equals(eventArgument)) 
				OnEnterKeyPress();

			// Argument "3" raises ValueChange only when LoadPostData saw the value actually
			// differ.
			if ("3".Equals(eventArgument)) 
				if (!Equal(postValue, oldValue))
					OnValueChange();
		}

		/// <summary>
		/// Value after the post was applied; kept from LoadPostData so the change events can
		/// compare it with oldValue.
		/// </summary>
		private object postValue;

		bool IPostBackDataHandler.LoadPostData(String key, NameValueCollection names)
		{
			// Both fields start at the current value, so a missing field or an unapplied post
			// reports no change.
			oldValue = postValue = Value;
			// A missing form field means the control did not post, so no change is reported.
			String s = names[htmlPostID];
			if (s == null)
				return false;
			// In up-level mode a single character with code 30 is passed as the old flag, and
			// SetPostValue then leaves Value as it was; down-level assigns the raw text.
			if (IsRenderUp())
				SetPostValue(s, s.Length == 1 && s[0] == 30);
			else
				Text = s;
			postValue = Value;
			// Asks the page for RaisePostDataChangedEvent when the value differs or a subclass
			// recorded an invalid value.
			return invalidValue != null || !Equal(postValue, oldValue);
		}

		/// <summary>
		/// Value before the post was applied; OnValueChange moves it forward after firing so a
		/// second check sees no change.
		/// </summary>
		private object oldValue;
		/// <summary>
		/// Non-null marks an invalid post; RaisePostDataChangedEvent raises OnInvalidValue and then
		/// clears it.
		/// </summary>
		internal EventArgs invalidValue;

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
			// The invalid-value notification comes before the value-change check.
			if (invalidValue != null)
				OnInvalidValue();
			invalidValue = null;

			// This path and RaisePostBackEvent "3" can both reach OnValueChange, but the handler
			// runs only once because OnValueChange sets oldValue to postValue afterwards.
			if (!Equal(postValue, oldValue))
				OnValueChange();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual void SetPostValue(string value, bool old)
		{
			// With old set, the posted text is ignored and Value keeps what ViewState held.
			if (!old)
				Value = value;
		}

		protected virtual bool Equal(object o1, object o2)
		{
			// Two nulls are equal; one null is not.
			if (o1 == null) return o2 == null;
			if (o2 == null) return o1 == null;
			// Same-type comparables that compare as 0 are equal, so two separate strings "5"
			// match.
			if (o1.GetType() == o2.GetType() && o1 is IComparable && ((IComparable)o1).CompareTo(o2) == 0)
				return true;
			// Otherwise only the same reference counts as equal.
			return o1 == o2;
		}

		protected virtual void OnValueChange() 
		{
            // With no handler attached, oldValue is left as it was.
            if (this.valueChange == null)
				return;
			ValueChangeEventArgs e = new ValueChangeEventArgs(postValue, oldValue);
            this.valueChange(this, e);
			// A cancelling handler rolls Value back to the value from before the post.
			if (e.Cancel)
			{
				Value = oldValue;
			}
			// Recording the post as seen stops a later check in the same request from firing
			// again.
			oldValue = postValue;
		}
		
		protected virtual void OnCustomButtonPress() 
		{
            if (this.customButtonPress != null)
            {
                this.customButtonPress(this, new EventArgs());
            }
        }

		protected virtual void OnEnterKeyPress() 
		{
            if (this.enterKeyPress != null)
            {
                this.enterKeyPress(this, new EventArgs());
            }
        }

		protected virtual void OnInvalidValue()
		{
		}

		/// <summary>
		/// Event to allow the user to specify a server-side method that is invoked
		/// when the text in the field changes.		
		/// </summary>
		[LocalizedCategory("LC_Action"),
		LocalizedDescription("LD_TextEdit_ValueChange")]
		public event ValueChangeHandler ValueChange 
		{
            // Synchronized accessors lock the instance while combining delegates, so concurrent
            // add and remove calls do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				// Delegate.Combine keeps every handler added, including duplicates, and runs them
				// in the order they were added.
				this.valueChange = valueChange + value;
			}
            [MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				this.valueChange = valueChange - value;
		    }
		}

		/// <summary>
		/// Event to allow the user to specify a server-side method that is invoked
		/// when the user has clicked on a custom button.		
		/// </summary>
		[LocalizedCategory("LC_Action"),
		LocalizedDescription("LD_TextEdit_CustomButtonPress")]
		public event CustomButtonPressHandler CustomButtonPress 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				this.customButtonPress = this.customButtonPress + value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				this.customButtonPress = this.customButtonPress - value;				
			}
		}

		/// <summary>
		/// Event to allow the user to specify a server-side method that is invoked
		/// when the Enter key is pressed inside the control.		
		/// </summary>
		[LocalizedCategory("LC_Action"),
		LocalizedDescription("LD_TextEdit_EnterKeyPress")]
		public event EnterKeyPressHandler EnterKeyPress 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				this.enterKeyPress = enterKeyPress + value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				this.enterKeyPress = enterKeyPress - value;
				
			}
		}

		/// <summary>
		/// Default-image overload: it passes an empty image name, so the name is built from the
		/// button number and enabled is false.
		/// </summary>
		internal string ImagePath(string img)
		{
			return ImagePath(img, 0, RenderUpLevel.Button, false);
		}

		internal string ImagePath(string img, int def, int but, bool enabled) 
		{
			// Backslashes become slashes so Windows-style paths form valid URLs.
			StringBuilder sb = new StringBuilder(img);
			sb.Replace('\\', '/');
			int len = sb.Length;
			
			bool appStyling = this.IsAppStyling;

			if (len > 0)
			{
				// Names that start with '.' or '/' or contain ':' after the first character count
				// as complete and are returned with spaces encoded as %20.
				if (sb[0] == '.' || sb[0] == '/' || img.IndexOf(':') > 0)
					return sb.ToString().Replace(" ", "%20");
				// App-relative "~" paths go through the agent under app styling, otherwise through
				// ClientScript.ResolveUrl.
				if (img[0] == '~') 
				{
					if (appStyling)
						return agent.ResolveImageUrl(img);
					return ClientScript.ResolveUrl(img, this).Replace(" ", "%20");
				}
			}

			// Relative names are joined to ImageDirectory, or to DefImageDirectory when that is
			// empty.
			String dir = ImageDirectory;
			if (dir.Equals(""))
				dir = DefImageDirectory;
			// With no name the default button image is built: for but = 3, def = 2 and enabled
			// false the name is "ig_edit_11b.gif".
			if (len == 0) 
			{
				// Zero or negative def counts as 1, which adds no "b".
				if (def <= 0) def = 1;
				sb.Append("ig_edit_").Append(but - 2);
				if (!enabled) sb.Append('1');
				if (def == 2) sb.Append('b');
				sb.Append(".gif");
			} 
			else 
			{
				def = 0;
				// A name wrapped in brackets, such as "[up.gif]", has the brackets removed, giving
				// "up.gif".
				if (sb[0] == '[' && sb[len - 1] == ']') 
				{
					sb.Remove(len - 1, 1).Remove(0, 1);
					def = 1;
				}
			}

			// The directory is resolved through the image-directory helper when it is the built-in
			// default or when the web config names an image directory.
			if (!appStyling)
			{
				if (DefImageDirectory.Equals(dir) || ClientScript.GetImageDirectoryFromWebConfig().Length > 0)
					dir = ClientScript.ResolveImageDirectory(dir, this);
			}
			
			// Under app styling the agent resolves the bare name, and the directory computed above
			// is not used.
			if (appStyling)
				return agent.ResolveImageUrl(sb.ToString());

			// A directory still starting with "~" is resolved to an application URL.
			if (dir.Length > 0 && dir[0] == '~')
				dir = ClientScript.ResolveUrl(dir, this);

			// Directory and name are joined directly, so the directory must end with a slash;
			// spaces are encoded as %20.
			return sb.Insert(0, dir).ToString().Replace(" ", "%20");
		}

		#region IProvidesEmbeddableEditor Members


		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual string GetClientText()
		{
			return Text;
		}

		#endregion

		#region IValidationStringProvider Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual string GetValidatorValue()
		{
			return Text;
		}

		#endregion

		#region IUltraLicensedComponent Members

		UltraLicense IUltraLicensedComponent.License
		{
			get { return license; }
		}

		#endregion

		/// <summary>
		/// Converts the character to client side representation.
		/// </summary>
		/// <param name="ch"></param>
		/// <returns></returns>
		internal static string ToClientString(char ch)
		{
			// Backslash and double quote get a backslash in front; every other character is
			// returned as is.
			if (ch == '\\' || ch == '"')
				return "\\" + ch;
			return ch.ToString(CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// Converts the string to client side representation.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		internal static string ToClientString(string s)
		{
			// Walks backwards so each inserted backslash does not shift characters not yet
			// checked; "a\"b" (quote inside) becomes a\\\"b with the quote escaped once.
			for (int i=s.Length-1; i >= 0; i--)
			{
				if (s[i] == '\\' || s[i] == '"')
					s = s.Substring(0, i) + "\\" + s.Substring(i);
			}
            return s;
		}

		internal static string ToElementValue(string s)
		{
			// Only double quotes are encoded, for use inside a double-quoted attribute value.
			return s.Replace("\"", "&quot;");
		}

		public override void Dispose()
		{
			// The license is released once and the field nulled, so a second Dispose does nothing
			// to it.
			if (license != null)
			{
				license.Dispose();
			}
			license = null;

			base.Dispose();
		}

        #region IProvideEditSetting Members

		internal bool IsDesign
		{
			get
			{
				// A known flag answers at once; the -2 left by Client also means run time.
				if (designModeFlag != 0)
					return designModeFlag > 0;
				// Either the control's own site or the page's site in design mode switches the
				// flag to design permanently.
				if ((Site != null && Site.DesignMode) || (Page != null && Page.Site != null && Page.Site.DesignMode)) 
				{
					designModeFlag = 1; 
					return designModeFlag > 0; 
				}
				return false;
			}
		}

		internal bool HasButtons
		{
			get
			{
				// Cached after the first read at run time; in design it is recomputed so
				// property-grid edits show at once.
				if (_hasButtons == 0 || IsDesign)
				{
					_hasButtons = ButtonsAppearance.CustomButtonDisplay != ButtonDisplay.None ||
						SpinButtons.Display != ButtonDisplay.None ? 1 : -1;
					// The browser check is skipped in design mode, where no real client exists.
					if (!IsDesign)
						isBad = Client.IsMac || (!Client.IsIE && !Client.IsNetscape);
				}

				return _hasButtons > 0;
			}
		}

		#endregion

		#region IProvideAppStyling Members

		[LocalizedCategory("LC_AppStyling")]
		[LocalizedDescription("LD_TextEdit_EnableAppStyling")]
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean EnableAppStyling
		{
			get
			{
				// Default means the agent's resolved setting decides in IsAppStyling.
				object o = ViewState[EnableAppStylingID];
				return (o is DefaultableBoolean) ? (DefaultableBoolean)o : DefaultableBoolean.Default;
			}
			set
			{
				ViewState[EnableAppStylingID] = value;
				// Clearing the CSS strings and the cached flag makes the next IsAppStyling read
				// and style setup use the new value.
				cssStrings = null;
				isAppStyling = 0;
			}
		}
		
		[LocalizedCategory("LC_AppStyling")]
		[LocalizedDescription("LD_TextEdit_StyleSetName")]
		[Editor("Infragistics.WebUI.Design.StyleSetNameEditor, " + AssemblyRef.Design, typeof(UITypeEditor))]
		[DefaultValue("")]
		public string StyleSetName
		{
			get
			{
				object o = this.ViewState[StyleSetNameID];
				return (o is string) ? (string)o : string.Empty;
			}
			set
			{
				// Assigning the same name leaves the parsed styles and ViewState untouched.
				if (this.StyleSetName == value)
					return;

				// Parsed styles depend on the set name and path, so they are dropped to be parsed
				// again.
				this.parsedStyles = null;
				this.ViewState[StyleSetNameID] = value;
			}
		}

		[LocalizedCategory("LC_AppStyling")]
		[LocalizedDescription("LD_TextEdit_StyleSetPath")]
		[DefaultValue("")]
		public string StyleSetPath
		{
			get
			{
				object o = this.ViewState[StyleSetPathID];
				return (o is string) ? (string)o : string.Empty;
			}
			set
			{
				if (this.StyleSetPath == value)
					return;

				this.parsedStyles = null;
				this.ViewState[StyleSetPathID] = value;
			}
		}
		
		string IProvideAppStyling.StyleSheetFileName
		{
			// Fixed sheet name; the empty setter ignores assignments.
			get{return DefaultStyleSheetFileName;}
			set{}
		}

		ParsedStyleCollection IProvideAppStyling.ParsedStyles
		{
			get{ return this.parsedStyles; }
			set{ this.parsedStyles = value;}
		}

		string IProvideAppStyling.StylePrefix
		{
			get{return StylePrefixStr;}
			set{}
		}

		void IProvideAppStyling.DesignRefresh(bool enableAppStyling, string styleSetName, string styleSetPath)
		{
			this.agent.HandleDesignRefresh(enableAppStyling, styleSetName, styleSetPath);
		}

		string IProvideAppStyling.ResolveImageUrl(string url)
		{
			return this.agent.ResolveImageUrl(url);
		}

		string IProvideAppStyling.StyleSetPathResolved
		{
			get{return this.agent.StyleSetPathResolved;}
		}

		internal string[] cssStrings = null;

		void IProvideAppStyling.InitializeStyles()
		{
			// Style setup needs the agent and runs only when app styling is active.
			if (this.agent == null)
				return;

			if (!this.IsAppStyling)
				return;

			this.agent.HandleAppStylingInitializeStyles();
			
			Style styleTrigger = null;
			Style styleControl = new Style(false);
			// The control style combines ControlStyle, border details and padding through
			// CopyToStyle.
			this.CopyToStyle(styleControl); 

			
			// A trigger style built from font, colors and CSS class exists only when the control
			// shows buttons.
			if (this.HasButtons)
			{
				styleTrigger = new Style(false);
				styleTrigger.Font.MergeWith(this.Font);
				styleTrigger.BackColor = this.BackColor;
				styleTrigger.ForeColor = this.ForeColor;
				styleTrigger.CssClass = this.CssClass;
			}

			if (styleTrigger != null)
				this.agent.InitializeStyleRole(styleTrigger, StyleRoles.LayoutTrigger);

			// Without buttons the control style takes the control role; with buttons it takes the
			// active-trigger role.
			this.agent.InitializeStyleRole(styleControl, 
				!HasButtons ? StyleRoles.LayoutControl : StyleRoles.LayoutTriggerActive);
			
			this.agent.InitializeStyleRole(this.ButtonsAppearance.ButtonStyle,
				StyleRoles.LayoutTriggerIcon);

			this.agent.InitializeStyleRole(this.ButtonsAppearance.ButtonHoverStyle,
				StyleRoles.LayoutTriggerIconHover);
			
			this.agent.InitializeStyleRole(this.ButtonsAppearance.ButtonPressedStyle,
				StyleRoles.LayoutTriggerIconSelected);
			
			this.agent.InitializeStyleRole(this.ButtonsAppearance.ButtonDisabledStyle,
				StyleRoles.LayoutTriggerIconDisabled);		
			
		
			// The array is allocated once and its slots are overwritten on each call.
			if (null == this.cssStrings)
				this.cssStrings = new string[6];
			
			// Slots: 0 control, 1 button, 2 hover, 3 pressed, 4 disabled, 5 trigger; the renderer
			// reads them by these positions.
			this.cssStrings[0] = this.agent.GetStyleClassString(styleControl);
			this.cssStrings[1] = this.agent.GetStyleClassString(this.ButtonsAppearance.ButtonStyle);
			this.cssStrings[2] = this.agent.GetStyleClassString(this.ButtonsAppearance.ButtonHoverStyle);
			this.cssStrings[3] = this.agent.GetStyleClassString(this.ButtonsAppearance.ButtonPressedStyle);
			this.cssStrings[4] = this.agent.GetStyleClassString(this.ButtonsAppearance.ButtonDisabledStyle);
			// styleTrigger is null when there are no buttons, and it is passed to the agent as
			// null in that case.
			this.cssStrings[5] = this.agent.GetStyleClassString(styleTrigger);
		}

		internal bool IsAppStyling
		{
			get
			{
				// Computed once: true only when EnableAppStyling is not False, the agent resolves
				// app styling as enabled, and rendering is up-level.
				if (this.isAppStyling == 0)
				{
					// Down-level rendering never uses app styling, whatever EnableAppStyling says.
					if (this.EnableAppStyling != DefaultableBoolean.False && this.agent.EnableAppStylingResolved && this.IsRenderUp())
						this.isAppStyling = 1;
					else
						this.isAppStyling = -1;
				}

				return this.isAppStyling > 0;
			}
		}
		#endregion

		#region IGlobalCssRegistration Members

		void IGlobalCssRegistration.GlobalCssAppend(StringBuilder cssItems)
		{
			// Global CSS is appended at most once per request, and not at all when app-styling
			// strings were built or app styling is on.
			if (this.globalCssRendered)
				return;
			if (null != this.cssStrings)
				return;
			if (this.IsAppStyling) //skip global css rendering, since we're doing AppStyling
				return;			

			this.InitID();
			// Marked as rendered before the renderer check, so a down-level renderer also stops
			// later attempts.
			this.globalCssRendered = true;

			// Only the up-level renderer produces style rules; a down-level renderer adds nothing.
			RenderUpLevel renderUp = this.GetRenderer() as RenderUpLevel;
			if (null == renderUp)
				return;

			renderUp.InitStyles();
			renderUp.AppendStyles(cssItems);
		}
		

		#endregion
	}

}
