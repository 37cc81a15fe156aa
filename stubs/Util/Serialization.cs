// Stand-in for the maker's shared library, which cannot be had here: saves a control's settings
// as an XML preset and loads them back.
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;

namespace Infragistics.WebUI.Util.Serialization
{
	/// <summary>
	/// A control whose settings can be saved as a preset.
	/// </summary>
	public interface ISupportPresetSerialization
	{
		/// <summary>
		/// Names the properties a preset holds, one element each, in an Appearance and a Behavior
		/// section; null means every persistable property.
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
	/// serialization and not at their default) that the control's filter lists for the preset
	/// type to a Preset element with its name, description, type and control type, and reads them
	/// back. The properties of an expandable object, such as a font or a style, go under dotted
	/// names.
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
			SaveProperties(writer, control, Persistable(control, Filter(control, type)), "");
			writer.WriteEndElement();
			writer.Flush();
		}

		private static void SaveProperties(XmlTextWriter writer, object component, PropertyDescriptorCollection properties, string prefix)
		{
			foreach (PropertyDescriptor property in properties)
			{
				object value = property.GetValue(component);
				if (IsExpandable(property))
				{
					if (value != null)
						SaveProperties(writer, value, Persistable(value, null), prefix + property.Name + ".");
				}
				else if (property.ShouldSerializeValue(component))
				{
					writer.WriteStartElement("Property");
					writer.WriteAttributeString("Name", prefix + property.Name);
					writer.WriteAttributeString("Value", property.Converter.ConvertToInvariantString(value));
					writer.WriteEndElement();
				}
			}
		}

		private static void Load(ISupportPresetSerialization control, XmlTextReader reader, bool reset)
		{
			reader.DtdProcessing = DtdProcessing.Ignore;
			reader.XmlResolver = null;
			XmlDocument preset = new XmlDocument();
			preset.Load(reader);
			PresetType type = PresetType.All;
			if (preset.DocumentElement != null && Enum.IsDefined(typeof(PresetType), preset.DocumentElement.GetAttribute("Type")))
				type = (PresetType)Enum.Parse(typeof(PresetType), preset.DocumentElement.GetAttribute("Type"));
			if (reset)
				ResetProperties(control, Persistable(control, Filter(control, type)));
			PropertyDescriptorCollection properties = Persistable(control, Filter(control, PresetType.All));
			foreach (XmlElement element in preset.SelectNodes("/Preset/Property"))
			{
				// Each name before the last dot leads to the expandable object that holds the
				// property.
				object component = control;
				string[] path = element.GetAttribute("Name").Split('.');
				PropertyDescriptor property = properties[path[0]];
				for (int i = 1; i < path.Length && property != null; i++)
				{
					component = IsExpandable(property) ? property.GetValue(component) : null;
					property = component == null ? null : Persistable(component, null)[path[i]];
				}
				if (property != null && !IsExpandable(property))
					property.SetValue(component, property.Converter.ConvertFromInvariantString(element.GetAttribute("Value")));
			}
		}

		private static void ResetProperties(object component, PropertyDescriptorCollection properties)
		{
			foreach (PropertyDescriptor property in properties)
			{
				if (IsExpandable(property))
				{
					object value = property.GetValue(component);
					if (value != null)
						ResetProperties(value, Persistable(value, null));
				}
				else if (property.CanResetValue(component))
					property.ResetValue(component);
			}
		}

		/// <summary>
		/// The part of the control's filter document that lists the properties of the preset type;
		/// null when the control has no filter.
		/// </summary>
		private static XmlElement Filter(ISupportPresetSerialization control, PresetType type)
		{
			XmlDocument filter = control.FilterDocument;
			if (filter == null || filter.DocumentElement == null)
				return null;
			return type == PresetType.All ? filter.DocumentElement : filter.DocumentElement[type.ToString()] ?? filter.CreateElement(type.ToString());
		}

		/// <summary>
		/// A read-only property whose value is an object with properties of its own.
		/// </summary>
		private static bool IsExpandable(PropertyDescriptor property)
		{
			return property.IsReadOnly && property.Converter.GetPropertiesSupported();
		}

		private static PropertyDescriptorCollection Persistable(object component, XmlElement filter)
		{
			PropertyDescriptorCollection result = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(component, new Attribute[] { BrowsableAttribute.Yes }))
			{
				if (property.SerializationVisibility == DesignerSerializationVisibility.Hidden || (!IsExpandable(property) && (property.IsReadOnly ||
					!property.Converter.CanConvertTo(typeof(string)) || !property.Converter.CanConvertFrom(typeof(string)))))
					continue;
				if (filter == null || filter.GetElementsByTagName(property.Name).Count > 0)
					result.Add(property);
			}
			return result;
		}
	}
}
