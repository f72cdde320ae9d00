/*
 * Lists the COM ports of the PC and pairs each one with its WMI caption where one exists. Port
 * names come from SerialPort.GetPortNames and are sorted by their numbers. readDeviceInfo matches
 * each name to a Win32_SerialPort DeviceID to get its caption. If the WMI query fails, it logs the
 * error and returns an empty list. getAvailablePorts then adds any name still missing, with an
 * empty caption. Every read of AvailablePorts repeats all of this and returns a new list.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using NLog;

namespace Manager.Util
{
    /// <summary>
    /// Lists the serial ports of the local PC.
    /// </summary>
    public static class MSerialPorts
    {
        #region subclass
        [System.Serializable]
        public class Port
        {
            #region attributes
            private string name;
            private string description;
            #endregion

            #region constructor
            public Port(string name, string description)
            {
                this.Name = name;
                // The description may be empty when no WMI caption was found.
                this.description = description;
            }

            public Port(string name) : this(name, string.Empty)
            {}
            #endregion

            #region properties
            public string Name { get => name; private set => name = value; }
            public string Caption { get => description; }
            #endregion

            #region methods
            public override string ToString()
            {
                // Returns the caption, not the port name, so a port without a caption shows as an
                // empty string.
                return description;
            }
            #endregion
        }
        #endregion

        #region properties
        public static List<Port> AvailablePorts
        {
            get
            {
                return getAvailablePorts();
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Get the COM ports that are available on the local PC
        /// </summary>
        public static string[] GetSerialPortNames()
        {
            ArrayList comPortResult = new ArrayList();
            SortedDictionary<int, string> sortedEntries = new SortedDictionary<int, string>();
            string[] comPorts = SerialPort.GetPortNames();
            foreach (string comPort in comPorts)
            {
                // Drops the first three characters and keeps only the digits, so "COM12" becomes
                // "12" and the name is rebuilt as "COM12".
                string portNumber = comPort.Substring(3);
                char[] pN = portNumber.ToCharArray();
                portNumber = string.Empty;
                foreach (char x in pN)
                {
                    if (char.IsNumber(x))
                    {
                        portNumber += x.ToString();
                    }
                }

                // The key is numeric, so COM2 sorts before COM10. A repeated number makes Add
                // throw, and a name with no digits makes int.Parse throw.
                sortedEntries.Add(int.Parse(portNumber), string.Format("COM{0}", portNumber));
            }

            comPortResult.AddRange(sortedEntries.Values);
            return (string[])comPortResult.ToArray(typeof(string)); 
        }

        /// <summary>
        /// query WMI "SELECT * FROM WIN32_SerialPort" for Serial Ports 
        /// </summary>
        private static List<Port> getAvailablePorts()
        {
            List<Port> portList = readDeviceInfo();
            string[] comPorts = GetSerialPortNames();

            for (int i = 0; i < comPorts.Length; i++)
            {
                string portName = comPorts[i];
                // Adds only names that are not already in the list. After a failed WMI query,
                // every name is added here without a caption.
                if (portList.FirstOrDefault(p => p.Name.Equals(portName)) == null)
                {
                    portList.Add(new Port(portName));
                }
            }

            return portList;
        }

        private static List<Port> readDeviceInfo()
        {
            List<Port> portList = new List<Port>();

            try
            {
                string[] comPorts = GetSerialPortNames();

                using (ManagementObjectSearcher Sercher = new ManagementObjectSearcher("SELECT * FROM WIN32_SerialPort"))
                {
                    // The results are read once so every port lookup reuses the same device list.
                    List<ManagementBaseObject> deviceList = Sercher.Get().Cast<ManagementBaseObject>().ToList();
                    foreach (string pName in comPorts)
                    {
                        // A device whose DeviceID is null throws here, which sends control to the
                        // general catch and yields an empty list.
                        ManagementBaseObject mbx = deviceList.FirstOrDefault(p => p["DeviceID"].ToString().Equals(pName));

                        if (mbx != null && mbx["Caption"] != null)
                        {
                            portList.Add(new Port(pName, mbx["Caption"].ToString()));
                        }
                        else
                        {
                            portList.Add(new Port(pName));
                        }
                    }
                }

                return portList;
            }
            catch (ManagementException e)
            {
                MLogger.WriteError("can not create port name", e, true);
            }
            catch (System.Exception e)
            {
                MLogger.WriteError("can not create Portname", e, true);
            }
            // Reached only after one of the catches has logged an exception.
            return new List<Port>();
        }

        private static Port parsePortDescription(ManagementObject queryObj)
        {
            try
            {
                // A missing property throws, and the empty catch turns that into a null return.
                string strLocationInformation = queryObj["LocationInformation"].ToString();
                string strName = queryObj["Caption"].ToString();
                    return new Port(strLocationInformation, strName);
            }
            catch { }

            return null;
        }
        #endregion
    }
}
