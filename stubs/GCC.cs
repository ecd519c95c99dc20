// Stand-in for GCC.exe, the Grooper Command Console (the maker's product, not served by any
// registry): the command groups that GCCUI calls in-process, and the `gcc` program that runs
// one command (`gcc <group> <command> <args>`) or, with no arguments, reads commands from its
// standard input. A failing command prints one line; nothing throws across the console.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Grooper.GlobalCode;
using Npgsql;

namespace Grooper
{
    public static class GCC
    {
        internal const string Version = "0.1 (Grooper stand-in)";
        private static bool Failed;

        public static int Main(string[] args)
        {
            if (args.Length > 0) Run(args);
            else for (string line; (line = Console.ReadLine()) != null && line.Trim() != "exit";)
                Run(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            return Failed ? 1 : 0;
        }

        private static void Run(string[] args)
        {
            var method = args.Length < 2 ? null : typeof(GCC).GetNestedType(args[0])?.GetMethod(args[1]);
            var parameters = method?.GetParameters();
            Try(() =>
            {
                if (method == null || parameters.Length != args.Length - 2)
                    throw new Exception($"Unknown command: {string.Join(" ", args)}");
                method.Invoke(null, parameters.Select((p, i) => Convert.ChangeType(args[i + 2], p.ParameterType)).ToArray());
            });
        }

        private static void Try(Action command)
        {
            try { command(); }
            catch (Exception ex)
            {
                Failed = true;
                Console.WriteLine((ex.InnerException ?? ex).Message.Split('\n')[0]);
            }
        }

        private static void PrintTable(string[] columns, IEnumerable<string[]> rows)
        {
            var lines = new[] { columns }.Concat(rows).ToList();
            int[] widths = columns.Select((c, i) => lines.Max(l => l[i].Length)).ToArray();
            Func<string[], string> format = cells => string.Join("  ", cells.Select((c, i) => c.PadRight(widths[i])));
            Console.WriteLine(format(columns));
            Console.WriteLine(new string('-', format(columns).Length));
            lines.Skip(1).ToList().ForEach(l => Console.WriteLine(format(l)));
        }

        private static T Find<T>(List<T> list, int number, string what)
        {
            if (number < 1 || number > list.Count) throw new Exception($"There is no {what} {number}.");
            return list[number - 1];
        }

        private static void Host(DataSource source, string what)
        {
            new GrooperDb(source).Connect();
            Console.WriteLine($"Hosting {what} on repository {source.RepositoryName}. Kill this process to stop it.");
            Thread.Sleep(Timeout.Infinite);
        }

        public static class utils
        {
            public static void about() => Console.WriteLine($"Version: {Version}");
        }

        public static class license
        {
            public static void view() =>
                Console.WriteLine("No Grooper licence is installed on this machine: this is a stand-in for GCC, which holds none.");
        }

        public static class connections
        {
            public static void list() => Try(() =>
            {
                var config = SystemConfig.Instance;
                PrintTable(new[] { "#", "Repository Name", "Server", "Database", "Status", "Version" },
                    config.DataSources.Select((d, i) => new[] { (i + 1) + (i + 1 == config.Default ? "*" : ""),
                        d.RepositoryName, d.Server, d.Database, GrooperDb.Check(d).ToString(), Version }));
            });

            public static void add(string server, string database, string user, string password) => Try(() =>
            {
                var config = SystemConfig.Instance;
                config.DataSources.Add(new DataSource { Server = server, Database = database, User = user, Password = password });
                config.Save();
                Console.WriteLine($"Added connection {config.DataSources.Count}: {database} on {server}.");
            });
        }

        public static class services
        {
            public static void list() => Try(() =>
            {
                var config = SystemConfig.Instance;
                PrintTable(new[] { "#", "Name", "Status", "Repository Name", "Connection" },
                    config.Services.Select((s, i) => new[] { (i + 1).ToString(), s.Name, StatusOf(s),
                        Find(config.DataSources, s.Connection, "connection").RepositoryName, s.Connection.ToString() }));
            });

            private static string StatusOf(InstalledService service) => DateTime.UtcNow >= service.PendingUntil ? service.Status
                : service.Status == nameof(ServiceControllerStatus.Running) ? nameof(ServiceControllerStatus.StartPending)
                : nameof(ServiceControllerStatus.StopPending);

            public static void start(int number) => Change(number, ServiceControllerStatus.Running);

            public static void stop(int number) => Change(number, ServiceControllerStatus.Stopped);

            private static void Change(int number, ServiceControllerStatus status) => Try(() =>
            {
                var config = SystemConfig.Instance;
                var service = Find(config.Services, number, "service");
                service.Status = status.ToString();
                service.PendingUntil = DateTime.UtcNow.AddSeconds(2);
                config.Save();
                Console.WriteLine($"{service.Name}: {StatusOf(service)}");
            });

            public static void types(int connection) => Try(() =>
            {
                Find(SystemConfig.Instance.DataSources, connection, "connection");
                foreach (Type type in TypeMgr.AllTypes)
                {
                    Console.WriteLine($"Type Name: {type.Name}");
                    Console.WriteLine($"Display Name: {type.GetCustomAttribute<DisplayNameAttribute>().DisplayName}");
                    Console.WriteLine($"Description: {type.GetCustomAttribute<DescriptionAttribute>().Description}");
                    Console.WriteLine();
                }
            });

            public static void host(int connection, string typeName) => Try(() =>
            {
                Type type = TypeMgr.AllTypes.FirstOrDefault(t => t.Name == typeName) ?? throw new Exception($"There is no service type {typeName}.");
                Host(Find(SystemConfig.Instance.DataSources, connection, "connection"), type.Name);
            });

            public static void run(int number) => Try(() =>
            {
                var config = SystemConfig.Instance;
                var service = Find(config.Services, number, "service");
                Host(Find(config.DataSources, service.Connection, "connection"), $"a copy of {service.Name}");
            });
        }

        public static class databases
        {
            public static void list(string server, string user, string password) => Try(() =>
            {
                using (var connection = new NpgsqlConnection(GrooperDb.ConnectionString(server, "postgres", user, password)))
                using (var command = new NpgsqlCommand("SELECT datname FROM pg_database WHERE NOT datistemplate ORDER BY datname", connection))
                {
                    connection.Open();
                    var names = new List<string>();
                    using (var reader = command.ExecuteReader())
                        while (reader.Read()) names.Add(reader.GetString(0));
                    Console.WriteLine($"Databases on {server}:");
                    names.ForEach(Console.WriteLine);
                }
            });
        }
    }
}
