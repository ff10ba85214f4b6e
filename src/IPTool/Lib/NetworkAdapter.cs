/*
 * Reads and changes the IP settings of network adapters through the WMI class
 * Win32_NetworkAdapterConfiguration. GetNetworks copies each IP-enabled adapter's address, mask,
 * gateway, DHCP and DNS values into IPInfor objects. IPDynamic and SetIP find adapters by
 * SettingID and call the WMI methods on them. SetIP turns each nonzero WMI return code into a
 * message box through GetErrorMsg. Every method re-enumerates instances from the WMI class created
 * in the constructor, so each call sees the adapters' current state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Management;
using IPTool.Model;

namespace IPTool.Lib
{
    public class NetworkAdapter
    {
        /// <summary>
        /// Maps WMI return codes, stored as int keys, to Chinese error messages; GetErrorMsg
        /// compares keys by their string form, so these int keys still match the uint codes WMI
        /// returns.
        /// </summary>
        private Hashtable ErrorMsg = new Hashtable();
        /// <summary>
        /// Created once in the constructor and shared by every method; each method fetches fresh
        /// instances from it rather than caching adapters.
        /// </summary>
        ManagementClass mc = null;

        public NetworkAdapter()
        {
            mc = new ManagementClass("Win32_NetworkAdapterConfiguration");

            //设置错误信息
            ErrorMsg.Add(66, "不正确的网关地址格式");
            ErrorMsg.Add(70, "不正确的IP地址");
            ErrorMsg.Add(81, "无法设置DHCP");
        }

        /// <summary>
        /// 获取NetWork配置信息
        /// </summary>
        public List<IPInfor> GetNetworks()
        {
            List<IPInfor> networkList = new List<IPInfor>();

            ManagementObjectCollection manCollection = mc.GetInstances();

            foreach (ManagementObject mo in manCollection)
            {
                // Adapters whose IPEnabled is false are skipped entirely and never appear in the
                // returned list.
                if ((bool)mo["IPEnabled"])
                {
                    IPInfor networkItem = new IPInfor();

                    networkItem.ID = mo["SettingID"].ToString();
                    networkItem.Name = mo["caption"].ToString(); 


                    // WMI returns multi-valued properties as string arrays, or null when unset;
                    // only the first entry is kept, so any additional address on the adapter is
                    // not reported.
                    string[] ips = (string[])mo["IPAddress"];
                    if (ips != null)
                    {
                        networkItem.IPAddress = ips[0];
                    }

                    string[] subnets = (string[])mo["IPSubnet"];
                    if (subnets != null)
                    {
                        networkItem.IPSubnet = subnets[0];
                    }

                    if (mo["DHCPServer"] != null)
                    {
                        networkItem.DHCPServer = mo["DHCPServer"].ToString();
                    }


                    string[] gateways = (string[])mo["DefaultIPGateway"];
                    if (gateways != null)
                    {
                        networkItem.DefaultIPGateway = gateways[0];
                    }

                    // At most two DNS servers are kept: DNS1 from the first entry, and DNS2 only
                    // when the array has a second one.
                    string[] DNSs = (string[])mo["DNSServerSearchOrder"];
                    if (DNSs != null)
                    {
                        networkItem.DNS1 = DNSs[0];
                        if (DNSs.Length > 1)
                        {
                            networkItem.DNS2 = DNSs[1];
                        }
                    }

                    if (mo["DHCPEnabled"] != null)
                    {
                        networkItem.DHCPEnabled = (bool)mo["DHCPEnabled"];
                    }

                    networkList.Add(networkItem);
                }
            }

            return networkList;
        }

        /// <summary>
        ///  设置IP为DHCP模式
        /// </summary>
        public void IPDynamic(string SettingID)
        {
            ManagementObjectCollection manCollection = mc.GetInstances();
            foreach (ManagementObject mo in manCollection)
            {
                // Every instance whose SettingID matches gets EnableDHCP; when none matches, the
                // method returns without any change or message.
                if (mo["SettingID"].ToString() == SettingID)
                {
                    mo.InvokeMethod("EnableDHCP", null, null);
                }
            }
        }

        /// <summary>
        /// 设置IP
        /// </summary>
        public void SetIP(IPInfor NowIPInfor, string SettingID)
        {
            ManagementObjectCollection manCollection = mc.GetInstances();
            foreach (ManagementObject mo in manCollection)
            {
                if (mo["SettingID"].ToString() == SettingID)
                {
                    // Parameter objects come from the instance's own method signatures, so the
                    // keys set below must be the WMI parameter names of EnableStatic, SetGateways
                    // and SetDNSServerSearchOrder.
                    ManagementBaseObject ipSet = mo.GetMethodParameters("EnableStatic");
                    ManagementBaseObject gateSet = mo.GetMethodParameters("SetGateways");
                    ManagementBaseObject dnsSet = mo.GetMethodParameters("SetDNSServerSearchOrder");
                    //设置IP信息
                    ipSet["ipAddress"] = new string[] { NowIPInfor.IPAddress };
                    ipSet["subnetMask"] = new string[] { NowIPInfor.IPSubnet };
                    //设置网关
                    gateSet["defaultipGateway"] = new string[] { NowIPInfor.DefaultIPGateway };
                    // One gateway is sent with cost metric 1; the metric array has one entry per
                    // gateway.
                    gateSet["gatewayCostMetric"] = new int[] { 1 };
                    //设置DNS
                    if (String.IsNullOrEmpty(NowIPInfor.DNS2))
                    {
                        dnsSet["DNSServerSearchOrder"] = new string[] { NowIPInfor.DNS1 };
                    }
                    else
                    {
                        dnsSet["DNSServerSearchOrder"] = new string[] { NowIPInfor.DNS1, NowIPInfor.DNS2 };
                    }

                    //启用IP设置，并设置错误信息
                    uint ipReturn = (uint)mo.InvokeMethod("EnableStatic", ipSet, null).Properties["ReturnValue"].Value;
                    if (ipReturn != 0)
                    {
                        MessageBox.Show("[1] " + GetErrorMsg(ipReturn), "修改错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    //启用网关设置
                    uint gateReturn = (uint)mo.InvokeMethod("SetGateways", gateSet, null).Properties["ReturnValue"].Value;
                    if (gateReturn != 0)
                    {
                        MessageBox.Show("[2] " + GetErrorMsg(gateReturn), "修改错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    //启用DNS设置
                    uint dnsReturn = (uint)mo.InvokeMethod("SetDNSServerSearchOrder", dnsSet, null).Properties["ReturnValue"].Value;
                    if (dnsReturn != 0)
                    {
                        MessageBox.Show("[3] " + GetErrorMsg(dnsReturn), "修改错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
            }
        }

        /// <summary>
        /// Scans the table linearly for a key whose text equals the code; a known code such as 70
        /// returns its message, while any code not in the table, such as 99, returns its number as
        /// text, "99".
        /// </summary>
        public string GetErrorMsg(uint ErrorCode)
        {
            foreach (DictionaryEntry de in ErrorMsg)
            {
                if (de.Key.ToString() == ErrorCode.ToString())
                {
                    return de.Value.ToString();
                }
            }
            return ErrorCode.ToString();
        }
    }
}
