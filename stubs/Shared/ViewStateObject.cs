// Stand-in for the maker's shared library, which cannot be had here: the view-state holder behind
// BorderDetails and Rectangle.
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Keeps a set of values in a StateBag, so they are saved with the page once tracking is on.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class ViewStateObject : IStateManager
	{
		private readonly StateBag bag = new StateBag();

		protected T Get<T>(string key)
		{
			object o = bag[key];
			return o is T ? (T)o : default(T);
		}

		/// <summary>
		/// Keeps value under key; a default value (empty colour or unit, NotSet) removes the key.
		/// </summary>
		protected void Set<T>(string key, T value)
		{
			if (Equals(value, default(T)))
				bag.Remove(key);
			else
				bag[key] = value;
		}

		/// <summary>
		/// True while no value has been set.
		/// </summary>
		public bool IsEmpty()
		{
			return bag.Count == 0;
		}

		/// <summary>
		/// Clears every value.
		/// </summary>
		public void Reset()
		{
			bag.Clear();
		}

		/// <summary>
		/// Copies the values set in source over the values of this object.
		/// </summary>
		protected void CopyValues(ViewStateObject source)
		{
			if (source == null)
				return;
			foreach (string key in source.bag.Keys)
				bag[key] = source.bag[key];
		}

		bool IStateManager.IsTrackingViewState
		{
			get { return ((IStateManager)bag).IsTrackingViewState; }
		}

		void IStateManager.LoadViewState(object state)
		{
			((IStateManager)bag).LoadViewState(state);
		}

		object IStateManager.SaveViewState()
		{
			return ((IStateManager)bag).SaveViewState();
		}

		void IStateManager.TrackViewState()
		{
			((IStateManager)bag).TrackViewState();
		}
	}
}
