using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Shell;

namespace QuanoVia
{
    /// <summary>
    /// Checks the arguments once for every store, so subclasses only handle keys that are not empty
    /// and values that are not null.
    /// </summary>
    public abstract class DataStorageBase : IDataStorage
    {
        protected abstract void DoBackup(string token, object value);
        protected abstract T DoRestore<T>(string token, T defaultValue);

        public void Backup(string token, object value) 
        {
            if (string.IsNullOrEmpty(token))
            {
                // An empty token is also rejected, though it throws ArgumentNullException.
                throw new ArgumentNullException("token");
            }
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            this.DoBackup(token, value);
        }

        public T Restore<T>(string token)
        {
            // With no default given, a missing token returns default(T), such as null, 0 or false.
            return this.Restore<T>(token, default(T));
        }

        public T Restore<T>(string token, T defaultValue)
        {
            if (string.IsNullOrEmpty(token))
            {
                throw new ArgumentNullException("token");
            }
            return this.DoRestore<T>(token, defaultValue);
        }
    }

    public sealed class TransientDataStorage : DataStorageBase
    {
        /// <summary>
        /// Set state in memory for "my page".
        /// </summary>
        /// <param name="token">The named token to save/retrieve.</param>
        /// <param name="value">The value to save.</param>
        protected sealed override void DoBackup(string token, object value)
        {
            // The application service's State dictionary keeps values across deactivation within a
            // session, but not after the app closes.
            var store = PhoneApplicationService.Current.State;
            if (store.ContainsKey(token))
            {
                // Writing to an existing key replaces it; Add alone would throw on a duplicate
                // token.
                store[token] = value;
            }
            else
            {
                store.Add(token, value);
            }
        }

        /// <summary>
        /// Read state from memory for "my page".
        /// </summary>
        /// <param name="token">The named token to save/retrieve.</param>
        /// <param name="defaultValue">The default value, returned if the token is not found.</param>
        /// <returns>The value stored under the token.</returns>
        protected sealed override T DoRestore<T>(string token, T defaultValue) 
        {
            var store = PhoneApplicationService.Current.State;
            if (!store.ContainsKey(token))
            {
                return defaultValue;
            }
            else
            {
                // The cast throws InvalidCastException if the stored value is not a T; the
                // missing-token default does not cover that.
                return (T)store[token];
            }
        }
    }

    public sealed class PersistentDataStorage : DataStorageBase
    {
        /// <summary>
        /// Save data on disk on phone.
        /// </summary>
        /// <param name="token">Datum token.</param>
        /// <param name="value">The datum value.</param>
        protected sealed override void DoBackup(string token, object value)
        {
            var store = IsolatedStorageSettings.ApplicationSettings;
            if (store.Contains(token))
            {
                store[token] = value;
            }
            else
            {
                store.Add(token, value);
            }
            // Saves at once on every write so the value survives even if the app is killed.
            store.Save();
        }

        protected sealed override T DoRestore<T>(string token, T defaultValue) 
        {
            var store = IsolatedStorageSettings.ApplicationSettings;
            if (!store.Contains(token))
            {
                return defaultValue;
            }
            else
            {
                // Like the transient store, a stored value of another type throws here instead of
                // returning the default.
                return (T)store[token];
            }
        }
    }

    /// <summary>
    /// A storage class that deosn't really retain data anywhere permananently,
    /// it only persists during the application runtime.
    /// 
    /// Note that though it looks suspiciously like the transient implementation, that
    /// works on state storage across phone pages within a session, we want to use memory
    /// storage for the duration of the app running here..
    /// </summary>
    public sealed class MemoryOnlyDataStorage : DataStorageBase
    {
        /// <summary>
        /// The local data store, transient (memory only) store.
        /// </summary>
        private Dictionary<string, object> store;

        /// <summary>
        /// Construct a new storage, that's only retained for some time.
        /// </summary>
        public MemoryOnlyDataStorage()
            : base()
        {
            // Clear also creates the dictionary, so the store is ready to use right after
            // construction.
            Clear();
        }

        /// <summary>
        /// Remove everything in this store.
        /// </summary>
        public void Clear()
        {
            // Swaps in a new dictionary instead of emptying the old one; the effect is the same
            // for this class.
            store = new Dictionary<string, object>();
        }

        /// <summary>
        /// Set state in memory.
        /// </summary>
        /// <param name="token">The named token to save/retrieve.</param>
        /// <param name="value">The value to save.</param>
        protected sealed override void DoBackup(string token, object value)
        {
            if (store.ContainsKey(token))
            {
                store[token] = value;
            }
            else
            {
                store.Add(token, value);
            }
        }

        /// <summary>
        /// Read state from memory.
        /// </summary>
        /// <param name="token">The named token to save/retrieve.</param>
        /// <param name="defaultValue">The default value, returned if the token is not found.</param>
        /// <returns>The value stored under the token </returns>
        protected sealed override T DoRestore<T>(string token, T defaultValue)
        {
            if (!store.ContainsKey(token))
            {
                return defaultValue;
            }
            else
            {
                return (T)store[token];
            }
        }
    }

    public interface IStoreData
    {
        void BackupTo(IDataStorage storage);
        void RestoreFrom(IDataStorage storage);
    }

    public interface IDataStorage
    {        
        void Backup(string token, object value);

        T Restore<T>(string token);

        T Restore<T>(string token, T defaultValue);
    }
}
