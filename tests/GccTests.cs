using System;
using System.Diagnostics;
using GCCUI.Classes;
using Grooper;
using Xunit;

namespace GCCUI.Tests
{
    public class GccTests
    {
        public GccTests()
        {
            Sample.NewState();
        }

        [Fact]
        public void StandardOutputStillWritesAfterACapture()
        {
            Console.WriteLine(Utils.GetGccVersion());
        }

        [Fact]
        public void TheLicenseSaysThereIsNone()
        {
            Assert.StartsWith("No Grooper licence is installed on this machine", new License().ConsoleOutput);
        }

        [Fact]
        public void AnUnknownServicePrintsOneLineAndChangesNothing()
        {
            Assert.Equal("There is no service 9." + Environment.NewLine, EmbedGCC.GetConsoleOutput(() => GCC.services.start(9), clearCache: true));
            Assert.Equal(2, Services.GetServices().StoppedCount);
        }

        [Fact]
        public void GccAnswersCommandsOnItsInputAndFailsOnAnUnknownOne()
        {
            Process gcc = Process.Start(new ProcessStartInfo("gcc") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            gcc.StandardInput.Write("utils about\nservices host 1 NoSuchType\nexit\nutils about\n");
            gcc.StandardInput.Close();
            Assert.Equal(new[] { "Version: 0.1 (Grooper stand-in)", "There is no service type NoSuchType." },
                gcc.StandardOutput.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            gcc.WaitForExit();
            Assert.Equal(1, gcc.ExitCode);
        }
    }
}
