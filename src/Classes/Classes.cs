using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Grooper;
using Grooper.GlobalCode;
using Grooper.Services;
using Newtonsoft.Json;

namespace GCCUI.Classes
{
    /// <summary>
    /// One row of the connections list output; every field is fixed at construction.
    /// </summary>
    class Connection
    {
        //Properties
        public readonly bool IsDefault;
        public readonly int Number;
        public readonly string RepositoryName;
        public readonly string Server;
        public readonly string Database;
        public readonly GrooperDb.DatabaseStatus Status;
        public readonly string Version;

        //Constructors
        public Connection(bool isDefault, int number, string repositoryName, string server, string database,
            string status, string version)
        {
            IsDefault = isDefault;
            Number = number;
            RepositoryName = repositoryName;
            Server = server;
            Database = database;
            // If the status text names no enum member, Status keeps the enum's default value and
            // no exception is thrown.
            Enum.TryParse(status, out Status);
            Version = version;
        }

        //Methods
        public override string ToString()
        {
            return RepositoryName;
        }
    }
    class Connections : List<Connection>
    {
        private readonly string ConsoleOutput;

        /// <summary>
        /// Runs the connections list command with the config cache cleared, so the rows reflect
        /// current settings, then parses them.
        /// </summary>
        public Connections()
        {
            ConsoleOutput = EmbedGCC.GetConsoleOutput(GCC.connections.list, clearCache: true);
            ParseConnections();
        }

        public Connection GetConnection(int number)
        {
            return this.FirstOrDefault(x => x.Number == number);
        }

        /// <summary>
        /// Parses the text of number on every comparison, so a non-numeric value throws
        /// FormatException. On an empty list nothing is parsed and null is returned.
        /// </summary>
        public Connection GetConnection(object number)
        {
            return this.FirstOrDefault(x => x.Number == Int32.Parse(number.ToString()));
        }

        public Connection GetConnection(string repositoryName)
        {
            return this.FirstOrDefault(x => x.RepositoryName == repositoryName);
        }

