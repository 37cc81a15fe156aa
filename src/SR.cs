/*
 * Looks up strings in one lazily created ResourceManager for this assembly's resources, formatting
 * them only when arguments are given. Every overload ends in the culture-and-arguments one, where
 * a null culture means the current UI culture.
 */
namespace Infragistics.WebUI.WebDataInput {
	using System.Resources;
	using System.Globalization;

	internal sealed class SR {
		private static SR loader = null;
		private ResourceManager resources;

		private SR() {
			resources = new ResourceManager(AssemblyRef.BaseResourceName, this.GetType().Assembly);
		}

		private static SR GetLoader() {
			if (loader == null) {
				// The second null check under the lock keeps concurrent first callers from
				// building two loaders.
				lock (typeof(SR)) {
					if (loader == null)
						loader = new SR();
				}
			}

			return loader;
		}
	
		public static string GetString(string name) {
			return GetString(null, name, null);
		}

		public static string GetString(string name, params object[] args) {
			return GetString(null, name, args);
		}
	
		public static string GetString(CultureInfo culture, string name) {
			return GetString(culture, name, null);
		}

		public static string GetString(CultureInfo culture, string name, params object[] args) {
			SR resources = SR.GetLoader();
			if (resources == null)
				return null;

			string s = resources.resources.GetString(name, culture);
			// Formatting only when arguments exist leaves braces in plain strings untouched.
			if (args != null && args.Length > 0)
				return string.Format(s, args);

			return s;
		}
    }
}
