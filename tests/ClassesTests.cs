using System;
using System.ServiceProcess;
using GCCUI.Classes;
using Xunit;

namespace GCCUI.Tests
{
    public class ClassesTests
    {
        /// <summary>
        /// xUnit runs this constructor before every test, giving each one a fresh state.
        /// </summary>
        public ClassesTests()
        {
            Sample.NewState();
        }

        [Fact]
        public void StandardOutputStillWritesAfterACapture()
        {
            // This test has no assertion: it fails only if writing to the console throws after
            // GetGccVersion has run.
            Console.WriteLine(Utils.GetGccVersion());
        }

        [Fact]
        public void TheLicenseSaysThereIsNone()
        {
            Assert.StartsWith("No Grooper licence is installed on this machine", new License().ConsoleOutput);
        }

        [Fact]
        public void ServicesSkipTextBeforeTheHeaderAndNoHeaderMeansNone()
        {
            Service service = Assert.Single(new Services(
                "Welcome to GCC\n#  Name  Status   Repository Name  Connection\n---\n1  AP    Running  grooper_test     2\n"));
            Assert.Equal(1, service.Number);
            Assert.Equal("AP", service.Name);
            Assert.Equal(ServiceControllerStatus.Running, service.Status);
            Assert.Equal("grooper_test", service.RepositoryName);
            Assert.Equal(2, service.Connection);
            Assert.Empty(new Services("There is no connection 1."));
        }
    }
}
