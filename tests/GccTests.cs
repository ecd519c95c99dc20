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
        public void GccPrintsOneLineAndFailsOnAnUnknownType()
        {
            Process gcc = Process.Start(new ProcessStartInfo("gcc", "services host 1 NoSuchType") { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.Equal("There is no service type NoSuchType." + Environment.NewLine, gcc.StandardOutput.ReadToEnd());
            gcc.WaitForExit();
            Assert.Equal(1, gcc.ExitCode);
        }
    }
}
