/*
 * Checks Serialization both ways: every IPInfor field survives a trip to text and back, and text
 * that isn't XML gives null instead of an exception.
 */
using IPTool.Lib;
using IPTool.Model;
using Xunit;

namespace IPTool.Tests
{
    public class SerializationTests
    {
        [Fact]
        public void Deserialize_OfSerialize_GivesTheSameObject()
        {
            IPInfor info = new IPInfor();
            info.Name = "Adapter";
            info.ID = "{1}";
            info.IPAddress = "198.51.100.7";
            info.IPSubnet = "255.255.255.0";
            info.DHCPServer = "198.51.100.2";
            info.DefaultIPGateway = "198.51.100.1";
            info.DNS1 = "198.51.100.53";
            info.DNS2 = "198.51.100.54";
            info.DHCPEnabled = true;

            // Strict mode also fails when either object has a member the other lacks.
            Assert.Equivalent(info, Serialization.Deserialize<IPInfor>(Serialization.Serialize(info)), true);
        }

        [Fact]
        public void Deserialize_OfTextThatIsNotXml_GivesNull()
        {
            Assert.Null(Serialization.Deserialize<IPInfor>("not xml"));
        }
    }
}
