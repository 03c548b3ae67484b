using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using System.Runtime.Caching;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.ThriftHive.Base;
using System.IO;

namespace Syncfusion.DashboardService.Caching
{
    internal class CacheManager
    {
        /// <summary>
        /// All four fields refer to the same MemoryCache.Default instance, so every key shares one
        /// store. A key used for one kind of entry can be replaced or read as another kind, and the
        /// typed getters cast whatever they find.
        /// </summary>
        private static readonly MemoryCache Cache = MemoryCache.Default;
        private static readonly MemoryCache AuthenticationCache = MemoryCache.Default;
        private static readonly MemoryCache UserInfoCache = MemoryCache.Default;
        private static readonly MemoryCache SchemaCollectionCache = MemoryCache.Default;

        private CacheManager()
        {
        }

        /// <summary>
        /// Null data is ignored. Entries expire after 10 minutes without access, and reading
        /// through GetFromCache counts as access.
        /// </summary>
        public static void AddToCache(string key, CacheStore dataToCache)
        {
            if (dataToCache != null)
            {
                var cacheItem = new CacheItem(key, dataToCache);
                var policy = new CacheItemPolicy { SlidingExpiration = new TimeSpan(0, 10, 0) };
                // Add leaves an existing entry in place, so an existing key goes through Set to
                // replace the value and restart its expiry.
                if (Cache.Contains(key))
                {
                    Cache.Set(cacheItem, policy);
                }
                else
                {
                    Cache.Add(cacheItem, policy);
                }
            }
        }

        public static CacheStore GetFromCache(string key)
        {
            if (Cache.Contains(key))
            {
                // Throws InvalidCastException if the key holds a value of another type.
                return (CacheStore)Cache[key];
            }
            return null;
        }

        public static bool HasKey(string key)
        {
            return Cache.Contains(key);
        }

        /// <summary>
        /// Static and shared by all threads. While it is true, OnObjectRemove deletes no files.
        /// </summary>
        private static bool _isReset = false;

        /// <summary>
        /// to decide when to get the connection form collection or cache in relational or multi-dimensional data source
        /// </summary>
        /// <param name="key">to added or remove the connection</param>
        /// <param name="sqliteConnection">which should be add or remove on cache</param>
        /// <param name="changeConnectionString">check whether connection is null or not, when user change connection</param>
        public static void CacheSQLiteConnection(string key, SqliteConnectionModel sqliteConnection, Dictionary<string, string> changeConnectionString)
        {
            // The flag is raised only around the Set that replaces an existing entry, so the
            // removal callback for the replaced value keeps its database files. Expiry is
            // absolute: 10 minutes after caching, whether the entry is read or not.
            _isReset = false;
            if (sqliteConnection != null)
            {
                var cacheItem = new CacheItem(key, sqliteConnection);
                var policy = new CacheItemPolicy
                {
                    AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddMinutes(10)),
                    RemovedCallback = OnObjectRemove
                };
                // A new key is added only when changeConnectionString is empty, and with entries
                // in it nothing is cached. It must not be null when the key is new.
                if (Cache.Contains(key))
                {
                    _isReset = true;
                    Cache.Set(cacheItem, policy);
                }
                else if (changeConnectionString.Count == 0)
                {
                    Cache.Add(cacheItem, policy);
                }
            }
            _isReset = false;
        }

        /// <summary>
        /// to get the collection of connections
        /// </summary>
        /// <param name="key">to get the the connections from cache</param>
        /// <returns>sqliteconnectionmodel</returns>
        public static SqliteConnectionModel GetSQLiteConnections(string key)
        {
            if (!Cache.Contains(key))
            {
                return null;
            }

            // Returns null for a value of another type instead of throwing.
            return Cache[key] as SqliteConnectionModel;
        }

        /// <summary>
        /// To Remove the Connections.
        /// </summary>
        /// <param name="key">key</param>
        public static void RemoveSQLiteConnection(string key)
        {
            // Removing the entry runs OnObjectRemove, which deletes the database files listed in
            // it.
            if (Cache.Contains(key))
            {
                Cache.Remove(key);
            }
        }

        ///<summary>
        /// To call the on object remove method
        ///</summary>
        ///<param name="args">CacheEntryRemovedArguments</param>
        private static void OnObjectRemove(CacheEntryRemovedArguments args)
        {
            // Runs on expiry, explicit removal and replacement. Each connection string must start
            // with "data Source=<path>;", and the file at that path is deleted.
            if (!_isReset)
            {
                if (args.CacheItem.Value is SqliteConnectionModel)
                {
                    var connection = (SqliteConnectionModel)args.CacheItem.Value;
                    if (connection.Connections == null)
                    {
                        return;
                    }
                    foreach (string value in connection.Connections.Values)
                    {
                        // Example: "data Source=C:\temp\a.db;Version=3" gives "C:\temp\a.db". The
                        // prefix match is case-sensitive, and a value without ';' makes Substring
                        // throw.
                        var path = value.Substring(0, value.IndexOf(';')).Replace("data Source=", "");
                        // Only FileNotFoundException is logged. Other I/O or access errors
                        // propagate out of the callback.
                        try
                        {
                            if (File.Exists(path))
                            {
                                File.Delete(path);
                            }
                        }
                        catch (FileNotFoundException e)
                        {
                            DashboardService.ErrorLogger(e, null);
                        }
                    }
                }
            }
        }

