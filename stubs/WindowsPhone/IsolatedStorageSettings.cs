// Stand-in for the phone's System.IO.IsolatedStorage.IsolatedStorageSettings, for the tests alone:
// the application's settings, kept in memory.
using System.Collections.Generic;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private static readonly IsolatedStorageSettings applicationSettings = new IsolatedStorageSettings();

        private readonly Dictionary<string, object> settings = new Dictionary<string, object>();

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return applicationSettings; }
        }

        public object this[string key]
        {
            get { return settings[key]; }
            set { settings[key] = value; }
        }

        public bool Contains(string key)
        {
            return settings.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            settings.Add(key, value);
        }

        public void Save()
        {
            // The host writes the settings to the phone's isolated storage; in memory there is
            // nothing to write.
        }
    }
}
