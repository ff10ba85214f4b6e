// Stand-in for Windows' WMI (System.Management) on machines that have none.
// It serves Win32_NetworkAdapterConfiguration from this machine's network interfaces, read once per process;
// what its methods set lasts for the process and never touches the machine's real settings.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace System.Management
{
    /// <summary>
    /// Options of InvokeMethod; the stand-in has none
    /// </summary>
    public class InvokeMethodOptions
    {
    }

    /// <summary>
    /// A WMI class, whose instances GetInstances gives
    /// </summary>
    public class ManagementClass
    {
        private static readonly List<ManagementObject> AdapterConfigurations = ReadAdapterConfigurations();
        private string _Path;

        /// <summary>
        /// The WMI class of that name
        /// </summary>
        public ManagementClass(string path)
        {
            _Path = path;
        }

        /// <summary>
        /// The instances of the class
        /// </summary>
        public ManagementObjectCollection GetInstances()
        {
            if (_Path != "Win32_NetworkAdapterConfiguration")
            {
                throw new NotSupportedException("The stand-in serves only Win32_NetworkAdapterConfiguration, not " + _Path);
            }
            return new ManagementObjectCollection(AdapterConfigurations);
        }

        private static List<ManagementObject> ReadAdapterConfigurations()
        {
            List<ManagementObject> configurations = new List<ManagementObject>();
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                IPInterfaceProperties properties = nic.GetIPProperties();
                UnicastIPAddressInformation[] addresses = properties.UnicastAddresses.Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork).ToArray();
                ManagementObject mo = new ManagementObject();
                mo["SettingID"] = nic.Id;
                mo["Caption"] = nic.Description;
                mo["IPEnabled"] = addresses.Length > 0;
                mo["IPAddress"] = addresses.Select(a => a.Address.ToString()).ToArray();
                mo["IPSubnet"] = addresses.Select(a => a.IPv4Mask.ToString()).ToArray();
                mo["DefaultIPGateway"] = IPv4Strings(properties.GatewayAddresses.Select(g => g.Address));
                mo["DNSServerSearchOrder"] = IPv4Strings(properties.DnsAddresses);
                mo["DHCPEnabled"] = addresses.Length > 0 && properties.GetIPv4Properties().IsDhcpEnabled;
                mo["DHCPServer"] = IPv4Strings(properties.DhcpServerAddresses)?.First();
                configurations.Add(mo);
            }
            return configurations;
        }

        private static string[] IPv4Strings(IEnumerable<IPAddress> addresses)
        {
            string[] strings = addresses.Where(a => a.AddressFamily == AddressFamily.InterNetwork).Select(a => a.ToString()).ToArray();
            return strings.Length > 0 ? strings : null;
        }
    }

    /// <summary>
    /// The instances that GetInstances gives
    /// </summary>
    public class ManagementObjectCollection : ReadOnlyCollection<ManagementObject>
    {
        /// <summary>
        /// A collection of these instances
        /// </summary>
        public ManagementObjectCollection(IList<ManagementObject> instances) : base(instances)
        {
        }
    }

    /// <summary>
    /// A WMI object: named values, names matched without regard to case
    /// </summary>
    public class ManagementBaseObject
    {
        private Dictionary<string, object> _Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The value of that name, null where none was set
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                object value;
                // An unknown name gives null in this stub, unlike System.Management, which throws
                // ManagementException.
                _Values.TryGetValue(propertyName, out value);
                return value;
            }
            set { _Values[propertyName] = value; }
        }

        /// <summary>
        /// The values, by name
        /// </summary>
        public PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(this); }
        }
    }

    /// <summary>
    /// The values of a WMI object, by name
    /// </summary>
    public class PropertyDataCollection
    {
        private ManagementBaseObject _Owner;

        internal PropertyDataCollection(ManagementBaseObject owner)
        {
            _Owner = owner;
        }

        /// <summary>
        /// The value of that name
        /// </summary>
        public PropertyData this[string propertyName]
        {
            get { return new PropertyData(_Owner[propertyName]); }
        }
    }

    /// <summary>
    /// One value of a WMI object
    /// </summary>
    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        /// <summary>
        /// The value
        /// </summary>
        public object Value { get; private set; }
    }

    /// <summary>
    /// An instance of Win32_NetworkAdapterConfiguration, with its methods
    /// </summary>
    public class ManagementObject : ManagementBaseObject
    {
        /// <summary>
        /// An empty object for the in-parameters of that method
        /// </summary>
        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            // This stub gives an empty object that takes any name. System.Management gives the
            // method's declared parameters and throws on setting one it lacks.
            return new ManagementBaseObject();
        }

        /// <summary>
        /// Runs the method; the result's ReturnValue is 0, or the fault's code: 70 bad IP address, 66 bad gateway
        /// </summary>
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            // The options argument is ignored in this stub, while System.Management passes it on
            // with the call.
            uint code = 0;
            if (methodName == "EnableDHCP")
            {
                this["DHCPEnabled"] = true;
            }
            else if (methodName == "EnableStatic")
            {
                code = Store(inParameters, 70, "IPAddress", "IPAddress", "SubnetMask", "IPSubnet");
                if (code == 0)
                {
                    this["DHCPEnabled"] = false;
                }
            }
            else if (methodName == "SetGateways")
            {
                code = Store(inParameters, 66, "DefaultIPGateway", "DefaultIPGateway");
                if (code == 0)
                {
                    this["GatewayCostMetric"] = inParameters["GatewayCostMetric"];
                }
            }
            else if (methodName == "SetDNSServerSearchOrder")
            {
                code = Store(inParameters, 70, "DNSServerSearchOrder", "DNSServerSearchOrder");
            }
            else
            {
                throw new NotSupportedException("The stand-in has no method " + methodName);
            }
            ManagementBaseObject result = new ManagementBaseObject();
            result["ReturnValue"] = code;
            return result;
        }

        // Pairs of parameter and property names: stores each parameter's addresses when all are dotted IPv4, else gives the fault's code
        private uint Store(ManagementBaseObject inParameters, uint faultCode, params string[] names)
        {
            for (int i = 0; i < names.Length; i += 2)
            {
                string[] addresses = inParameters[names[i]] as string[];
                if (addresses == null || !addresses.All(IsDottedIPv4))
                {
                    return faultCode;
                }
            }
            for (int i = 0; i < names.Length; i += 2)
            {
                this[names[i + 1]] = inParameters[names[i]];
            }
            return 0;
        }

        private static bool IsDottedIPv4(string address)
        {
            string[] parts = (address ?? "").Split('.');
            byte part;
            return parts.Length == 4 && parts.All(p => byte.TryParse(p, out part) && p == part.ToString());
        }
    }
}
