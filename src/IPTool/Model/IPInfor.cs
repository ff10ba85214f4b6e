namespace IPTool.Model
{
    /// <summary>
    /// IPInfor class store data of the NIC (Network Interface Controller)
    /// </summary>
    public class IPInfor
    {
        /// <summary>
        /// Every string starts empty, so a new instance never returns null and XmlSerializer writes
        /// empty elements for unset values. The public read/write properties and implicit
        /// parameterless constructor let XmlSerializer round-trip this class.
        /// </summary>
        private string _Name = "";
        private string _ID = "";
        private string _IPAddress = "";
        private string _IPSubnet = "";
        private string _DHCPServer = "";
        private string _DefaultIPGateway = "";
        private string _DNS1 = "";
        private string _DNS2 = "";
        /// <summary>
        /// A new instance reports DHCP as disabled until it is set.
        /// </summary>
        private bool _DHCPEnabled = false;

        /// <summary>
        /// Network controller name.
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// Network controller ID
        /// </summary>
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// Network controller IP Address
        /// </summary>
        public string IPAddress
        {
            // The value is stored as given; no address format is checked here or in the other
            // setters.
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }
        /// <summary>
        /// Network controller IP Subnet
        /// </summary>
        public string IPSubnet
        {
            get { return _IPSubnet; }
            set { _IPSubnet = value; }
        }
        /// <summary>
        /// DHCP Server
        /// </summary>
        public string DHCPServer
        {
            get { return _DHCPServer; }
            set { _DHCPServer = value; }
        }
        /// <summary>
        /// Default IP Gateway
        /// </summary>
        public string DefaultIPGateway
        {
            get { return _DefaultIPGateway; }
            set { _DefaultIPGateway = value; }
        }
        /// <summary>
        /// Domain Name System - Primary server
        /// </summary>
        public string DNS1
        {
            // Only two DNS servers are held, and DNS1 is the primary.
            get { return _DNS1; }
            set { _DNS1 = value; }
        }
        /// <summary>
        /// Domain Name System - Secondary server
        /// </summary>
        public string DNS2
        {
            get { return _DNS2; }
            set { _DNS2 = value; }
        }
        /// <summary>
        /// DHCP service is Enabled or Disabled
        /// </summary>
        public bool DHCPEnabled
        {
            get { return _DHCPEnabled; }
            set { _DHCPEnabled = value; }
        }
    }
}
