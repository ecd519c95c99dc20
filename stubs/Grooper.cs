// Stand-in for Grooper.dll, the maker's product (not served by any registry): only the
// members that GCCUI calls. Its state (connections, default, services) is one JSON file
// named by the environment variable GCC_STATE; repositories live in PostgreSQL.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using Newtonsoft.Json;
using Npgsql;

namespace Grooper
{
    public class DataSource
    {
        public string Server, Database, User, Password;
        [JsonIgnore] public string RepositoryName => Database;
    }

    public class SystemConfig
    {
        private static SystemConfig _Instance;
        public static SystemConfig Instance
        {
            get { return _Instance ?? (_Instance = JsonConvert.DeserializeObject<SystemConfig>(File.ReadAllText(Path))); }
            set { _Instance = value; }
        }
        private static string Path => Environment.GetEnvironmentVariable("GCC_STATE");

        public int Default;
        public List<DataSource> DataSources = new List<DataSource>();
        [JsonProperty] internal List<InstalledService> Services = new List<InstalledService>();

        internal void Save() => File.WriteAllText(Path, JsonConvert.SerializeObject(this, Formatting.Indented));
    }

    internal class InstalledService
    {
        public string Name, Type, Status;
        public int Connection;
        public DateTime PendingUntil;
    }

    public class GrooperDb
    {
        public enum DatabaseStatus { Unknown, Online, Offline }

        private readonly NpgsqlConnection Connection;

        public GrooperDb(DataSource source)
        {
            Connection = new NpgsqlConnection(ConnectionString(source.Server, source.Database, source.User, source.Password));
        }

        internal static string ConnectionString(string server, string database, string user, string password) =>
            $"Host={server};Database={database};Username={user};Password={password};Timeout=5;Pooling=false";

        public ConnectionState State => Connection.State;

        public void Connect() => Connection.Open();

        internal static DatabaseStatus Check(DataSource source)
        {
            try
            {
                var db = new GrooperDb(source);
                db.Connect();
                db.Connection.Close();
                return DatabaseStatus.Online;
            }
            catch (Exception)
            {
                return DatabaseStatus.Offline;
            }
        }
    }
}

namespace Grooper.GlobalCode
{
    public static class TypeMgr
    {
        public static IEnumerable<Type> AllTypes => new[] { typeof(Services.ActivityProcessing), typeof(Services.ImportWatcher) };
    }
}

namespace Grooper.Services
{
    [DisplayName("Activity Processing"), Description("Processes the tasks of batch activities.")]
    public class ActivityProcessing { }

    [DisplayName("Import Watcher"), Description("Watches a folder and imports new files as batches.")]
    public class ImportWatcher { }
}