        #region Authentication

        /// <summary>
        /// To Check whether the Authentication Details already in Cache or not.
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>bool</returns>
        public static bool HasAuthKeyInCache(string key)
        {
            return AuthenticationCache.Contains(key);
        }

        /// <summary>
        /// To get the Authentication Details from Cache.
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>AuthenticationStore</returns>
        public static AuthenticationStore GetAuthDataFromCache(string key)
        {
            if (HasAuthKeyInCache(key))
            {
                return (AuthenticationStore)AuthenticationCache[key];
            }
            return null;
        }

        /// <summary>
        /// To Add or Update the Connection settings
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="data">Data</param>
        public static void AddOrUpdateAuthSettingsToCache(string key, AuthenticationStore data)
        {
            // Add does not replace an existing key, so any old entry is removed first. Auth
            // settings slide for 30 minutes.
            RemoveAuthSettingsFromCache(key);
            var cacheItem = new CacheItem(key, data);
            var policy = new CacheItemPolicy()
            {
                SlidingExpiration = TimeSpan.FromMinutes(30),
            };
            AuthenticationCache.Add(cacheItem, policy);
        }

        /// <summary>
        /// To Remove the Authentication Details from Cache.
        /// </summary>
        /// <param name="key">key</param>
        public static void RemoveAuthSettingsFromCache(string key)
        {
            if (HasAuthKeyInCache(key))
            {
                // Cache and AuthenticationCache are the same instance, so this removes the auth
                // entry.
                Cache.Remove(key);
            }
        }

        #region Authentication User Information

        /// <summary>
        /// To Check the Authentication User Information Already there in Cache or Not.
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>bool</returns>
        public static bool HasUserInfoInCache(string key)
        {
            return UserInfoCache.Contains(key);
        }

        /// <summary>
        /// To Remove the Authentication User Information.
        /// </summary>
        /// <param name="key">key</param>
        public static void RemoveUserInfoFromCache(string key)
        {
            if (HasUserInfoInCache(key))
            {
                UserInfoCache.Remove(key);
            }
        }

        /// <summary>
        /// To Get the Users Information. 
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>UserInformationStore</returns>
        public static UserInformationStore GetUserInfoFromCache(string key)
        {
            if (HasUserInfoInCache(key))
            {
                return (UserInformationStore)UserInfoCache[key];
            }
            return null;
        }

        /// <summary>
        /// To Add The user Information to Cache.
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="data">data</param>
        public static void AddUserInfoToCache(string key, UserInformationStore data)
        {
            // Same remove-then-add as the auth settings, with a 30-minute sliding expiry.
            if (HasUserInfoInCache(key))
            {
                RemoveUserInfoFromCache(key);
            }
            var cacheItem = new CacheItem(key, data);
            var policy = new CacheItemPolicy()
            {
                SlidingExpiration = TimeSpan.FromMinutes(30),
            };
            UserInfoCache.Add(cacheItem, policy);
        }

        #endregion

        #region
        /// <summary>
        /// To Check the Schema Information Already there in Cache or Not.
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>bool</returns>
        public static bool HasSchemaInfoInCache(string key)
        {
            return SchemaCollectionCache.Contains(key);
        }

        /// <summary>
        /// To Get the Schema Information. 
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>SchemaCollectionStore</returns>
        public static SchemaCollectionStore GetSchemaInfoFromCache(string key)
        {
            // Reads through the user-info field, which is the same store. A non-schema value under
            // the key throws InvalidCastException.
            if (HasUserInfoInCache(key))
            {
                return (SchemaCollectionStore)UserInfoCache[key];
            }
            return null;
        }

        /// <summary>
        /// To Add The Schema Information to Cache.
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="data">data</param>
        public static void AddSchemaInfoToCache(string key, SchemaCollectionStore data)
        {
            // Schema entries slide for 10 minutes and share keys with user details in the same
            // store.
            if (HasUserInfoInCache(key))
            {
                RemoveUserInfoFromCache(key);
            }
            var cacheItem = new CacheItem(key, data);
            var policy = new CacheItemPolicy()
            {
                SlidingExpiration = TimeSpan.FromMinutes(10),
            };
            UserInfoCache.Add(cacheItem, policy);
        }
        #endregion

        #endregion
    }
}
