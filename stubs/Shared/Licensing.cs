// Stand-in for the maker's shared library, which cannot be had here: the licence types. This
// provider grants no licence, ever, so every licensed control is refused when it is created.
using System;
using System.ComponentModel;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// A licence provider that never grants a licence: GetLicense returns null, and
	/// LicenseManager.Validate then throws a LicenseException.
	/// </summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			return null;
		}
	}

	/// <summary>
	/// Names the product key that a control's licence is looked up by.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class UltraLicenseAttribute : Attribute
	{
		private readonly string productKey;

		public UltraLicenseAttribute(string productKey)
		{
			this.productKey = productKey;
		}

		public string ProductKey
		{
			get { return productKey; }
		}
	}

	/// <summary>
	/// A granted licence; the provider above creates none.
	/// </summary>
	public class UltraLicense : License
	{
		private string licenseKey;

		internal UltraLicense(string licenseKey)
		{
			this.licenseKey = licenseKey;
		}

		public override string LicenseKey
		{
			get { return licenseKey; }
		}

		public override void Dispose()
		{
			licenseKey = null;
		}
	}

	/// <summary>
	/// A component that holds the licence it was granted.
	/// </summary>
	public interface IUltraLicensedComponent
	{
		UltraLicense License { get; }
	}
}
