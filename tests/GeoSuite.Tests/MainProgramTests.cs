using System;
using System.IO;
using System.Linq;
using dortavel.geodesy.geosuite.SingleInstancing;
using Xunit;

namespace GeoSuite.Tests
{
    /// <summary>The start of the main program (003): one instance per user, later starts hand their files over.</summary>
    public class MainProgramTests
    {
        [Fact]
        public void LaterStartHandsItsArgumentsToTheRunningInstance()
        {
            string name = "GeoSuite.Tests." + Guid.NewGuid();
            string[] received = null;
            Assert.True(ApplicationInstanceManager.CreateSingleInstance(name, (sender, e) => received = e.CommandLineArgs));

            Assert.False(ApplicationInstanceManager.CreateSingleInstance(name, (sender, e) => { }));
            string[] args = Environment.GetCommandLineArgs().Skip(1).ToArray();
            Assert.Equal(args.Length, received.Length);
            // File names arrive with their full paths.
            for (int i = 0; i < args.Length; i++)
                Assert.Equal(File.Exists(args[i]) ? Path.GetFullPath(args[i]) : args[i], received[i]);
        }
    }
}
