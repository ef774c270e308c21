// Stand-in for the Xam.Plugins.Settings package, which no registry serves here: only the members
// the app calls. Values are kept for the life of the process.
using System;
using System.Collections.Generic;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        static readonly Lazy<ISettings> current = new Lazy<ISettings>(() => new Settings());

        public static ISettings Current => current.Value;

        class Settings : ISettings
        {
            readonly Dictionary<string, string> values = new Dictionary<string, string>();

            public string GetValueOrDefault(string key, string defaultValue)
            {
                lock (values)
                    return values.TryGetValue(key, out var value) ? value : defaultValue;
            }

            public bool AddOrUpdateValue(string key, string value)
            {
                lock (values)
                {
                    var changed = !values.TryGetValue(key, out var old) || old != value;
                    values[key] = value;
                    return changed;
                }
            }
        }
    }
}
