// Stand-in for the BepInEx loader: the settings file, its entries and their acceptable values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace BepInEx.Configuration
{
    public class ConfigDefinition
    {
        public string Section { get; }
        public string Key { get; }

        /// <summary>
        /// No check is made on the section or key text here, unlike the library's ConfigDefinition,
        /// which throws ArgumentException for characters a settings file cannot hold, such as '='
        /// or brackets.
        /// </summary>
        public ConfigDefinition(string section, string key)
        {
            Section = section;
            Key = key;
        }

        public override string ToString() => Section + "." + Key;
    }

    public class ConfigDescription
    {
        public string Description { get; }
        public AcceptableValueBase AcceptableValues { get; }

        /// <summary>
        /// The tags are dropped in this stub, while the library's ConfigDescription keeps them in
        /// its Tags property.
        /// </summary>
        public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags)
        {
            Description = description;
            AcceptableValues = acceptableValues;
        }
    }

    public abstract class AcceptableValueBase
    {
        public abstract object Clamp(object value);
        public abstract bool IsValid(object value);
    }

    /// <summary>A value outside the range is brought to its nearest end.</summary>
    public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
    {
        public T MinValue { get; }
        public T MaxValue { get; }

        public AcceptableValueRange(T minValue, T maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public override object Clamp(object value) =>
            MinValue.CompareTo(value) > 0 ? MinValue : MaxValue.CompareTo(value) < 0 ? MaxValue : value;

        public override bool IsValid(object value) => MinValue.CompareTo(value) <= 0 && MaxValue.CompareTo(value) >= 0;
    }

    /// <summary>Only the listed values are taken; any other is refused.</summary>
    public class AcceptableValueList<T> : AcceptableValueBase where T : IEquatable<T>
    {
        public T[] AcceptableValues { get; }

        public AcceptableValueList(params T[] acceptableValues) => AcceptableValues = acceptableValues;

        /// <summary>
        /// The value is returned unchanged, so Accept then refuses an unlisted value and the entry
        /// keeps its current one; the library's list instead clamps an unlisted value to its first
        /// entry.
        /// </summary>
        public override object Clamp(object value) => value;

        public override bool IsValid(object value) => value is T v && AcceptableValues.Contains(v);
    }

    public abstract class ConfigEntryBase
    {
        public ConfigDefinition Definition { get; }
        public ConfigDescription Description { get; }
        public object DefaultValue { get; }
        public abstract object BoxedValue { get; set; }
        public abstract Type SettingType { get; }

        protected ConfigEntryBase(ConfigDefinition definition, object defaultValue, ConfigDescription description)
        {
            Definition = definition;
            DefaultValue = defaultValue;
            Description = description ?? new ConfigDescription("");
        }

        /// <summary>Sets the value from its text form, as a settings file holds it.</summary>
        public void SetSerializedValue(string text) => BoxedValue = TomlTypeConverter.Parse(text, SettingType);

        public string GetSerializedValue() => TomlTypeConverter.Write(BoxedValue);

        /// <summary>Clamped into a range; a value outside a list keeps the current one.</summary>
        protected bool Accept(ref object value)
        {
            var acceptable = Description.AcceptableValues;
            if (acceptable == null) return true;
            value = acceptable.Clamp(value);
            return acceptable.IsValid(value);
        }
    }

    public sealed class ConfigEntry<T> : ConfigEntryBase
    {
        private T value;

        internal ConfigEntry(ConfigDefinition definition, T defaultValue, ConfigDescription description)
            : base(definition, defaultValue, description)
        {
            value = defaultValue;
        }

        public T Value
        {
            get => value;
            // This setter raises no SettingChanged event and saves nothing, unlike the library's
            // entry, which raises the event on a change and may save the settings file.
            set
            {
                object boxed = value;
                if (Accept(ref boxed)) this.value = (T)boxed;
            }
        }

        public override object BoxedValue { get => Value; set => Value = (T)value; }
        public override Type SettingType => typeof(T);
    }

    public class ConfigFile
    {
        private readonly Dictionary<string, ConfigEntryBase> entries = new Dictionary<string, ConfigEntryBase>();

        public IEnumerable<ConfigEntryBase> Entries => entries.Values;

        public ConfigEntryBase this[string section, string key] => entries[section + "." + key];

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) =>
            Bind(section, key, defaultValue, new ConfigDescription(description));

        /// <summary>Binding a setting twice gives the entry made the first time.</summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null)
        {
            var definition = new ConfigDefinition(section, key);
            if (entries.TryGetValue(definition.ToString(), out var existing)) return (ConfigEntry<T>)existing;
            var entry = new ConfigEntry<T>(definition, defaultValue, configDescription);
            entries[definition.ToString()] = entry;
            return entry;
        }

        /// <summary>False when the setting is absent or of another type.</summary>
        public bool TryGetEntry<T>(string section, string key, out ConfigEntry<T> entry)
        {
            entry = entries.TryGetValue(section + "." + key, out var found) ? found as ConfigEntry<T> : null;
            return entry != null;
        }
    }

    /// <summary>The text form of settings: bool, numbers, enums, strings, colours and shortcuts.</summary>
    public static class TomlTypeConverter
    {
        public static object Parse(string text, Type type)
        {
            text = text.Trim();
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(KeyboardShortcut)) return KeyboardShortcut.Deserialize(text);
            if (type == typeof(Color))
            {
                // RRGGBB or RRGGBBAA in hex.
                string hex = text.TrimStart('#');
                float Part(int i) => i + 2 <= hex.Length ? int.Parse(hex.Substring(i, 2), NumberStyles.HexNumber) / 255f : 1f;
                return new Color(Part(0), Part(2), Part(4), Part(6));
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        public static string Write(object value) => value switch
        {
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => value?.ToString() ?? "",
        };
    }

    /// <summary>A main key with the modifiers held alongside it.</summary>
    public struct KeyboardShortcut
    {
        private readonly KeyCode[] modifiers;

        public KeyboardShortcut(KeyCode mainKey, params KeyCode[] modifiers)
        {
            MainKey = mainKey;
            this.modifiers = modifiers ?? new KeyCode[0];
        }

        public KeyCode MainKey { get; }
        public IEnumerable<KeyCode> Modifiers => modifiers ?? Enumerable.Empty<KeyCode>();

        /// <summary>"E + LeftShift": the main key first, then the modifiers.</summary>
        public static KeyboardShortcut Deserialize(string text)
        {
            var keys = text.Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k.Trim(), true)).ToArray();
            return keys.Length == 0 ? new KeyboardShortcut(KeyCode.None) : new KeyboardShortcut(keys[0], keys.Skip(1).ToArray());
        }

        public override string ToString() => string.Join(" + ", new[] { MainKey }.Concat(Modifiers));
    }
}
