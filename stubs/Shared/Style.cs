// Stand-in for the maker's shared library, which cannot be had here: the style that the
// controls and their buttons render from.
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using WebStyle = System.Web.UI.WebControls.Style;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// A web style that adds per-side border details, padding, margin, a cursor, a background
	/// image and custom CSS rules, all kept in view state.
	/// </summary>
	public class Style : WebStyle, IStateManager
	{
		private BorderDetails borderDetails;
		private Padding padding;
		private Rectangle margin;
		private Control designerOwner;
		private string designerProperty;

		public Style(bool trackViewState)
		{
			if (trackViewState)
				TrackViewState();
		}

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BorderDetails BorderDetails
		{
			get { return borderDetails ?? (borderDetails = Tracked(new BorderDetails())); }
		}

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Padding Padding
		{
			get { return padding ?? (padding = Tracked(new Padding())); }
		}

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Rectangle Margin
		{
			get { return margin ?? (margin = Tracked(new Rectangle())); }
		}

		[NotifyParentProperty(true), DefaultValue(Cursors.NotSet)]
		public Cursors Cursor
		{
			get
			{
				object o = ViewState["Cursor"];
				return o is Cursors ? (Cursors)o : Cursors.NotSet;
			}
			set { ViewState["Cursor"] = value; Changed(); }
		}

		[NotifyParentProperty(true), DefaultValue("")]
		public string BackgroundImage
		{
			get { return ViewState["BackgroundImage"] as string ?? string.Empty; }
			set { ViewState["BackgroundImage"] = value; Changed(); }
		}

		/// <summary>
		/// CSS declarations separated by ';', written after the other rules; null when unset.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(null)]
		public string CustomRules
		{
			get { return ViewState["CustomRules"] as string; }
			set { ViewState["CustomRules"] = value; Changed(); }
		}

		public override bool IsEmpty
		{
			get { return base.IsEmpty && !HasOwnData(); }
		}

		private bool HasOwnData()
		{
			return Cursor != Cursors.NotSet || BackgroundImage.Length > 0 || CustomRules != null ||
				(borderDetails != null && !borderDetails.IsEmpty()) ||
				(padding != null && !padding.IsEmpty()) || (margin != null && !margin.IsEmpty());
		}

		/// <summary>
		/// True when the style has any value set; with details false only the plain web style
		/// values count. A null style has no data.
		/// </summary>
		public static bool HasData(Style style, bool details)
		{
			return style != null && (!style.IsBaseEmpty || (details && style.HasOwnData()));
		}

		public static bool HasData(Style style)
		{
			return HasData(style, true);
		}

		private bool IsBaseEmpty
		{
			get { return base.IsEmpty; }
		}

		public override void Reset()
		{
			Reset(true);
		}

		/// <summary>
		/// Clears the plain web style values, and with details also the values this class adds.
		/// </summary>
		public void Reset(bool details)
		{
			base.Reset();
			if (!details)
				return;
			ViewState.Remove("Cursor");
			ViewState.Remove("BackgroundImage");
			ViewState.Remove("CustomRules");
			if (borderDetails != null)
				borderDetails.Reset();
			if (padding != null)
				padding.Reset();
			if (margin != null)
				margin.Reset();
			Changed();
		}

		public override void CopyFrom(WebStyle s)
		{
			base.CopyFrom(s);
			Style source = s as Style;
			if (source == null || source == this)
				return;
			if (source.Cursor != Cursors.NotSet)
				Cursor = source.Cursor;
			if (source.BackgroundImage.Length > 0)
				BackgroundImage = source.BackgroundImage;
			if (source.CustomRules != null)
				CustomRules = source.CustomRules;
			if (source.borderDetails != null)
				BorderDetails.CopyFrom(source.borderDetails);
			if (source.padding != null)
				Padding.Copy(source.padding);
			if (source.margin != null)
				Margin.Copy(source.margin);
		}

		/// <summary>
		/// Copies the values set in source over this style, after clearing this style when reset
		/// is true.
		/// </summary>
		public void Merge(Style source, bool reset)
		{
			if (reset)
				Reset();
			CopyFrom(source);
		}

		/// <summary>
		/// Names the control and property that a designer is told about when this style changes.
		/// </summary>
		public void SetDesignerOwner(Control owner, string propertyName)
		{
			designerOwner = owner;
			designerProperty = propertyName;
		}

		/// <summary>
		/// Tells the designer's change service that a property of the owner changed; does nothing
		/// outside design mode.
		/// </summary>
		public static void UpdateDesigner(Control owner, string propertyName)
		{
			ISite site = owner == null ? null : owner.Site;
			if (site == null || !site.DesignMode)
				return;
			IComponentChangeService changes = site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (changes != null)
				changes.OnComponentChanged(owner, TypeDescriptor.GetProperties(owner)[propertyName], null, null);
		}

		private void Changed()
		{
			UpdateDesigner(designerOwner, designerProperty);
		}

		private T Tracked<T>(T part) where T : IStateManager
		{
			if (IsTrackingViewState)
				part.TrackViewState();
			return part;
		}

		protected override void TrackViewState()
		{
			base.TrackViewState();
			if (borderDetails != null)
				((IStateManager)borderDetails).TrackViewState();
			if (padding != null)
				((IStateManager)padding).TrackViewState();
			if (margin != null)
				((IStateManager)margin).TrackViewState();
		}

		protected override object SaveViewState()
		{
			object own = base.SaveViewState();
			object[] parts = {
				borderDetails == null ? null : ((IStateManager)borderDetails).SaveViewState(),
				padding == null ? null : ((IStateManager)padding).SaveViewState(),
				margin == null ? null : ((IStateManager)margin).SaveViewState() };
			if (parts[0] == null && parts[1] == null && parts[2] == null)
				return own;
			return new Pair(own, parts);
		}

		// The web style's LoadViewState is not virtual, so the interface is implemented again to
		// load the parts this class adds.
		void IStateManager.LoadViewState(object state)
		{
			Pair saved = state as Pair;
			if (saved == null)
			{
				base.LoadViewState(state);
				return;
			}
			base.LoadViewState(saved.First);
			object[] parts = (object[])saved.Second;
			if (parts[0] != null)
				((IStateManager)BorderDetails).LoadViewState(parts[0]);
			if (parts[1] != null)
				((IStateManager)Padding).LoadViewState(parts[1]);
			if (parts[2] != null)
				((IStateManager)Margin).LoadViewState(parts[2]);
		}

		bool IStateManager.IsTrackingViewState
		{
			get { return IsTrackingViewState; }
		}

		object IStateManager.SaveViewState()
		{
			return SaveViewState();
		}

		void IStateManager.TrackViewState()
		{
			TrackViewState();
		}
	}
}
