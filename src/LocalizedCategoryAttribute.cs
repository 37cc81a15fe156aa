namespace Infragistics.WebUI.WebDataInput
{
	using System;
	using System.ComponentModel;

 
	/// <summary>
	/// Specifies the user-facing category for an item.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute 
	{

		/// <summary>
		/// Creates the value used to populate the Category attribute.  This overrides the base impl to use the resource manager to grab an automatically localized description.
		/// </summary>
		/// <param name="category">The default category name</param>
		public LocalizedCategoryAttribute(string category) : base(category) { }

		/// <summary>
		/// Called when a Get on this property is done. Returns the localized string using the SR class.
		/// </summary>
		protected override string GetLocalizedString(string value) 
		{
			// The category passed to the constructor is used as a resource key, and its localized
			// text becomes the displayed category.
			return SR.GetString(value);
		}
	}

	/// <summary>
	/// Specifies the user facing description for an item.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute 
	{
		/// <summary>
		/// Marks that the lookup has run, so the resource is read only on the first access of
		/// Description.
		/// </summary>
		private bool loaded = false;

		/// <summary>
		/// Creates a new <see cref="LocalizedDescriptionAttribute"/> object.
		/// </summary>
		/// <param name="description">The description of the member represented by this <see cref="Attribute"/>.</param>
		public LocalizedDescriptionAttribute(string description) : base(description) 
		{ }

		/// <summary>
		/// Returns a localized string (from resource table in Design assembly) Called once on first access.
		/// </summary>
		public override string Description 
		{
			get 
			{
				if (!loaded) 
				{
					// The flag is set before the lookup, so a failed or null lookup is never
					// retried.
					this.loaded = true;
					// The key given to the constructor is replaced by its localized text. Later
					// reads return that text, or null if no resource is found.
					this.DescriptionValue = SR.GetString(base.Description);
				}
				return base.Description;
			}
		}
	}
}
