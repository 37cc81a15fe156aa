// Stand-in for the maker's shared library, which cannot be had here: the base of the image
// button, with its licence check, appearances, postback and renderer choice.
using System.ComponentModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;
using ClientScript = Infragistics.WebUI.Shared.Util.ClientScript;
using Style = Infragistics.WebUI.Shared.Style;

namespace Infragistics.WebUI.WebControls.Buttons
{
	/// <summary>
	/// A button that validates its licence when created, renders through CreateRenderer and
	/// raises OnClick with the action number that the postback carries.
	/// </summary>
	public abstract class WebButtonBase : WebControl, IPostBackEventHandler
	{
		private const string DefImageDirectory = "/ig_common/images/";

		private UltraLicense license;
		private ClientMachine client;
		private readonly ButtonAppearance[] appearances = new ButtonAppearance[5];
		private ButtonAlignments alignments;

		protected WebButtonBase()
		{
			license = LicenseManager.Validate(GetType(), this) as UltraLicense;
		}

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonAppearance Appearance { get { return GetAppearance(0); } }

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonAppearance HoverAppearance { get { return GetAppearance(1); } }

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonAppearance FocusAppearance { get { return GetAppearance(2); } }

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonAppearance PressedAppearance { get { return GetAppearance(3); } }

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonAppearance DisabledAppearance { get { return GetAppearance(4); } }

		private ButtonAppearance GetAppearance(int i)
		{
			if (appearances[i] == null)
			{
				appearances[i] = new ButtonAppearance(ViewState, "A" + i);
				if (IsTrackingViewState)
					((IStateManager)appearances[i]).TrackViewState();
			}
			return appearances[i];
		}

		protected bool ShouldSerializeDisabledAppearance()
		{
			return appearances[4] != null && appearances[4].HasData();
		}

		[DefaultValue(true)]
		public bool UseBrowserDefaults
		{
			get { return ViewState["UseBrowserDefaults"] as bool? ?? true; }
			set { ViewState["UseBrowserDefaults"] = value; }
		}

		[DefaultValue("")]
		public string Text
		{
			get { return ViewState["Text"] as string ?? string.Empty; }
			set { ViewState["Text"] = value; }
		}

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonAlignments Alignments
		{
			get { return alignments ?? (alignments = new ButtonAlignments(ViewState)); }
		}