        /// <summary>
        /// Reads a fixed-width table. Column starts come from where each header name sits in the
        /// header line, and every data row is cut at those offsets. Each header name must be
        /// present, and each data row must reach the last column start, or Substring throws.
        /// </summary>
        private void ParseConnections()
        {
            List<string> columns = new List<string>() { "#", "Repository Name", "Server", "Database", "Status", "Version" };
            List<int> positions = new List<int>();

            //Removes text before column headers.
            var lines = ConsoleOutput.Replace("\r", string.Empty).Split('\n').ToList();
            // The first line whose trimmed text starts with "#" is taken as the header.
            // FirstOrDefault over int? yields null when there is none.
            int? hashIndex = lines.Where(line => line.Trim().StartsWith("#")).Select(line => (int?)lines.IndexOf(line)).FirstOrDefault();
            if (hashIndex == null) return; //<--- NO CONNECTIONS!
            if (hashIndex > 0) lines.RemoveRange(0, (int)hashIndex);

            //Gets spacing of columns.
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i];
                if (!String.IsNullOrEmpty(line))
                {
                    switch (i)
                    {
                        case 0:
                            positions.Add(line.IndexOf(columns[0]));
                            positions.Add(line.IndexOf(columns[1]));
                            positions.Add(line.IndexOf(columns[2]));
                            positions.Add(line.IndexOf(columns[3]));
                            positions.Add(line.IndexOf(columns[4]));
                            positions.Add(line.IndexOf(columns[5]));
                            break;
                        // The line right after the header is skipped and never parsed as a row.
                        case 1:
                            continue;
                        default:
                            // A '*' anywhere in the "#" column marks the default connection.
                            bool isDefault = line.Substring(positions[0], positions[1] - positions[0]).Contains('*');
                            // Numbers follow line position, not the printed "#" value. The first
                            // row (i = 2) becomes 1 and the next becomes 2. Blank lines are
                            // skipped but still advance i, so a blank line between rows shifts
                            // later numbers.
                            int number = (i - 1);
                            string repositoryName = line.Substring(positions[1], positions[2] - positions[1]).Trim();
                            string server = line.Substring(positions[2], positions[3] - positions[2]).Trim();
                            string database = line.Substring(positions[3], positions[4] - positions[3]).Trim();
                            string status = line.Substring(positions[4], positions[5] - positions[4]).Trim();
                            // The last column has no end offset, so it runs to the end of the
                            // line.
                            string version = line.Substring(positions[5]).Trim();

                            //Add the connection (service) to the Connections (List)
                            Connection connection = new Connection(isDefault, number, repositoryName, server, database, status, version);
                            this.Add(connection);
                            break;
                    }
                }
            }
        }
    }
    class Databases
    {
        public static List<string> GetDatabases(string serverName, string user, string password)
        {
            StringBuilder console = new StringBuilder();
            TextWriter standardOut = Console.Out;
            using (var consoleOut = new StringWriter(console))
            {
                Console.SetOut(consoleOut);
                GCC.databases.list(serverName, user, password);
                Console.SetOut(standardOut);
            }
            return ParseDatabases(console.ToString());
        }

        /// <summary>
        /// Treats each non-empty line as a database name after dropping the first one. Output with
        /// no lines makes RemoveAt throw.
        /// </summary>
        private static List<string> ParseDatabases(string consoleOutput)
        {
            List<string> lines = consoleOutput.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList();
            lines.RemoveAt(0);
            return lines;
        }
    }
    /// <summary>
    /// Wraps console capture and the Win32 calls used to host a console window inside a form.
    /// </summary>
    static class EmbedGCC
    {
        //https://www.codeproject.com/Articles/9764/Process-Handling-and-Redirection-Using-C
        //https://stackoverflow.com/questions/37274520/winforms-c-sharp-embed-dos-console-to-my-window
        //https://stackoverflow.com/questions/1888863/how-to-get-main-window-handle-from-process-id
        const uint WM_CHAR = 0x0102;
        const int VK_RETURN = 0x0D;
        const int GWL_STYLE = -16;
        const int WS_CHILD = 0x40000000;
        const int WS_VISIBLE = 0x10000000;

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern bool IsWindow(IntPtr hWnd);
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr SetActiveWindow(IntPtr hWnd);
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong);
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Console.Out is process-wide. Anything any thread writes while the command runs ends up
        /// in the returned text, and nothing reaches the real console meanwhile.
        /// </summary>
        public static string GetConsoleOutput(Action command, bool clearCache)
        {
            if (clearCache) SystemConfig.Instance = null; //Forces a cache refresh.
            StringBuilder console = new StringBuilder();
            TextWriter standardOut = Console.Out;
            using (var consoleOut = new StringWriter(console))
            {
                Console.SetOut(consoleOut);
                command.Invoke();
                Console.SetOut(standardOut);
            }
            return console.ToString();
        }

        /// <summary>
        /// Types input into the window one WM_CHAR at a time and ends with Enter. SendMessage waits
        /// for the window to handle each message, and the 10 ms pauses add to that, so "list" takes
        /// five messages and at least 50 ms.
        /// </summary>
        public static void SendCommand(IntPtr handle, string input)
        {
            foreach (char character in input)
            {
                SendMessage(handle, WM_CHAR, (IntPtr)character, IntPtr.Zero);
                Thread.Sleep(10);
            }
            SendMessage(handle, WM_CHAR, (IntPtr)VK_RETURN, IntPtr.Zero);
            Thread.Sleep(10);
        }

        public static bool SetForeground(IntPtr handle)
        {
            return SetForegroundWindow(handle);
        }

        public static IntPtr SetActive(IntPtr handle)
        {
            return SetActiveWindow(handle);
        }

        public static IntPtr SetParent(IntPtr handle, Control parent)
        {
            return SetParent(handle, parent.Handle);
        }

        /// <summary>
        /// Replaces the whole window style with child and visible only. This drops the caption and
        /// border, so the window fits inside the parent set by SetParent.
        /// </summary>
        public static int SetWindowLong(IntPtr handle)
        {
            return SetWindowLong(handle, GWL_STYLE, (IntPtr)(WS_CHILD | WS_VISIBLE));
        }

        public static bool MoveWindow(IntPtr handle, int x, int y, int width, int height)
        {
            return MoveWindow(handle, x, y, width, height, true);
        }
    }
    /// <summary>
    /// A gcc process started from this UI, listed alongside the services.
    /// </summary>
    class HostedService : Service
    {
        public readonly Process Process;
        public readonly Type Type;
        public readonly dynamic Settings;

        internal const string ServiceName = "Hosted Service";

        /// <summary>
        /// Status is always reported as Running, whatever the process is doing. Type is null when
        /// no loaded type has that name.
        /// </summary>
        public HostedService(int number, Process process, Connection connection, string typeName, string settingsJson = "{}")
            : base(number, $"{ServiceName} ({ typeName })", ServiceControllerStatus.Running.ToString(), connection.RepositoryName, connection.Number)
        {
            Process = process;
            Type = GetType(typeName);
            Settings = JsonConvert.DeserializeObject(settingsJson, Type);
        }

        public HostedService(int number, Process process, Service service)
            : base(number, $"{ServiceName} (Copy of { service.Name })", ServiceControllerStatus.Running.ToString(), service.RepositoryName, service.Connection)
        {
            Process = process;
            Type = typeof(HostedService);
            // Here Settings is the plain string "{}", not a deserialized object.
            Settings = "{}";
        }
    }
    class HostedServices : List<HostedService>
    {
        /// <summary>
        /// Starts at 0 and is decremented before use, so numbers go -1, -2, ... and are never
        /// reused. Being negative, they cannot collide with the listed services, which are numbered
        /// from 1.
        /// </summary>
        private int HostedServiceNumber;

        public void Add(Process process, Connection connection, string typeName, string settings = "")
        {
            Add(new HostedService(--HostedServiceNumber, process, connection, typeName, settings));
        }

        public void Add(Process process, Service service)
        {
            Add(new HostedService(--HostedServiceNumber, process, service));
        }

        public HostedService GetService(int number)
        {
            return this.FirstOrDefault(x => x.Number == number);
        }

        public HostedService GetService(object number)
        {
            return this.FirstOrDefault(x => x.Number == Int32.Parse(number.ToString()));
        }

        /// <summary>
        /// Unknown numbers are ignored. The entry is removed even when killing fails, such as when
        /// the process has already exited.
        /// </summary>
        public void Kill(int number)
        {
            HostedService service = this.Where(x => x.Number == number).FirstOrDefault();
            if (service == null) return;

            Process process = service.Process;
            try
            {
                process.Kill();
                process.WaitForExit();
                process.Dispose();
            }
            catch
            {
                //process has been killed.
            }
            Remove(service);
        }
        public void KillAll()
        {
            // This is a deferred query over this list, and it is fully enumerated before Clear
            // runs.
            IEnumerable<Process> processes = this.Select(s => s.Process);
            foreach (Process process in processes)
            {
                try
                {
                    process.Kill();
                    process.WaitForExit();
                    process.Dispose();
                }
                catch
                {
                    //Process has been killed.
                }
            }
            this.Clear();
        }

        /// <summary>
        /// Starts "gcc" with the given arguments and returns it running; the caller owns the
        /// Process.
        /// </summary>
        public static Process New(string command)
        {
            Process process = new Process()
            {
                StartInfo =
                {
                    FileName = "gcc",
                    Arguments = command,
                    WindowStyle = ProcessWindowStyle.Minimized
                }
            };
            process.Start();
            return process;
        }
    }
    class License
    {
        public readonly string ConsoleOutput;
        public License()
        {
            // Passes clearCache false, so the cached system configuration is reused.
            ConsoleOutput = EmbedGCC.GetConsoleOutput(GCC.license.view, false);
        }
    }
    class Service
    {
        public readonly int Number;
        public readonly string Name;
        public readonly ServiceControllerStatus Status;
        public readonly string RepositoryName;
        public readonly int Connection;
        private static GrooperDb _Database;
        private static string _DatabaseRepositoryName;

        public Service(int number, string name, string status, string repositoryName, int connection)
        {
            // Constructing any Service drops the shared database, so the next GetDatabase call
            // creates a new GrooperDb.
            _Database = null;
            Number = number;
            Name = name;
            Enum.TryParse(status, out Status);
            RepositoryName = repositoryName;
            Connection = connection;
        }
        /// <summary>
        /// Keeps one GrooperDb for the most recently requested repository. Asking for another name
        /// replaces it, and a connection not in the Open state is reconnected.
        /// </summary>
        public static GrooperDb GetDatabase(string repositoryName)
        {
            if (_Database == null || _DatabaseRepositoryName != repositoryName)
            {
                _Database = new GrooperDb(GetRepository(repositoryName));
                _DatabaseRepositoryName = repositoryName;
            }
            if (_Database.State != ConnectionState.Open)
            {
                _Database.Connect();
            }
            return _Database;
        }
        public static DataSource GetRepository(string repositoryName)
        {
            // Null when no configured data source has this repository name.
            return SystemConfig.Instance.DataSources.FirstOrDefault(x => x.RepositoryName == repositoryName);
        }
        public static Type GetType(string typeName)
        {
            return TypeMgr.AllTypes.FirstOrDefault(x => x.Name == typeName);
        }

        public override string ToString()
        {
            return Name;
        }
    }
    class Services : List<Service>
    {
        public readonly string ConsoleOutput;

        public Services()
        {
        }

        public Services(string consoleOutput)
        {
            ConsoleOutput = consoleOutput;
            ParseServices();
        }

        public static Services GetServices()
        {
            return new Services(EmbedGCC.GetConsoleOutput(GCC.services.list, clearCache: true));
        }

        public Service GetService(int number)
        {
            return this.FirstOrDefault(x => x.Number == number);
        }

        public Service GetService(object number)
        {
            return this.FirstOrDefault(x => x.Number == Int32.Parse(number.ToString()));
        }
        public Service GetService(string name)
        {
            return this.FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// Uses the same fixed-width layout and numbering rules as the connections list. The
        /// Connection column runs to the end of the line and must be an integer, or Int32.Parse
        /// throws.
        /// </summary>
        private void ParseServices()
        {
            List<string> columns = new List<string>() { "#", "Name", "Status", "Repository Name", "Connection" };
            List<int> positions = new List<int>();

            //Removes text before column headers.
            var lines = ConsoleOutput.Replace("\r", string.Empty).Split('\n').ToList();
            int? hashIndex = lines.Where(line => line.Trim().StartsWith("#")).Select(line => (int?)lines.IndexOf(line)).FirstOrDefault();
            if (hashIndex == null) return; //<--- NO SERVICES!
            if (hashIndex > 0) lines.RemoveRange(0, (int)hashIndex);

            //Get column spacing.
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i];
                if (!String.IsNullOrEmpty(line))
                {
                    switch (i)
                    {
                        case 0:
                            positions.Add(line.IndexOf(columns[0]));
                            positions.Add(line.IndexOf(columns[1]));
                            positions.Add(line.IndexOf(columns[2]));
                            positions.Add(line.IndexOf(columns[3]));
                            positions.Add(line.IndexOf(columns[4]));
                            break;
                        case 1:
                            continue;
                        default:
                            int number = i - 1;
                            string name = line.Substring(positions[1], positions[2] - positions[1]).Trim();
                            string status = line.Substring(positions[2], positions[3] - positions[2]).Trim();
                            string repositoryName = line.Substring(positions[3], positions[4] - positions[3]).Trim();
                            int connection = Int32.Parse(line.Substring(positions[4]).Trim());

                            //Add the service to the Services (List)
                            Service service = new Service(number, name, status, repositoryName, connection);
                            this.Add(service);
                            break;
                    }
                }
            }
        }

        public static bool IsActivityProcessing(string typeName)
        {
            Type type = TypeMgr.AllTypes.FirstOrDefault(t => t.Name == typeName);
            if (type == null)
            {
                return false;
            }
            Type activityProcessing = typeof(ActivityProcessing);
            return (type == activityProcessing || type.IsSubclassOf(activityProcessing));
        }

        /// <summary>
        /// Polls once a second, first after a one-second wait, until no service is pending or the
        /// timeout passes; 30 seconds allows up to 30 polls. Timing out ends silently without an
        /// exception.
        /// </summary>
        public static async Task AwaitRefresh(int secondsTimeout = 30)
        {
            int msTimeout = secondsTimeout * 1000;
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Restart();
            while (stopwatch.ElapsedMilliseconds < msTimeout)
            {
                await Task.Delay(1000);
                // Each check reruns the services list command and clears the config cache.
                if (StatusesPending == 0) break;
            }
            stopwatch.Stop();
        }

        public int RunningCount
        {
            get
            {
                return this.Where(x => x.Status == ServiceControllerStatus.Running).Count();
            }
        }
        public int StoppedCount
        {
            get
            {
                return this.Where(x => x.Status == ServiceControllerStatus.Stopped).Count();
            }
        }
        public int PausedCount
        {
            get
            {
                return this.Where(x => x.Status == ServiceControllerStatus.Paused).Count();
            }
        }
        public int PendingCount
        {
            get
            {
                // Matches StartPending, StopPending, ContinuePending and PausePending. A status
                // that failed to parse stays 0, prints as "0" and falls in none of these counts.
                return this.Where(x => x.Status.ToString().ToLower().Contains("pending")).Count();
            }
        }
        /// <summary>
        /// Builds a fresh list on every read instead of using this instance.
        /// </summary>
        public static int StatusesPending
        {
            get
            {
                var services = Services.GetServices();
                return services.Where(x => x.Status.ToString().ToLower().Contains("pending")).Count();
            }
        }
    }
    class ServiceType
    {
        public string TypeName;
        public string DisplayName;
        public string Description;

        public ServiceType()
        {
        }

        public ServiceType(string typeName, string displayName, string description)
        {
            TypeName = typeName;
            DisplayName = displayName;
            Description = description;
        }

        public override string ToString()
        {
            return TypeName;
        }
    }
    class ServiceTypes : List<ServiceType>
    {
        private readonly string ConsoleOutput;

        public ServiceTypes(Connection connection)
        {
            StringBuilder console = new StringBuilder();
            TextWriter standardOut = Console.Out;
            using (var consoleOut = new StringWriter(console))
            {
                Console.SetOut(consoleOut);
                GCC.services.types(connection.Number);
                Console.SetOut(standardOut);
            }
            ConsoleOutput = console.ToString();
            ParseServiceTypes();
        }

        public static Services GetServices()
        {
            return new Services(EmbedGCC.GetConsoleOutput(GCC.services.list, clearCache: true));
        }

        /// <summary>
        /// Blocks start with "Type Name". A block is added when the next one starts, and the last
        /// one after the loop. A "Display Name" or "Description" line before the first "Type Name"
        /// throws NullReferenceException.
        /// </summary>
        private void ParseServiceTypes()
        {
            ServiceType lastType = null;

            foreach (string line in ConsoleOutput.Split('\n'))
            {
                if (String.IsNullOrEmpty(line.Trim())) continue; //Skip empty lines.

                // Keeps the text after the first colon. A line with no colon keeps all of it,
                // since IndexOf gives -1 and Remove then removes nothing. Trim also strips the
                // '\r' left by splitting on '\n'.
                string value = line.Remove(0, line.IndexOf(':') + 1).Trim();

                if (line.StartsWith("Type Name"))
                {
                    if (lastType != null)
                    {
                        this.Add(lastType);
                    }
                    lastType = new ServiceType() { TypeName = value };
                }
                else if (line.StartsWith("Display Name"))
                {
                    lastType.DisplayName = value;
                }
                else if (line.StartsWith("Description"))
                {
                    lastType.Description = value;
                }
            }
            if (lastType != null)
            {
                this.Add(lastType);
            }
        }
    }
    class Utils
    {
        public static string GetGccVersion(int msDelay = 100)
        {
            Thread.Sleep(msDelay); //Client dll needs time to reconfigure settings.
            // Takes the first output line and keeps the text after its first colon, so "Label:
            // value" gives "value".
            string version = EmbedGCC.GetConsoleOutput(GCC.utils.about, clearCache: true).Split('\n')[0];
            return version.Remove(0, version.IndexOf(':') + 1).Trim();
        }
    }
}
