/*
 * Tests NetworkAdapter by round trip: a change made through SetIP or IPDynamic is read back with
 * GetNetworks and found by adapter ID. All change tests share the first adapter of the starting
 * listing, so each one sets up the state it needs instead of relying on the order the tests run
 * in.
 */
using System.Collections.Generic;
using IPTool.Lib;
using IPTool.Model;
using Xunit;

namespace IPTool.Tests
{
    public class NetworkAdapterTests
    {
        // Taken before any test here changes an adapter (off Windows the changes last for the process)
        private static readonly List<IPInfor> FirstListing;

        static NetworkAdapterTests()
        {
            FirstListing = new NetworkAdapter().GetNetworks();
        }

        private static IPInfor Find(string id)
        {
            return new NetworkAdapter().GetNetworks().Find(n => n.ID == id);
        }

        private static IPInfor StaticInfo(string dns2)
        {
            IPInfor info = new IPInfor();
            info.IPAddress = "198.51.100.7";
            info.IPSubnet = "255.255.255.128";
            info.DefaultIPGateway = "198.51.100.1";
            info.DNS1 = "198.51.100.53";
            info.DNS2 = dns2;
            return info;
        }

        [Fact]
        public void GetNetworks_ListsAdaptersWithAddressAndMask()
        {
            // Expects a loopback adapter in the listing; the starting listing is used because the
            // change tests may overwrite that adapter.
            Assert.Contains(FirstListing, n => n.IPAddress == "127.0.0.1" && n.IPSubnet == "255.0.0.0");
        }

        [Fact]
        public void SetIP_SetsAddressMaskGatewayAndBothDnsServers()
        {
            string id = FirstListing[0].ID;
            new NetworkAdapter().SetIP(StaticInfo("198.51.100.54"), id);

            IPInfor after = Find(id);
            Assert.Equal("198.51.100.7", after.IPAddress);
            Assert.Equal("255.255.255.128", after.IPSubnet);
            Assert.Equal("198.51.100.1", after.DefaultIPGateway);
            Assert.Equal("198.51.100.53", after.DNS1);
            Assert.Equal("198.51.100.54", after.DNS2);
            Assert.False(after.DHCPEnabled);
        }

        [Fact]
        public void SetIP_WithDns2Empty_SetsDns1Alone()
        {
            string id = FirstListing[0].ID;
            new NetworkAdapter().SetIP(StaticInfo("198.51.100.54"), id);
            // Setting two servers first shows that an empty DNS2 clears the earlier second server
            // rather than leaving it in place.
            new NetworkAdapter().SetIP(StaticInfo(""), id);

            IPInfor after = Find(id);
            Assert.Equal("198.51.100.53", after.DNS1);
            Assert.Equal("", after.DNS2);
        }

        [Fact]
        public void IPDynamic_TurnsDhcpOn()
        {
            string id = FirstListing[0].ID;
            // Going static first means DHCPEnabled can only be true through IPDynamic, whatever
            // the adapter started with.
            new NetworkAdapter().SetIP(StaticInfo(""), id);
            new NetworkAdapter().IPDynamic(id);

            Assert.True(Find(id).DHCPEnabled);
        }

        [Fact]
        public void GetErrorMsg_GivesTheTextOfACodeInItsTable_ElseTheNumber()
        {
            NetworkAdapter adapter = new NetworkAdapter();
            Assert.Equal("不正确的IP地址", adapter.GetErrorMsg(70));
            // A code missing from the table comes back as its digits.
            Assert.Equal("1", adapter.GetErrorMsg(1));
        }
    }
}