		/// <summary>
		/// False when this button or any control it sits in is disabled.
		/// </summary>
		public bool Enabled0
		{
			get
			{
				for (Control c = this; c != null; c = c.Parent)
				{
					WebControl control = c as WebControl;
					if (control != null && !control.Enabled)
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// The browser of the current request.
		/// </summary>
		public ClientMachine Client
		{
			get
			{
				if (client == null)
					client = new ClientMachine();
				if (!client.IsReady)
					client.FillValues(this);
				return client;
			}
		}

		/// <summary>
		/// The URL of an image: "~" paths are resolved, rooted, relative and absolute ones kept,
		/// and a bare file name is looked up in the image folder.
		/// </summary>
		public string ImagePath(string img)
		{
			img = img.Replace('\\', '/');
			if (img.Length > 0 && img[0] == '~')
				img = ClientScript.ResolveUrl(img, this);
			else if (img.Length > 0 && img[0] != '.' && img[0] != '/' && img.IndexOf(':') < 0)
				img = ClientScript.ResolveImageDirectory(DefImageDirectory, this) + img;
			return img.Replace(" ", "%20");
		}

		public StateBag GetBag()
		{
			return ViewState;
		}

		public void UpdateDesigner(string propertyName)
		{
			Infragistics.WebUI.Shared.Style.UpdateDesigner(this, propertyName);
		}

		/// <summary>
		/// The renderer for the browser; this base gives a plain submit input.
		/// </summary>
		protected virtual RendererBase CreateRenderer(bool renderUp)
		{
			return new SubmitRenderer(this);
		}

		public virtual bool IsValidationEnabled()
		{
			return true;
		}

		protected abstract void OnClick(int action);

		/// <summary>
		/// Applies the look that suits the browser to the style s.
		/// </summary>
		public abstract void DoPreset(Style s);

		/// <summary>
		/// The URL of the rounded-corner image of the current state, or null when there is none.
		/// </summary>
		public virtual string GetRoundedImage()
		{
			return null;
		}

		public virtual string GetRoundedImageAt(int state)
		{
			return null;
		}

		public virtual int GetRoundedWidthHeight(bool width, bool max)
		{
			return 0;
		}

		public virtual bool IsRoundedTable()
		{
			return false;
		}

		public virtual void ResetAppearances()
		{
			foreach (ButtonAppearance appearance in appearances)
			{
				if (appearance != null)
					appearance.Reset();
			}
		}

		protected override void Render(HtmlTextWriter output)
		{
			CreateRenderer(Client.IsUpLevel).Render(output);
		}

		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			// A submit input posts no argument, which counts as a mouse click (0).
			int action = 0;
			if (!string.IsNullOrEmpty(eventArgument) && !int.TryParse(eventArgument, NumberStyles.Integer, CultureInfo.InvariantCulture, out action))
				action = -1;
			OnClick(action);
		}

		protected override void TrackViewState()
		{
			base.TrackViewState();
			foreach (ButtonAppearance appearance in appearances)
			{
				if (appearance != null)
					((IStateManager)appearance).TrackViewState();
			}
		}

		protected override object SaveViewState()
		{
			object[] states = new object[appearances.Length + 1];
			bool any = (states[0] = base.SaveViewState()) != null;
			for (int i = 0; i < appearances.Length; i++)
			{
				if (appearances[i] != null && (states[i + 1] = ((IStateManager)appearances[i]).SaveViewState()) != null)
					any = true;
			}
			return any ? states : null;
		}

		protected override void LoadViewState(object savedState)
		{
			object[] states = savedState as object[];
			if (states == null)
			{
				base.LoadViewState(savedState);
				return;
			}
			base.LoadViewState(states[0]);
			for (int i = 0; i < appearances.Length; i++)
			{
				if (states[i + 1] != null)
					((IStateManager)GetAppearance(i)).LoadViewState(states[i + 1]);
			}
		}

		public override void Dispose()
		{
			if (license != null)
				license.Dispose();
			license = null;
			base.Dispose();
		}

		/// <summary>
		/// Renders the button as a submit input that shows its Text in the look of its normal or,
		/// when disabled, its disabled appearance.
		/// </summary>
		private sealed class SubmitRenderer : RendererBase
		{
			private readonly WebButtonBase owner;

			internal SubmitRenderer(WebButtonBase owner)
			{
				this.owner = owner;
			}

			public override void VisitObjects(HtmlTextWriter o)
			{
				w("<input type=\"submit\" name=\"" + owner.UniqueID + "\" id=\"" + owner.ClientID + "\" value=\"" + HttpUtility.HtmlAttributeEncode(owner.Text) + "\"");
				bool enabled = owner.Enabled0;
				Style look = (enabled ? owner.Appearance : owner.DisabledAppearance).Style;
				string css = owner.ControlStyle.GetStyleAttributes(owner).Value + look.GetStyleAttributes(owner).Value;
				if (css.Length > 0)
					w(" style=\"" + css + "\"");
				string cssClass = (owner.CssClass + " " + look.CssClass).Trim();
				if (cssClass.Length > 0)
					w(" class=\"" + cssClass + "\"");
				if (owner.ToolTip.Length > 0)
					w(" title=\"" + HttpUtility.HtmlAttributeEncode(owner.ToolTip) + "\"");
				if (owner.AccessKey.Length > 0)
					w(" accesskey=\"" + owner.AccessKey + "\"");
				if (owner.TabIndex != 0)
					w(" tabindex=\"" + owner.TabIndex.ToString(CultureInfo.InvariantCulture) + "\"");
				if (!enabled)
					w(" disabled=\"disabled\"");
				owner.Attributes.Render(o);
				wl(" />");
			}
		}
	}

	/// <summary>
	/// The look of the button in one state: its style, the border inside it and how its content
	/// moves.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ButtonAppearance : IStateManager
	{
		private readonly Style style = new Style(false);
		private readonly BorderDetails innerBorder = new BorderDetails();
		private readonly StateBag bag;
		private readonly string key;

		internal ButtonAppearance(StateBag bag, string key)
		{
			this.bag = bag;
			this.key = key;
		}

		[PersistenceMode(PersistenceMode.InnerProperty), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Style Style { get { return style; } }

		[PersistenceMode(PersistenceMode.InnerProperty), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BorderDetails InnerBorder { get { return innerBorder; } }

		[NotifyParentProperty(true), DefaultValue(ButtonContentShiftType.NoMotion)]
		public ButtonContentShiftType ContentShift
		{
			get
			{
				object o = bag[key];
				return o is ButtonContentShiftType ? (ButtonContentShiftType)o : ButtonContentShiftType.NoMotion;
			}
			set { bag[key] = value; }
		}

		internal bool HasData()
		{
			return Style.HasData(style) || !innerBorder.IsEmpty() || bag[key] != null;
		}

		internal void Reset()
		{
			style.Reset();
			innerBorder.Reset();
			bag.Remove(key);
		}

		bool IStateManager.IsTrackingViewState
		{
			get { return ((IStateManager)innerBorder).IsTrackingViewState; }
		}

		void IStateManager.LoadViewState(object state)
		{
			Pair saved = (Pair)state;
			if (saved.First != null)
				((IStateManager)style).LoadViewState(saved.First);
			if (saved.Second != null)
				((IStateManager)innerBorder).LoadViewState(saved.Second);
		}

		object IStateManager.SaveViewState()
		{
			object first = ((IStateManager)style).SaveViewState();
			object second = ((IStateManager)innerBorder).SaveViewState();
			return first == null && second == null ? null : new Pair(first, second);
		}

		void IStateManager.TrackViewState()
		{
			((IStateManager)style).TrackViewState();
			((IStateManager)innerBorder).TrackViewState();
		}
	}

	/// <summary>
	/// Where the button's image stands beside its text.
	/// </summary>
	public class ButtonAlignments
	{
		private readonly StateBag bag;

		internal ButtonAlignments(StateBag bag)
		{
			this.bag = bag;
		}

		[NotifyParentProperty(true), DefaultValue(ButtonTextImageAlign.ImageOnLeft)]
		public ButtonTextImageAlign TextImage
		{
			get
			{
				object o = bag["TextImage"];
				return o is ButtonTextImageAlign ? (ButtonTextImageAlign)o : ButtonTextImageAlign.ImageOnLeft;
			}
			set { bag["TextImage"] = value; }
		}
	}

	/// <summary>
	/// How the button's content moves in a state.
	/// </summary>
	public enum ButtonContentShiftType
	{
		NoMotion,
		OneStepShift,
		MoveBottomRightFill,
		MoveToLeftTop
	}

	/// <summary>
	/// The place of the button's image relative to its text.
	/// </summary>
	public enum ButtonTextImageAlign
	{
		ImageOnLeft,
		ImageOnRight,
		ImageAboveText,
		ImageBelowText
	}
}
