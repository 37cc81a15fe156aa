namespace Infragistics.WebUI.WebDataInput
{
    using System.Resources;
    using System;
    using System.ComponentModel;
    using Infragistics.WebUI.Shared;
    using System.Web.UI;

	/// <summary>
	/// A class which encapsulates rounded corners.
	/// </summary>
	/// <remarks>
    /// Since button images are 100px wide by 30px tall for left & right rounded corners, or 30x100 for top & bottom rounded corners, the default MaxWidth is 180 and default MaxHeight is 30.
	/// Setting MaxWidth or MaxHeight less than width or height of corner images will result in resize of images so they fit within dimesions specified.</remarks>
    public class ButtonRoundedCorners
    {
 		#region Protected and Internal members

        #region Keys for ViewState

        private const string ImageUrlID             = "R0";
        private const string HoverImageUrlID        = "R1";
        private const string FocusImageUrlID        = "R2";
        private const string PressedImageUrlID      = "R3";
        private const string DisabledImageUrlID     = "R4";
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        protected const string CheckedImageUrlID    = "R5";
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        protected const string CheckedHoverImageUrlID = "R6";
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        protected const string CheckedFocusImageUrlID = "R7";
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        protected const string CheckedPressedImageUrlID = "R8";
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        protected const string CheckedDisabledImageUrlID = "R9";        
        
        private const string RenderingTypeID        = "R10";
        private const string MaxWidthID             = "R11";
        private const string MaxHeightID            = "R12";

        private const string WidthOfRightEdgeID     = "R13";
        private const string HeightOfBottomEdgeID   = "R14";

        /// <summary>
        /// Count of keys R0 through R14; Reset relies on it.
        /// </summary>
        private const int NumOfProps = 15;

        #endregion Keys for viewState 

        /// <summary>
        /// Default limit in pixels, matching the attribute value on MaxWidth, 180.
        /// </summary>
        public const int DefMaxWidth = 180;
        /// <summary>
        /// Default limit in pixels, matching the attribute value on MaxHeight, 30.
        /// </summary>
        public const int DefMaxHeight = 30;
        private const int DefSizeOfEdges = 3;

        /// <summary>
        /// Owner of this object.
        /// </summary>
        protected WebImageButton owner;
        /// <summary>
        /// Number of images needed to render the elements of the button.
        /// </summary>
        protected int numberOfImages = 5;
        internal ButtonRoundedCorners(WebImageButton owner)
        {
            this.owner = owner;
            this.numberOfImages = 5;
        }

		#region Type Predefined Properties

		/// <summary>
		/// Settings are stored in the owner's bag. Without an owner, each read gets a new empty
		/// bag, so values set are not kept and every property returns its default.
		/// </summary>
		private StateBag ViewState
		{
			get
			{
				if (this.owner != null)
					return owner.GetBag();

				return new StateBag();
			}
		}
        #endregion Type predefined properties

		#region ButtonRoundedCorners Specific Properties

        [DefaultValue(ButtonRoundedCornersType.Auto), LocalizedDescription("LD_RoundedCorners_RenderingType"), NotifyParentProperty(true)]
        public  ButtonRoundedCornersType RenderingType
        {
            get
            {
                object o = ViewState[RenderingTypeID];
                return o is ButtonRoundedCornersType ? (ButtonRoundedCornersType)o : ButtonRoundedCornersType.Auto;
            }
            set
            {
                ViewState[RenderingTypeID] = value;
            }
        }

        [DefaultValue(DefMaxWidth), LocalizedDescription("LD_RoundedCorners_MaxWidth"), NotifyParentProperty(true)]
        public int MaxWidth
        {
            get
            {
                object o = ViewState[MaxWidthID];
                return o is int ? (int)o : DefMaxWidth;
            }
            set
            {
                ViewState[MaxWidthID] = value;
            }
        }

        [DefaultValue(DefMaxHeight), LocalizedDescription("LD_RoundedCorners_MaxHeight"), NotifyParentProperty(true)]
        public int MaxHeight
        {
            get
            {
                object o = ViewState[MaxHeightID];
                return o is int ? (int)o : DefMaxHeight;
            }
            set
            {
                ViewState[MaxHeightID] = value;
            }
        }

        [DefaultValue(DefSizeOfEdges), LocalizedDescription("LD_RoundedCorners_WidthOfRightEdge"), NotifyParentProperty(true)]
        public int WidthOfRightEdge
        {
            get
            {
                object o = ViewState[WidthOfRightEdgeID];
                return o is int ? (int)o : DefSizeOfEdges;
            }
            set
            {
                ViewState[WidthOfRightEdgeID] = value;
            }
        }

        [DefaultValue(DefSizeOfEdges), LocalizedDescription("LD_RoundedCorners_HeightOfBottomEdge"), NotifyParentProperty(true)]
        public int HeightOfBottomEdge
        {
            get
            {
                object o = ViewState[HeightOfBottomEdgeID];
                return o is int ? (int)o : DefSizeOfEdges;
            }
            set
            {
                ViewState[HeightOfBottomEdgeID] = value;
            }
        }

		/// <summary>
		/// The url of the button image
		/// </summary>
		[DefaultValue(""), LocalizedDescription("LD_RoundedCorners_ImageUrl"), NotifyParentProperty(true), Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ImageUrl
		{
			get { return GetProp(ImageUrlID); }
			set { SetProp(ImageUrlID, value); }
		}

		/// <summary>
		/// The url of the button image displayed when the mouse moves over the button
		/// </summary>
		[DefaultValue(""), LocalizedDescription("LD_RoundedCorners_HoverImageUrl"), NotifyParentProperty(true), Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string HoverImageUrl
		{
			get { return GetProp(HoverImageUrlID); }
			set { SetProp(HoverImageUrlID, value); }
		}

		/// <summary>
		/// The url of the button image displayed when the button has focus
		/// </summary>
		[DefaultValue(""), LocalizedDescription("LD_RoundedCorners_FocusImageUrl"), NotifyParentProperty(true), Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string FocusImageUrl
		{
			get { return GetProp(FocusImageUrlID); }
			set { SetProp(FocusImageUrlID, value); }
		}

		/// <summary>
		/// The url of the button image displayed when the button is pressed
		/// </summary>
		[DefaultValue(""), LocalizedDescription("LD_RoundedCorners_PressedImageUrl"), NotifyParentProperty(true), Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string PressedImageUrl
		{
			get { return GetProp(PressedImageUrlID); }
			set { SetProp(PressedImageUrlID, value); }
		}

		/// <summary>
		/// The url of the button image displayed when the button is disabled
		/// </summary>
		[DefaultValue(""), LocalizedDescription("LD_RoundedCorners_DisabledImageUrl"), NotifyParentProperty(true), Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string DisabledImageUrl
		{
			get { return GetProp(DisabledImageUrlID); }
			set { SetProp(DisabledImageUrlID, value); }
		}

		/// <summary>
		/// Reads image slot i by composing its key, so "R0" to "R4" map to ImageUrl through
		/// DisabledImageUrl. The key constants must keep this "R" + number form.
		/// </summary>
		internal string ImageAt(int i)
		{
			// Returns null, not "", when the slot is unset.
			return ViewState["R"+i] as string;
		}

        #endregion ButtonRoundedCorners specific properties

		#region Implementation

		/// <summary>
		/// A missing or non-string entry reads as "".
		/// </summary>
		protected string GetProp(string id)
        {
            object value = ViewState[id];
            return value is string ? (string)value : string.Empty;
        }

        /// <summary>
        /// Only the image URLs go through here, so only they notify the designer of a change. Sizes
        /// and mode are written straight into the bag.
        /// </summary>
        protected void SetProp(string id, string val)
        {
            ViewState[id] = val;
			if (this.owner!=null)
				this.owner.UpdateDesigner("RoundedCorners");
		}

        /// <summary>
        /// Property grids show the rendering type as the summary of this object.
        /// </summary>
        public override string ToString()
        {
            return RenderingType.ToString();
		}

        /// <summary>
        /// True when any size, mode or image URL differs from its default. Only the first
        /// numberOfImages image slots are checked.
        /// </summary>
        internal bool HasData()
        {
            if(RenderingType != ButtonRoundedCornersType.Auto ||
                MaxHeight != DefMaxHeight || MaxWidth != DefMaxWidth || 
                HeightOfBottomEdge != DefSizeOfEdges || WidthOfRightEdge != DefSizeOfEdges)
                return true;

            // With numberOfImages at 5, only R0 to R4 are checked, so the checked-state images R5
            // to R9 are not counted here.
            for(int i=0; i< this.numberOfImages; i++)
            {
                string imgUrl = this.ImageAt(i);
                if(imgUrl != null && imgUrl.Length > 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Resets all properties
        /// </summary>
        public void Reset()
        {
            // Removes keys R0 to R14. NumOfProps must stay one above the highest numbered key, or
            // that key survives a reset.
            for(int i=0; i < NumOfProps; i++)
                ViewState.Remove("R"+i);
		}

        #endregion Implementation

        #endregion Protected and Internal members
	}

	/// <summary>
	/// ButtonsAppearance is a type that defines the appearance of the custom button of an editor
	/// </summary>
	public class ButtonsAppearance : IStateManager
	{
		private const string CustomButtonImageUrlID				= "A";
		private const string CustomButtonHoverImageUrlID		= "B";
		private const string CustomButtonPressedImageUrlID		= "C";
		private const string CustomButtonDisabledImageUrlID		= "D";
		private const string CustomButtonDefaultTriangleImagesID= "E";
		private const string DisplayID							= "F";
		private const string CustomButtonTooltipID				= "H";
		private const string StretchedImagesID					= "G";

		#region Instance Variables

		Style							buttonStyle;
		Style							buttonHoverStyle;
		Style							buttonPressedStyle;
		Style							buttonDisabledStyle;

		WebTextEdit						owner;
		System.Web.UI.StateBag			viewState = null;

		bool							isTrackingViewState = false;
		#endregion Instance Variables

		/// <summary>
		/// Passing true makes the object record changes from construction on, for when it is
		/// created after the owner has begun tracking.
		/// </summary>
		internal ButtonsAppearance(WebTextEdit owner, bool trackViewState)
		{
			this.owner = owner;

			if (trackViewState)
				((IStateManager)this).TrackViewState();
		}

		#region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		private WebTextEdit Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// The Url to the image used to render the drop down button when there is no style sheet
		/// </summary>
		[DefaultValue(""), LocalizedDescription("LD_ButtonsAppearance_CustomButtonImageUrl"), NotifyParentProperty(true), Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string CustomButtonImageUrl
		{
			get
			{
				object o = this.ViewState[CustomButtonImageUrlID];
				// Both null and the empty string come back as "", so callers can test Length
				// without a null check.
				return o is string && ((string)o).Length>0 ? (string)o : "";
			}
			set
			{
				ViewState[CustomButtonImageUrlID] = value;
			}
		}

		/// <summary>
		/// The Url to the image used to when when the mouse is over the drop down button and there is no style sheet
		/// </summary>
		[DefaultValue(""), LocalizedDescription("LD_ButtonsAppearance_CustomButtonHoverImageUrl"), NotifyParentProperty(true), Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string CustomButtonHoverImageUrl
		{
			get
			{
				object o = this.ViewState[CustomButtonHoverImageUrlID];
				return o is string && ((string)o).Length>0 ? (string)o : "";
			}
			set
			{
				ViewState[CustomButtonHoverImageUrlID] = value;
			}
		}

		/// <summary>
		/// The Url to the image used to when when the drop down button is pressed and there is no style sheet
		/// </summary>
		[DefaultValue(""), LocalizedDescription("LD_ButtonsAppearance_CustomButtonPressedImageUrl"), NotifyParentProperty(true), Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string CustomButtonPressedImageUrl
		{
			get
			{
				object o = this.ViewState[CustomButtonPressedImageUrlID];
				return o is string && ((string)o).Length>0 ? (string)o : "";
			}
			set
			{
				ViewState[CustomButtonPressedImageUrlID] = value;
			}
		}

		/// <summary>
		/// The Url to the image used to when when the drop down button is disabled and there is no style sheet
		/// </summary>
		[DefaultValue(""), LocalizedDescription("LD_ButtonsAppearance_CustomButtonDisabledImageUrl"), NotifyParentProperty(true), Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string CustomButtonDisabledImageUrl
		{
			get
			{
				object o = this.ViewState[CustomButtonDisabledImageUrlID];
				return o is string && ((string)o).Length>0 ? (string)o : "";
			}
			set
			{
				ViewState[CustomButtonDisabledImageUrlID] = value;
			}
		}

		/// <summary>
		/// The tooltip for the drop down button
		/// </summary>
		[DefaultValue(""), LocalizedDescription("LD_ButtonsAppearance_CustomButtonTooltip"), NotifyParentProperty(true)]
		public string CustomButtonTooltip
		{
			get
			{
				object o = this.ViewState[CustomButtonTooltipID];
				return o is string && ((string)o).Length>0 ? (string)o : "";
			}
			set
			{
				ViewState[CustomButtonTooltipID] = value;
			}
		}

		/// <summary>
		/// Gets a reference to a Style object that holds Style information that will be applied to this object's ButtonStyle.
		/// </summary>
		[Editor(global::AssemblyRef.StyleEditor, typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), LocalizedDescription("LD_ButtonsAppearance_ButtonStyle"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)]
		public Style ButtonStyle
		{
			get
			{
				if (null == this.buttonStyle)
					this.buttonStyle = this.CreateStyle();

				return this.buttonStyle;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeButtonStyle()
		{
			return Style.HasData(this.buttonStyle);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetButtonStyle()
		{
			if (null != this.buttonStyle)
			{
				this.buttonStyle.Reset();
				this.UpdateDesigner();
			}
		}

		/// <summary>
		/// Gets a reference to a Style object that holds Style information that will be applied to this object's ButtonHoverStyle.
		/// </summary>
		[Editor(global::AssemblyRef.StyleEditor, typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), LocalizedDescription("LD_ButtonsAppearance_ButtonHoverStyle"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)]
		public Style ButtonHoverStyle
		{
			get
			{
				if (null == this.buttonHoverStyle)
					this.buttonHoverStyle = this.CreateStyle();

				return this.buttonHoverStyle;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeButtonHoverStyle()
		{
			return Style.HasData(this.buttonHoverStyle);
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetButtonHoverStyle()
		{
			if (null != this.buttonHoverStyle)
			{
				this.buttonHoverStyle.Reset();
				this.UpdateDesigner();
			}
		}

		/// <summary>
		/// Gets a reference to a Style object that holds Style information that will be applied to this object's ButtonPressedStyle.
		/// </summary>
		[Editor(global::AssemblyRef.StyleEditor, typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), LocalizedDescription("LD_ButtonsAppearance_ButtonPressedStyle"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)]
		public Style ButtonPressedStyle
		{
			get
			{
				if (null == this.buttonPressedStyle)
					this.buttonPressedStyle = this.CreateStyle();

				return this.buttonPressedStyle;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeButtonPressedStyle()
		{
			return Style.HasData(this.buttonPressedStyle);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetButtonPressedStyle()
		{
			if (null != this.buttonPressedStyle)
			{
				this.buttonPressedStyle.Reset();
				this.UpdateDesigner();
			}
		}

		/// <summary>
		/// Gets a reference to a Style object that holds Style information that will be applied to this object's ButtonDisabledStyle.
		/// </summary>
		[Editor(global::AssemblyRef.StyleEditor, typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), LocalizedDescription("LD_ButtonsAppearance_ButtonDisabledStyle"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)]
		public Style ButtonDisabledStyle
		{
			get
			{
				if (null == this.buttonDisabledStyle)
					this.buttonDisabledStyle = this.CreateStyle();

				return this.buttonDisabledStyle;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeButtonDisabledStyle()
		{
			return Style.HasData(this.buttonDisabledStyle);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetButtonDisabledStyle()
		{
			if (null != this.buttonDisabledStyle)
			{
				this.buttonDisabledStyle.Reset();
				this.UpdateDesigner();
			}
		}
		/// <summary>
		/// Flag which indicates whether images should be stretched, used only when Style's BackgroundImage property is set. If true, the images is stretched, otherwise it is tiled.
		/// </summary>
		[DefaultValue((bool)false), LocalizedDescription("LD_ButtonsAppearance_StretchedImages"), NotifyParentProperty(true)]
		public bool StretchedImages
		{
			get
			{
				object o = this.ViewState[StretchedImagesID];
				return o is bool ? (bool)o : false;
			}
			set
			{
				this.ViewState[StretchedImagesID] = value;
			}
		}

		/// <summary>
		/// The selection of the images used for the down button image when there is no style sheet set
		/// </summary>
		[DefaultValue(DefaultTriangleImages.Normal1), LocalizedDescription("LD_ButtonsAppearance_CustomButtonDefaultTriangleImages"), NotifyParentProperty(true)]
		public DefaultTriangleImages CustomButtonDefaultTriangleImages
		{
			get
			{
				object o = this.ViewState[CustomButtonDefaultTriangleImagesID];
				return o is DefaultTriangleImages ? (DefaultTriangleImages)o : DefaultTriangleImages.Normal1;
			}
			set
			{
				ViewState[CustomButtonDefaultTriangleImagesID] = value;
			}
		}
		
		/// <summary>
		/// Controls whether the custom button is displayed when mouse is over the base control or always.
		/// </summary>
		[DefaultValue(ButtonDisplay.None), LocalizedDescription("LD_ButtonsAppearance_CustomButtonDisplay"), NotifyParentProperty(true)]
		public ButtonDisplay CustomButtonDisplay
		{
			get
			{
				object o = ViewState[DisplayID];
				return o is ButtonDisplay ? (ButtonDisplay)o : ButtonDisplay.None;
			}
			set
			{
				ViewState[DisplayID] = value;
			}
		}


		internal void UpdateDesigner()
		{
			Style.UpdateDesigner(this.owner, "ButtonsAppearance");
		}

		private Style CreateStyle()
		{
			// A style created after tracking has begun must also track, or its changes would not
			// be saved in the next SaveViewState.
			Style style = new Style(this.isTrackingViewState);
			style.SetDesignerOwner(this.owner, "ButtonsAppearance");
			return style;
		}
		
		/// <summary>
		/// Converts this object to its String equivalent
		/// </summary>
		/// <returns>A <see cref="System.String"/> representing this object.</returns>
		public override string ToString()
		{
			string s = string.Empty;
			if (this.HasData())
			{
				// A missing resource leaves the text empty instead of throwing.
				try
				{
					s = SR.GetString("ToString_HasData");
				}
				catch(MissingManifestResourceException)
				{}
			}
			return s;
		}

		/// <summary>
		/// True as soon as any value differs from its default. ToString uses this to show the
		/// summary text only for a customised object.
		/// </summary>
		internal bool HasData()
		{
            return 
			(
				(0 < this.CustomButtonImageUrl.Length) ||
				(0 < this.CustomButtonHoverImageUrl.Length) ||
				(0 < this.CustomButtonPressedImageUrl.Length) ||
				(0 < this.CustomButtonDisabledImageUrl.Length) ||
				DefaultTriangleImages.Normal1 != this.CustomButtonDefaultTriangleImages || 
				ButtonDisplay.None != this.CustomButtonDisplay ||
				(0 < this.CustomButtonTooltip.Length) ||
				this.StretchedImages ||
				Style.HasData(this.buttonStyle, true) ||
				Style.HasData(this.buttonHoverStyle, true) ||
				Style.HasData(this.buttonPressedStyle, true) ||
				Style.HasData(this.buttonDisabledStyle)
			);
		}

		#region ILoadSave

		/// <summary>
		/// Resets all properties.
		/// </summary>
		public void Reset()
		{
			// The bag and each style are created on first use, so a style may hold settings while
			// the bag does not exist yet.
			if (null != this.viewState)
				this.viewState.Clear();

			if (null != this.buttonStyle)
				this.buttonStyle.Reset(true);

			if (null != this.buttonHoverStyle)
				this.buttonHoverStyle.Reset(true);

			if (null != this.buttonPressedStyle)
				this.buttonPressedStyle.Reset(true);

			if (null != this.buttonDisabledStyle)
				this.buttonDisabledStyle.Reset(true);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		internal System.Web.UI.StateBag ViewState
		{
			// Created lazily. If tracking has already started, the new bag tracks at once so that
			// values set later reach the saved state.
			get 
			{ 
				if (this.viewState == null)
				{
					this.viewState = new System.Web.UI.StateBag(false);
					if (this.isTrackingViewState)
						((IStateManager)this.viewState).TrackViewState();
				}
				return this.viewState; 
			}
		}

		#endregion ILoadSave

		#endregion Properties

		#region IStateManager Members


		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return this.isTrackingViewState;
			}
		}

		/// <summary>
		/// Accepts either the bare bag state written by SaveViewState or an array in bag, button,
		/// hover, pressed, disabled order. A shorter array leaves the later styles untouched.
		/// </summary>
		void IStateManager.LoadViewState(object savedState)
		{
			if (!(savedState is object[]))
			{
				if (null != savedState)
				{
					((IStateManager)this.ViewState).LoadViewState(savedState);
				}

				return;
			}

			object[] stateArray = (object[])savedState;
			object temp;

			int i = 0;

			// Each slot is checked against the array length and for null, because SaveViewState
			// drops trailing empty slots.
			if (stateArray.Length > i && null != (temp = stateArray[i]))
			{
				((IStateManager)this.ViewState).LoadViewState(temp);
			}

			++i;

			// Reading the style property creates the style on demand, so a saved style is restored
			// even if it was never touched on this request.
			if (stateArray.Length > i && null != (temp = stateArray[i]))
			{
				((IStateManager)this.ButtonStyle).LoadViewState(temp);
			}

			++i;

			if (stateArray.Length > i && null != (temp = stateArray[i]))
	{
				((IStateManager)this.ButtonHoverStyle).LoadViewState(temp);
			}

			++i;

			if (stateArray.Length > i && null != (temp = stateArray[i]))
			{
				((IStateManager)this.ButtonPressedStyle).LoadViewState(temp);
			}

			++i;

			if (stateArray.Length > i && null != (temp = stateArray[i]))
			{
				((IStateManager)this.ButtonDisabledStyle).LoadViewState(temp);
			}
		}

		object System.Web.UI.IStateManager.SaveViewState()
		{
			// Five slots are filled: the class bag, then the button, hover, pressed and disabled
			// styles. The array is then trimmed after the last slot that is not null.
			object[] states = new object[12];
			int i = 0;

			states[i++] = this.viewState == null ? null : ((IStateManager)this.viewState).SaveViewState();
			states[i++] = this.buttonStyle == null ? null : ((IStateManager)this.buttonStyle).SaveViewState();
			states[i++] = this.buttonHoverStyle == null ? null : ((IStateManager)this.buttonHoverStyle).SaveViewState();
			states[i++] = this.buttonPressedStyle == null ? null : ((IStateManager)this.buttonPressedStyle).SaveViewState();
			states[i++] = this.buttonDisabledStyle == null ? null : ((IStateManager)this.buttonDisabledStyle).SaveViewState();
			
			// Walks back from the last slot to find the highest one holding state. It stops at -1
			// when every slot is null.
			while (i-- > 0)
			{
				if (states[i] != null)
					break;
			}

			// When only the bag has state, or nothing does, the bag's own state (possibly null) is
			// returned bare. LoadViewState reads a value that is not an array as bag state.
			if (i <= 0) // if none of the sub objects have state, we can just return the first
				return states[0];

			// otherwise we need to include a state for ourselves
			object[] totalState = new object[++i];

			while (i-- > 0)
				totalState[i] = states[i];

			return totalState;
		}

		/// <summary>
		/// Also starts tracking on the bag and on every style that already exists. Those created
		/// later pick up the flag from isTrackingViewState.
		/// </summary>
		void System.Web.UI.IStateManager.TrackViewState()
		{
			this.isTrackingViewState = true;

			if (this.viewState != null)
				((IStateManager)this.viewState).TrackViewState();

			if (this.buttonStyle != null)
				((IStateManager)this.buttonStyle).TrackViewState();

			if (this.buttonHoverStyle != null)
				((IStateManager)this.buttonHoverStyle).TrackViewState();

			if (this.buttonPressedStyle != null)
				((IStateManager)this.buttonPressedStyle).TrackViewState();

			if (this.buttonDisabledStyle != null)
				((IStateManager)this.buttonDisabledStyle).TrackViewState();
		}


		#endregion IStateManager Members
    }
}
