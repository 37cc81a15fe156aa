namespace Infragistics.WebUI.WebDataInput {
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Design;
    using System.Web.UI.Design;
	using Infragistics.WebUI.Shared;
	using Infragistics.WebUI.Design;

	///<summary>
	/// Defines the structure of an object which persists state information about the spin buttons in the sub object collection.
	///</summary>
	public class SpinButtons : IStateManager {

	#region Fields
		/// <summary>
		/// Each key is a single letter so the serialized view state stays small. Keys must stay
		/// unique and must not change, or state saved by an earlier postback loads into the wrong
		/// property.
		/// </summary>
		private const string LowerButtonImageUrlID = "A";
		private const string LowerButtonHoverImageUrlID = "B";
		private const string LowerButtonPressedImageUrlID = "C";
		private const string LowerButtonDisabledImageUrlID = "D";
		private const string UpperButtonImageUrlID = "E";
		private const string UpperButtonHoverImageUrlID = "F";
		private const string UpperButtonPressedImageUrlID = "G";
		private const string UpperButtonDisabledImageUrlID = "H";
		private const string DefaultTriangleImagesID = "K";
		private const string DisplayID = "L";
		private const string WidthID = "M";
		private const string DeltaID = "N";
		private const string SpinOnArrowKeysID = "O";
		private const string DelayID = "P";
		private const string SpeedUpRateID = "R";
		private const string SpinOnReadOnlyID = "S";
		private const string LowerButtonTooltipID = "T";
		private const string UpperButtonTooltipID = "U";
		private const string SpinOnlyOneFieldID = "W";
		private const string EnsureFocusID = "X";
		/// <summary>
		/// Default for Delay. HasData compares against it, so the attribute default and the getter
		/// fallback must stay in step with it.
		/// </summary>
		private const int DefDelay = 200;

		private WebTextEdit owner = null;
		private StateBag viewState = null;
		private bool isTrackingViewState = false;
	#endregion //Fields

	#region Constructor
		/// <summary>
		/// When trackViewState is true, tracking starts at once, so values set right after
		/// construction are recorded as dirty and saved on postback.
		/// </summary>
		internal SpinButtons(WebTextEdit owner, bool trackViewState) {
			this.owner = owner;

			if (trackViewState)
				((IStateManager)this).TrackViewState();
		}
	#endregion //Constructor

	#region Public properties

		/// <summary>
		/// Returns the WebTextEdit control that owns this object.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		private WebTextEdit Owner
		{
			get
			{
				return this.owner;
			}
		}

		/// <summary>
		/// Gets or sets the URL for the lower button image.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_LowerButtonImageUrl") ]
		[ System.ComponentModel.DefaultValue("") ]
		[ NotifyParentProperty(true) ]
		[ Editor(typeof(FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
		public string LowerButtonImageUrl
		{
			get
			{
				// A missing key, a non-string or an empty string all read as "". Assigning null
				// therefore reads back as "" and HasData treats it as unset.
				object o = this.ViewState[LowerButtonImageUrlID];
				return ( o is string && ((string)o).Length > 0 ) ? (string)o : "";
			}

			set
			{
				this.ViewState[LowerButtonImageUrlID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL for the lower button hover image.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_LowerButtonHoverImageUrl") ]
		[ System.ComponentModel.DefaultValue("") ]
		[ NotifyParentProperty(true) ]
		[ Editor(typeof(FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
		public string LowerButtonHoverImageUrl
		{
			get
			{
				object o = this.ViewState[LowerButtonHoverImageUrlID];
				return ( o is string && ((string)o).Length > 0 ) ? (string)o : "";
			}

			set
			{
				this.ViewState[LowerButtonHoverImageUrlID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL for the lower button pressed image.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_LowerButtonPressedImageUrl") ]
		[ System.ComponentModel.DefaultValue("") ]
		[ NotifyParentProperty(true) ]
		[ Editor(typeof(FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
		public string LowerButtonPressedImageUrl
		{
			get
			{
				object o = this.ViewState[LowerButtonPressedImageUrlID];
				return ( o is string && ((string)o).Length > 0 ) ? (string)o : "";
			}

			set
			{
				this.ViewState[LowerButtonPressedImageUrlID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL for the lower button disabled image.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_LowerButtonDisabledImageUrl") ]
		[ System.ComponentModel.DefaultValue("") ]
		[ NotifyParentProperty(true) ]
		[ Editor(typeof(FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
		public string LowerButtonDisabledImageUrl
		{
			get
			{
				object o = this.ViewState[LowerButtonDisabledImageUrlID];
				return ( o is string && ((string)o).Length > 0 ) ? (string)o : "";
			}

			set
			{
				this.ViewState[LowerButtonDisabledImageUrlID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL for the upper button image.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_UpperButtonImageUrl") ]
		[ System.ComponentModel.DefaultValue("") ]
		[ NotifyParentProperty(true) ]
		[ Editor(typeof(FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
		public string UpperButtonImageUrl
		{
			get
			{
				object o = this.ViewState[UpperButtonImageUrlID];
				return ( o is string && ((string)o).Length > 0 ) ? (string)o : "";
			}

			set
			{
				this.ViewState[UpperButtonImageUrlID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL for the upper button hover image.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_UpperButtonHoverImageUrl") ]
		[ System.ComponentModel.DefaultValue("") ]
		[ NotifyParentProperty(true) ]
		[ Editor(typeof(FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
		public string UpperButtonHoverImageUrl
		{
			get
			{
				object o = this.ViewState[UpperButtonHoverImageUrlID];
				return ( o is string && ((string)o).Length > 0 ) ? (string)o : "";
			}

			set
			{
				this.ViewState[UpperButtonHoverImageUrlID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL for the upper button pressed image.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_UpperButtonPressedImageUrl") ]
		[ System.ComponentModel.DefaultValue("") ]
		[ NotifyParentProperty(true) ]
		[ Editor(typeof(FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
		public string UpperButtonPressedImageUrl
		{
			get
			{
				object o = this.ViewState[UpperButtonPressedImageUrlID];
				return ( o is string && ((string)o).Length > 0 ) ? (string)o : "";
			}

			set
			{
				this.ViewState[UpperButtonPressedImageUrlID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL for the upper button disabled image.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_UpperButtonDisabledImageUrl") ]
		[ System.ComponentModel.DefaultValue("") ]
		[ NotifyParentProperty(true) ]
		[ Editor(typeof(FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor)) ]
		public string UpperButtonDisabledImageUrl
		{
			get
			{
				object o = this.ViewState[UpperButtonDisabledImageUrlID];
				return ( o is string && ((string)o).Length > 0 ) ? (string)o : "";
			}

			set
			{
				this.ViewState[UpperButtonDisabledImageUrlID] = value;
			}
		}

		
		/// <summary>
		/// Gets or sets the tooltip for the lower button.
		/// </summary>
		[ System.ComponentModel.DefaultValue("") ]
		[ NotifyParentProperty(true) ]
		[ LocalizedDescription("LD_SpinButtons_LowerButtonTooltip") ]
		public string LowerButtonTooltip
		{
			get
			{
				object o = this.ViewState[LowerButtonTooltipID];
				return ( o is string && ((string)o).Length > 0 ) ? (string)o : "";
			}

			set
			{
				this.ViewState[LowerButtonTooltipID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the tooltip for the upper button.
		/// </summary>
		[ System.ComponentModel.DefaultValue("") ]
		[ NotifyParentProperty(true) ]
		[ LocalizedDescription("LD_SpinButtons_UpperButtonTooltip") ]
		public string UpperButtonTooltip
		{
			get
			{
				object o = this.ViewState[UpperButtonTooltipID];
				return ( o is string && ((string)o).Length > 0 ) ? (string)o : "";
			}

			set
			{
				this.ViewState[UpperButtonTooltipID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the DefaultTriangleImages of the spin buttons
		/// </summary>
		[ NotifyParentProperty(true) ]
		[ LocalizedDescription("LD_SpinButtons_DefaultTriangleImages") ]
		[ System.ComponentModel.DefaultValue(DefaultTriangleImages.Normal) ]
		public DefaultTriangleImages DefaultTriangleImages {
			get {
				// Only a stored DefaultTriangleImages value counts; anything else falls back to
				// Normal, which matches the DefaultValue attribute.
				object o = this.ViewState[DefaultTriangleImagesID];
				return	((o is DefaultTriangleImages) ? (DefaultTriangleImages)o : DefaultTriangleImages.Normal);
			}

			set {
				this.ViewState[DefaultTriangleImagesID] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value that determines whether and how the spin bottons are displayed.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_Display") ]
		[ NotifyParentProperty(true) ]
		[ System.ComponentModel.DefaultValue(ButtonDisplay.None) ]
		public ButtonDisplay Display
		{
			get
			{
				// With no stored value, Display is None, so the buttons are hidden until Display
				// is set.
				object o = this.ViewState[DisplayID];
				return ( o is ButtonDisplay ? (ButtonDisplay)o : ButtonDisplay.None );
			}

			set
			{
				this.ViewState[DisplayID] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating how long a user has to hold a spin 
		/// button of a WebTextEdit control before the value in the control starts to change.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_Delay") ]
		[ NotifyParentProperty(true) ]
		[ System.ComponentModel.DefaultValue(DefDelay) ]
		public int Delay 
		{
			get 
			{
				// Falls back to DefDelay (200) when no int is stored. The setter applies no range
				// check, so zero or negative values are stored unchanged.
				object o = this.ViewState[DelayID];
				return	( o is int ? (int)o : DefDelay );
			}
			set 
			{ 
				this.ViewState[DelayID] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the amount by which the value increased or decreased each time a spin button is clicked.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_Delta") ]
		[ NotifyParentProperty(true) ]
		[ System.ComponentModel.DefaultValue(1.0) ]
		public double Delta 
		{
			get 
			{
				// Falls back to 1.0, and HasData compares against exactly 1.0. The setter accepts
				// any double, including zero or negative values.
				object o = this.ViewState[DeltaID];
				return	( o is double ? (double)o : 1.0 );
			}
			set 
			{ 
				this.ViewState[DeltaID] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating a valueth at which a spin button on a 
		/// WebTextEdit control speeds up its spin rate.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_SpeedUpRate") ]
		[ NotifyParentProperty(true) ]
		[ System.ComponentModel.DefaultValue(3) ]
		public int SpeedUpRate {
			get 
			{
				object o = this.ViewState[SpeedUpRateID];
				return	( o is int ? (int)o : 3 );
			}
			// Values are clamped into -3..6 before storing, so 10 is stored as 6 and -5 as -3. The
			// default of 3 lies inside this range.
			set 
			{ 
				if  (value < -3) value = -3;
				if (value > 6) value = 6;
				this.ViewState[SpeedUpRateID] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value that determines whether a WebTextEdit control spins up or down when an up arrow or down arrow key is pressed.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_SpinOnArrowKeys") ]
		[ NotifyParentProperty(true) ]
		[ System.ComponentModel.DefaultValue(true) ]
		public bool SpinOnArrowKeys
		{
			get
			{
				// Defaults to true, unlike the other bool settings here, which default to false.
				// HasData mirrors this by testing != true.
				object o = ViewState[SpinOnArrowKeysID];
				return	( o is bool ? (bool)o : true );
			}
			set
			{ 
				ViewState[SpinOnArrowKeysID] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value that determines whether a WebTextEdit spins when its
		/// ReadOnly property is set to true.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_SpinOnReadOnly") ]
		[ NotifyParentProperty(true) ]
		[ System.ComponentModel.DefaultValue(false) ]
		public bool SpinOnReadOnly
		{
			get
			{
				object o = ViewState[SpinOnReadOnlyID];
				return	( o is bool ? (bool)o : false );
			}
			set
			{
				ViewState[SpinOnReadOnlyID] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value that determines whether the spin buttons spin only the updated (last) field only when a data mask is applied.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_SpinOnlyOneField") ]
		[ NotifyParentProperty(true) ]
		[ System.ComponentModel.DefaultValue(false) ]
		public bool SpinOnlyOneField 
		{
			get 
			{
				object o = this.ViewState[SpinOnlyOneFieldID];
				return	( o is bool ? (bool)o : false );
			}
			set 
			{ 
				this.ViewState[SpinOnlyOneFieldID] = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the edit area will receive the focus after an actual spin
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_EnsureFocus") ]
		[ NotifyParentProperty(true) ]
		[ System.ComponentModel.DefaultValue(false) ]
		public bool EnsureFocus
		{
			get
			{
				object o = this.ViewState[EnsureFocusID];
				return	( o is bool ? (bool)o : false );
			}
			set
			{
				ViewState[EnsureFocusID] = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of the spin buttons.
		/// </summary>
		[ LocalizedDescription("LD_SpinButtons_Width") ]
		[ NotifyParentProperty(true) ]
		[ System.ComponentModel.DefaultValue(typeof(Unit), "") ]
		public Unit Width {
			get {
				// Falls back to Unit.Empty, which matches the DefaultValue of typeof(Unit) with ""
				// and the IsEmpty test in HasData.
				object o = this.ViewState[WidthID];
				return ( o is System.Web.UI.WebControls.Unit ? (Unit)o : System.Web.UI.WebControls.Unit.Empty );
			}
			set {
				this.ViewState[WidthID] = value;
			}
		}

	#endregion //Public properties

	#region Public methods
		
		/// <summary>
		/// Returns spin button display value (none, left, etc) represented by this object instance.
		/// </summary>
		/// <returns>A <see cref="Infragistics.WebUI.WebDataInput.ButtonDisplay"/> string.</returns>
		public override string ToString() {
			// Describes the object by its Display value only, such as "None". The other settings
			// are not reflected.
			return Display.ToString();
		}

		/// <summary>
		/// Returns true if this object defines any non-defaults data for the object.
		/// </summary>
		internal bool HasData() 
		{
			// Every getter falls back to its default, so a property counts as set only if its
			// stored value differs from that default. Storing a value equal to its default makes
			// no difference here.
			if ( this.LowerButtonImageUrl.Length > 0 ||
				this.LowerButtonHoverImageUrl.Length > 0 ||
				this.LowerButtonPressedImageUrl.Length > 0 ||
				this.LowerButtonDisabledImageUrl.Length > 0 ||
				this.UpperButtonImageUrl.Length > 0 ||
				this.UpperButtonHoverImageUrl.Length > 0 ||
				this.UpperButtonPressedImageUrl.Length > 0 ||
				this.UpperButtonDisabledImageUrl.Length > 0 ||
				this.UpperButtonTooltip.Length > 0 ||
				this.LowerButtonTooltip.Length > 0 ||
				this.Delay != DefDelay ||
				this.Delta != 1.0 ||
				this.SpeedUpRate != 3 ||
				this.SpinOnArrowKeys != true ||
				this.SpinOnReadOnly != false ||
				this.SpinOnlyOneField != false ||
				this.EnsureFocus != false)
				return true;

			// Width, DefaultTriangleImages and Display are checked separately. All three must
			// still hold their defaults for the object to report no data.
			if ( this.Width.IsEmpty && this.DefaultTriangleImages == DefaultTriangleImages.Normal && this.Display == ButtonDisplay.None ) 
				return false;

			return true;
		}
		
		/// <summary>
		/// Clears out all the contents of the object instance.
		/// </summary>
		public void Reset() 
		{
			// Only call Clear if the ViewState is not null since we
			// don't want to instantiate the ViewState unnecessarily.
			if (this.viewState == null)
				return;

			// Removes every stored value, so each property reads its default again.
			this.viewState.Clear();
		}

	#endregion  //Public methods

	#region Internal Properties

		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal StateBag ViewState {
			get { 
				// The bag is created lazily on first access. If tracking has already begun, the
				// new bag must track too, or values set afterwards would not be saved.
				if(this.viewState == null) {
					// false means the bag's keys are case-sensitive.
					this.viewState = new StateBag(false);
					if (this.isTrackingViewState)
						((IStateManager)this.viewState).TrackViewState();
				}
				return this.viewState; 
			}
		}

	#endregion //Internal Properties

	#region IStateManager Members

		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return this.isTrackingViewState;
			}
		}

		void IStateManager.LoadViewState(object savedState)
		{
			// A null saved state leaves the bag untouched. Loading goes through ViewState, so the
			// bag is created if it is still missing.
			if (null != savedState)
				((IStateManager)this.ViewState).LoadViewState(savedState);
		}

		object IStateManager.SaveViewState()
		{
			// Returns null when no bag was ever created, so untouched spin buttons add nothing to
			// the page's view state.
			if( null != this.viewState )
				return ((IStateManager)this.viewState).SaveViewState();

			return null;
		}

		void IStateManager.TrackViewState()
		{
			// The flag is set before the bag check so that a bag created later starts tracking
			// too, as the ViewState getter ensures.
			this.isTrackingViewState = true;

			if (this.viewState != null)
				((IStateManager)this.viewState).TrackViewState();
		}

	#endregion //IStateManager Members

	}
}
