// Stand-in for the maker's shared library, which cannot be had here: saves a control's settings
// as an XML preset and loads them back.
using System.ComponentModel;
using System.IO;
using System.Xml;

namespace Infragistics.WebUI.Util
{
	/// <summary>
	/// Holds the place of the utility namespace, which the controls import.
	/// </summary>
	internal static class NamespaceAnchor
	{
	}
}

namespace Infragistics.WebUI.Util.Serialization
{
	/// <summary>
	/// A control whose settings can be saved as a preset.
	/// </summary>
	public interface ISupportPresetSerialization
	{
		/// <summary>
		/// Names the properties a preset holds, one element each; null means every persistable
		/// property.
		/// </summary>
		XmlDocument FilterDocument { get; }
	}

	/// <summary>
	/// The kind of settings a preset is saved as.
	/// </summary>
	public enum PresetType
	{
		All,
		Appearance,
		Behavior
	}

	/// <summary>
	/// Writes a control's persistable properties (public, read/write, browsable, not hidden from
	/// serialization and not at their default) to a Preset element with its name, description, type and control type, and reads
	/// them back.
	/// </summary>
	public static class Serializer
	{
		public static void SavePreset(ISupportPresetSerialization control, string filePath, string name, string description, PresetType type)
		{
			using (XmlTextWriter writer = new XmlTextWriter(filePath, System.Text.Encoding.UTF8))
				Save(control, writer, name, description, type);
		}

		public static void SavePreset(ISupportPresetSerialization control, TextWriter textWriter, string name, string description, PresetType type)
		{
			Save(control, new XmlTextWriter(textWriter), name, description, type);
		}

		public static void SavePreset(ISupportPresetSerialization control, Stream stream, string name, string description, PresetType type)
		{
			Save(control, new XmlTextWriter(stream, System.Text.Encoding.UTF8), name, description, type);
		}

		public static void LoadPreset(ISupportPresetSerialization control, string filePath, bool reset)
		{
			using (XmlTextReader reader = new XmlTextReader(filePath))
				Load(control, reader, reset);
		}

		public static void LoadPreset(ISupportPresetSerialization control, Stream stream, bool reset)
		{
			Load(control, new XmlTextReader(stream), reset);
		}

		public static void LoadPreset(ISupportPresetSerialization control, TextReader reader, bool reset)
		{
			Load(control, new XmlTextReader(reader), reset);
		}

		private static void Save(ISupportPresetSerialization control, XmlTextWriter writer, string name, string description, PresetType type)
		{
			writer.Formatting = Formatting.Indented;
			writer.WriteStartElement("Preset");
			writer.WriteAttributeString("Name", name);
			writer.WriteAttributeString("Description", description);
			writer.WriteAttributeString("Type", type.ToString());
			writer.WriteAttributeString("Control", control.GetType().FullName);
			foreach (PropertyDescriptor property in Persistable(control))
			{
				if (!property.ShouldSerializeValue(control))
					continue;
				writer.WriteStartElement("Property");
				writer.WriteAttributeString("Name", property.Name);
				writer.WriteAttributeString("Value", property.Converter.ConvertToInvariantString(property.GetValue(control)));
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.Flush();
		}

		private static void Load(ISupportPresetSerialization control, XmlTextReader reader, bool reset)
		{
			reader.DtdProcessing = DtdProcessing.Ignore;
			reader.XmlResolver = null;
			XmlDocument preset = new XmlDocument();
			preset.Load(reader);
			PropertyDescriptorCollection properties = Persistable(control);
			if (reset)
			{
				foreach (PropertyDescriptor property in properties)
				{
					if (property.CanResetValue(control))
						property.ResetValue(control);
				}
			}
			foreach (XmlElement element in preset.SelectNodes("/Preset/Property"))
			{
				PropertyDescriptor property = properties[element.GetAttribute("Name")];
				if (property != null)
					property.SetValue(control, property.Converter.ConvertFromInvariantString(element.GetAttribute("Value")));
			}
		}

		private static PropertyDescriptorCollection Persistable(ISupportPresetSerialization control)
		{
			XmlDocument filter = control.FilterDocument;
			PropertyDescriptorCollection result = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(control, new System.Attribute[] { BrowsableAttribute.Yes }))
			{
				if (property.IsReadOnly || property.SerializationVisibility == DesignerSerializationVisibility.Hidden ||
					!property.Converter.CanConvertTo(typeof(string)) || !property.Converter.CanConvertFrom(typeof(string)))
					continue;
				if (filter == null || filter.GetElementsByTagName(property.Name).Count > 0)
					result.Add(property);
			}
			return result;
		}
	}
}
