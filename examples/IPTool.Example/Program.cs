using System;
using IPTool.Lib;
using IPTool.Model;

namespace IPTool.Example
{
    /// <summary>
    /// Calls IPTool as a caller would: prints the library's information, applies the command given, lists the adapters
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Usage: IPTool.Example.exe [dhcp ID | static ID IP MASK GATEWAY DNS1 [DNS2]]
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Prints the library's assembly information first, one bar-separated field after
            // another.
            Console.WriteLine(String.Join(" | ", AssemblyLib.AssemblyTitle, AssemblyLib.AssemblyVersion, AssemblyLib.AssemblyDescription,
                AssemblyLib.AssemblyProduct, AssemblyLib.AssemblyCompany, AssemblyLib.AssemblyCopyright));

            NetworkAdapter adapter = new NetworkAdapter();
            // Any other argument list, an empty one included, changes nothing and only lists. A
            // command runs before the listing, so the listing shows its result.
            if (args.Length == 2 && args[0] == "dhcp")
            {
                adapter.IPDynamic(args[1]);
            }
            else if ((args.Length == 6 || args.Length == 7) && args[0] == "static")
            {
                IPInfor info = new IPInfor();
                info.IPAddress = args[2];
                info.IPSubnet = args[3];
                info.DefaultIPGateway = args[4];
                info.DNS1 = args[5];
                // With six arguments DNS2 is empty, and SetIP then sets DNS1 as the only server.
                info.DNS2 = args.Length == 7 ? args[6] : "";
                adapter.SetIP(info, args[1]);
            }

            foreach (IPInfor network in adapter.GetNetworks())
            {
                Console.WriteLine(Serialization.Serialize(network));
            }
        }
    }
}
