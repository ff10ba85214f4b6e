using IPTool.Lib;
using Xunit;

namespace IPTool.Tests
{
    public class AssemblyLibTests
    {
        [Fact]
        public void GivesTheValuesThatTheProjectSets()
        {
            Assert.Equal("IPTool", AssemblyLib.AssemblyTitle);
            Assert.Equal("1.2", AssemblyLib.AssemblyVersion);
            Assert.Equal("Reads and changes the IP settings of network adapters through WMI", AssemblyLib.AssemblyDescription);
            Assert.Equal("IPTool", AssemblyLib.AssemblyProduct);
            Assert.Equal("IPTool", AssemblyLib.AssemblyCompany);
            Assert.Equal("Copyright © IPTool 2026", AssemblyLib.AssemblyCopyright);
        }
    }
}
