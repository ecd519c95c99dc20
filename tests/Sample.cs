using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Grooper;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GCCUI.Tests
{
    /// <summary>Gives a test its own copy of the stand-in's sample state, with the stand-in gcc first on PATH.</summary>
    static class Sample
    {
        static readonly string Stubs = FindStubs(AppDomain.CurrentDomain.BaseDirectory);

        static Sample()
        {
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Stubs, "bin") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// Walks up from the output folder; with no "stubs" folder anywhere above, the root yields
        /// null and Path.Combine throws.
        /// </summary>
        static string FindStubs(string folder) =>
            Directory.Exists(Path.Combine(folder, "stubs")) ? Path.Combine(folder, "stubs") : FindStubs(Path.GetDirectoryName(folder));

        public static string NewState()
        {
            string path = Path.GetTempFileName();
            // Overwrite is required because GetTempFileName has already created the file.
            File.Copy(Path.Combine(Stubs, "sample-state.json"), path, true);
            Environment.SetEnvironmentVariable("GCC_STATE", path);
            SystemConfig.Instance = null;
            return path;
        }

        /// <summary>Runs the window's message loop, as the program does, until the task ends.</summary>
        public static void Pump(Task task)
        {
            while (!task.IsCompleted) Application.DoEvents();
            // Rethrows the task's exception unwrapped, not as an AggregateException.
            task.GetAwaiter().GetResult();
        }
    }
}
