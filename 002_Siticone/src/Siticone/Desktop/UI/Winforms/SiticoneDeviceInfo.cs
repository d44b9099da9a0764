/*
 * Reports hardware and system details of the machine the code runs on as read-only string
 * properties. Most properties run one WMI query per read against a Win32 class such as
 * Win32_Processor or Win32_BIOS; a few read System.Environment or generate a new GUID instead. No
 * state is stored and the properties do not depend on each other, so they can be read in any
 * order, and every read repeats its work. Each WMI-backed getter walks all returned instances and
 * keeps the value from the last one, returning an empty string when the query yields none. The
 * Category and Description attributes group and label the properties in a designer property grid.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Management;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Derives from Component so it can be placed on a designer surface and listed in a property
    /// grid. DebuggerStepThrough makes the debugger step over these members rather than into them.
    /// </summary>
    [Description("Siticone device information helper component to get the target device hardware information")]
    [DebuggerStepThrough]
    public class SiticoneDeviceInfo : Component
    {
        /// <summary>
        /// Prepended to most Description texts so each one reads as a phrase about the device, for
        /// example "The target device's bios Version".
        /// </summary>
        private const string DescriptionPrefix =
    "The target device's ";

        /// <summary>
        /// Each category name starts with a number. The property grid sorts categories
        /// alphabetically, so the prefixes 1 to 9 fix the order of the groups, with BaseBoard first
        /// and Network last.
        /// </summary>
        private const string BaseBoardCategory =
            "1::BaseBoard";

        private const string BiosCategory =
            "2::BIOS";

        private const string ProcessorCategory =
            "3::Processor";

        private const string GpuCategory =
            "4::GPU";

        private const string IdCategory =
            "5::ID";

        private const string ComputerSystemCategory =
            "6::Computer System";

        private const string BatteryCategory =
            "7::Battery";

        private const string KeyboardCategory =
            "8::Keyboard";

        /// <summary>
        /// Last in the numeric order. Comparison is by character, not by number, so a tenth
        /// category written as "10::..." would sort between "1::BaseBoard" and "2::BIOS".
        /// </summary>
        private const string NetworkCategory =
            "9::Network";
        /// <summary>
        /// Parameterless constructor for code that creates the component directly. Nothing needs
        /// initializing because every property computes its value when it is read.
        /// </summary>
        public SiticoneDeviceInfo() { }

        /// <summary>
        /// Used by the designer. Adding the instance to the container ties its lifetime to the
        /// container, which disposes its components when it is itself disposed. A null container
        /// throws NullReferenceException at the Add call.
        /// </summary>
        public SiticoneDeviceInfo(IContainer container)
        {
            container.Add(this);
        }

        //network info
        #region
        [Category(NetworkCategory)]
        [Description(DescriptionPrefix + "network DeviceID")]
        public string GetNetworkDeviceID
        {
            // Win32_NetworkAdapter usually lists several adapters, physical and virtual, and only
            // the DeviceID of the last one enumerated is returned.
            get
            {
                // Starting from an empty string means an empty result set yields "" rather than
                // null. Every WMI getter below uses the same start.
                var value = string.Empty;
                // A new searcher is built on every read, so repeated reads each query WMI again.
                // Any exception from the query reaches the caller because nothing here catches it.
                var result = new ManagementObjectSearcher("Select DeviceID from Win32_NetworkAdapter");
                var data = result.Get();
                // Each pass overwrites value, so if adapters A, B and C are enumerated in that
                // order, the result is C's DeviceID. Calling ToString directly throws
                // NullReferenceException when the property is null. Convert.ToString, used by most
                // other getters, turns null into an empty string instead.
                foreach (ManagementObject item in data)
                    value = item["DeviceID"].ToString();
                return value;
            }
        }
        #endregion

        //keyboard info
        #region
        [Category(KeyboardCategory)]
        [Description(DescriptionPrefix + "keyboard DeviceID")]
        public string GetKeyboardDeviceID
        {
            // Follows the same last-instance pattern as the network query. With two keyboards
            // attached, only the second one enumerated is reported, and a null DeviceID makes the
            // ToString call throw.
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select DeviceID from Win32_Keyboard ");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = item["DeviceID"].ToString();
                return value;
            }
        }

        /// <summary>
        /// Convert.ToString maps a null Layout to an empty string. A keyboard that reports no
        /// layout therefore gives the same result as having no keyboard at all.
        /// </summary>
        [Category(KeyboardCategory)]
        [Description(DescriptionPrefix + "keyboard Layout")]
        public string GetKeyboardLayout
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Layout from Win32_Keyboard ");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Layout"]);
                return value;
            }
        }

        /// <summary>
        /// Runs a query separate from the other keyboard getters. Each getter takes the last
        /// keyboard enumerated, so on a machine with several keyboards their values describe the
        /// same device only if the enumeration order stays the same between reads.
        /// </summary>
        [Category(KeyboardCategory)]
        [Description(DescriptionPrefix + "keyboard Name")]
        public string GetKeyboardName
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Name from Win32_Keyboard ");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Name"]);
                return value;
            }
        }

        /// <summary>
        /// NumberOfFunctionKeys is numeric in WMI, and Convert.ToString turns it into its decimal
        /// text, so 12 becomes "12".
        /// </summary>
        [Category(KeyboardCategory)]
        [Description(DescriptionPrefix + "keyboard NumberOfFunctionKeys")]
        public string GetKeyboardNumberOfFunctionKeys
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select NumberOfFunctionKeys from Win32_Keyboard ");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["NumberOfFunctionKeys"]);
                return value;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Win32_ComputerSystem describes the computer itself and normally has one instance. The
        /// loop therefore returns that instance's BootupState, or an empty string if the property
        /// is null.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "bootup state")]
        public string GetSystemBootupState
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select BootupState from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["BootupState"]);
                return value;
            }
        }

        /// <summary>
        /// AdminPasswordStatus arrives as a numeric code. It is returned as decimal text, with no
        /// mapping to a readable name.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "adminpassword status")]
        public string GetSystemAdminPasswordStatus
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select AdminPasswordStatus from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["AdminPasswordStatus"]);
                return value;
            }
        }

        /// <summary>
        /// Reads the Caption of Win32_ComputerSystem. GetCaption further down reads the Caption of
        /// Win32_BaseBoard instead, so the two need not match.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "system caption")]
        public string GetSystemCaption
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Caption from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Caption"]);
                return value;
            }
        }

        /// <summary>
        /// ChassisBootupState is a numeric code, returned as its decimal text without
        /// interpretation.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "chassis bootup state")]
        public string GetSystemChassisBootupState
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select ChassisBootupState from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["ChassisBootupState"]);
                return value;
            }
        }

        /// <summary>
        /// When WMI reports Workgroup as null, Convert.ToString yields an empty string, and that
        /// result is indistinguishable from an empty query result.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "Workgroup")]
        public string GetSystemWorkgroup
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Workgroup from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Workgroup"]);
                return value;
            }
        }

        /// <summary>
        /// Returns the Username value held by WMI for the computer system. A null value becomes an
        /// empty string rather than an exception.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "Username")]
        public string GetSystemUsername
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Username from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Username"]);
                return value;
            }
        }

        /// <summary>
        /// This and the following Environment-based properties read process or operating system
        /// state directly, without any WMI query or result loop.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "machine name")]
        public string GetSystemMachineName => Environment.MachineName;

        /// <summary>
        /// Returns the process's current working directory. Any code in the process can change it
        /// between reads, so it is not a fixed property of the device.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "current directory")]
        public string GetSystemCurrentDirectory => Environment.CurrentDirectory;

        /// <summary>
        /// Boolean.ToString yields "True" or "False", so callers comparing the text must match that
        /// capitalization.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "OS bit type")]
        public string GetSystemIs64Bit => Environment.Is64BitOperatingSystem.ToString();

        /// <summary>
        /// Gives the memory page size in bytes as decimal text, so 4096 becomes "4096".
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "system page size")]
        public string GetSystemPageSize => Environment.SystemPageSize.ToString();

        /// <summary>
        /// TickCount is a signed 32-bit millisecond count that turns negative after about 24.9
        /// days. The cast to uint reinterprets the same bits, so -1 reads as 4294967295. The value
        /// therefore stays correct up to about 49.7 days of uptime, after which it wraps back to 0.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "the number of miliseconds elapsed since the system started")]
        public string GetSystemActiveInMiliseconds => ((uint)Environment.TickCount).ToString();

        /// <summary>
        /// Domain name of the account the process runs under, taken from the operating system
        /// rather than from WMI.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "user domain name")]
        public string GetSystemUserDomainName => Environment.UserDomainName;

        /// <summary>
        /// Environment.StackTrace captures the calling thread's stack at the moment of the read.
        /// The text describes the caller's call chain, including this getter, rather than anything
        /// about the hardware.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "user domain name")]
        public string GetSystemStackTrace => Environment.StackTrace;

        /// <summary>
        /// Returns SystemType exactly as WMI stores it, with no parsing into a bitness flag.
        /// GetSystemIs64Bit gives the operating system's bitness directly.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "system type")]
        public string GetSystemType
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select SystemType from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["SystemType"]);
                return value;
            }
        }

        /// <summary>
        /// A null SystemFamily becomes an empty string through Convert.ToString, the same as a
        /// query that returns no instance.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "system family")]
        public string GetSystemFamily
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select SystemFamily from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["SystemFamily"]);
                return value;
            }
        }

        /// <summary>
        /// WakeUpType is a numeric code, returned as decimal text without mapping to a name.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "wakeup type")]
        public string GetSystemWakeUpType
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select WakeUpType from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["WakeUpType"]);
                return value;
            }
        }

        /// <summary>
        /// TotalPhysicalMemory is a byte count, so 17179869184 comes back as that digit string
        /// rather than a formatted size such as 16 GB. Values above 2 GiB exceed Int32.MaxValue, so
        /// callers must parse it with a 64-bit type.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "total physical memory")]
        public string GetTotalPhysicalMemory
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select TotalPhysicalMemory from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["TotalPhysicalMemory"]);
                return value;
            }
        }

        /// <summary>
        /// ThermalState is a numeric code, returned as its decimal text.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "thermal state")]
        public string GetThermalState
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select ThermalState from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["ThermalState"]);
                return value;
            }
        }

        /// <summary>
        /// PCSystemType is a numeric code, returned as decimal text without mapping to a name.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "PC system type")]
        public string GetPCSystemType
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select PCSystemType from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["PCSystemType"]);
                return value;
            }
        }

        /// <summary>
        /// PowerOnPasswordStatus is a numeric code, returned as decimal text.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "power on password type")]
        public string GetPowerOnPasswordStatus
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select PowerOnPasswordStatus from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["PowerOnPasswordStatus"]);
                return value;
            }
        }

        /// <summary>
        /// Returns whatever owner name the operating system has recorded for the computer, or an
        /// empty string when WMI holds null.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "Primary Owner Name")]
        public string GetPrimaryOwnerName
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select PrimaryOwnerName from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["PrimaryOwnerName"]);
                return value;
            }
        }

        /// <summary>
        /// PowerState is read from Win32_ComputerSystem and returned as decimal text, with no
        /// mapping to a name.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "Primary Owner Name")]
        public string GetSystemPowerState
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select PowerState from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["PowerState"]);
                return value;
            }
        }

        /// <summary>
        /// Returns the host name as WMI reports it. GetSystemMachineName reads
        /// Environment.MachineName from a different source, so the two strings need not be equal.
        /// </summary>
        [Category(ComputerSystemCategory)]
        [Description(DescriptionPrefix + "DNS host name")]
        public string GetDNSHostName
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select DNSHostName from Win32_ComputerSystem");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["DNSHostName"]);
                return value;
            }
        }

        #endregion

        //battery info
        #region
        [Category(BatteryCategory)]
        [Description(DescriptionPrefix + "battery")]
        public string GetBatteryDeviceID
        {
            // On a machine without a battery, Win32_Battery returns no instances and the loop
            // never runs, so this returns an empty string. When a battery is present, a null
            // DeviceID makes the ToString call throw.
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select DeviceID from Win32_Battery");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = item["DeviceID"].ToString();
                return value;
            }
        }

        /// <summary>
        /// BatteryStatus is a numeric code, returned as decimal text without mapping to a name.
        /// </summary>
        [Category(BatteryCategory)]
        [Description(DescriptionPrefix + "BatteryStatus")]
        public string GetBatteryStatus
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select BatteryStatus from Win32_Battery");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["BatteryStatus"]);
                return value;
            }
        }

        /// <summary>
        /// Chemistry is a numeric code, returned as its decimal text.
        /// </summary>
        [Category(BatteryCategory)]
        [Description(DescriptionPrefix + "Chemistry")]
        public string GetBatteryChemistry
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Chemistry from Win32_Battery");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Chemistry"]);
                return value;
            }
        }

        /// <summary>
        /// The charge arrives as a number such as 85 and comes back as "85". With two batteries,
        /// only the last one's value is reported, not a combined figure.
        /// </summary>
        [Category(BatteryCategory)]
        [Description(DescriptionPrefix + "EstimatedChargeRemaining")]
        public string GetBatteryEstimatedChargeRemaining
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select EstimatedChargeRemaining from Win32_Battery");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["EstimatedChargeRemaining"]);
                return value;
            }
        }

        /// <summary>
        /// Returns EstimatedRunTime as raw digits, with no unit conversion or formatting.
        /// </summary>
        [Category(BatteryCategory)]
        [Description(DescriptionPrefix + "EstimatedRunTime")]
        public string GetBatteryEstimatedRunTime
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select EstimatedRunTime from Win32_Battery");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["EstimatedRunTime"]);
                return value;
            }
        }

        /// <summary>
        /// Reads SystemName from the last Win32_Battery instance. Without a battery, the result is
        /// an empty string.
        /// </summary>
        [Category(BatteryCategory)]
        [Description(DescriptionPrefix + "SmartBatteryVersion")]
        public string GetBatterySystemName
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select SystemName from Win32_Battery");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["SystemName"]);
                return value;
            }
        }
        #endregion

        //baseboard info
        #region
        [Category(BaseBoardCategory)]
        [Description(DescriptionPrefix + "BaseBoard Version")]
        public string GetBaseBoardVersion
        {
            // Reads Version from Win32_BaseBoard. The BIOS has its own Version getter further
            // down.
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Version from Win32_BaseBoard");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Version"]);
                return value;
            }
        }

        /// <summary>
        /// Manufacturer of the base board only. The processor and BIOS manufacturers come from
        /// their own getters querying their own classes.
        /// </summary>
        [Category(BaseBoardCategory)]
        [Description(DescriptionPrefix + "Manufacturer")]
        public string GetManufacturer
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Manufacturer from Win32_BaseBoard");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Manufacturer"]);
                return value;
            }
        }

        /// <summary>
        /// Queries the same Product property as GetProduct, so both return identical text while
        /// each still runs its own query.
        /// </summary>
        [Category(BaseBoardCategory)]
        [Description(DescriptionPrefix + "manufacturer model")]
        public string GetManufacturerModel
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Product from Win32_BaseBoard");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Product"]);
                return value;
            }
        }

        /// <summary>
        /// Caption of the base board, distinct from the computer system caption returned by
        /// GetSystemCaption.
        /// </summary>
        [Category(BaseBoardCategory)]
        [Description(DescriptionPrefix + "Caption")]
        public string GetCaption
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Caption from Win32_BaseBoard");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Caption"]);
                return value;
            }
        }

        /// <summary>
        /// Same query and same result as GetManufacturerModel. A change to one getter does not
        /// carry over to the other.
        /// </summary>
        [Category(BaseBoardCategory)]
        [Description(DescriptionPrefix + "product")]
        public string GetProduct
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Product from Win32_BaseBoard");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Product"]);
                return value;
            }
        }

        /// <summary>
        /// Returns the base board serial number as stored, with no trimming or validation. An empty
        /// string means either no instance or a null value.
        /// </summary>
        [Category(BaseBoardCategory)]
        [Description(DescriptionPrefix + "serial number")]
        public string GetSerialNumber
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select SerialNumber from Win32_BaseBoard");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["SerialNumber"]);
                return value;
            }
        }

        /// <summary>
        /// Status text exactly as WMI reports it, returned without interpretation.
        /// </summary>
        [Category(BaseBoardCategory)]
        [Description(DescriptionPrefix + "status")]
        public string GetStatus
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Status from Win32_BaseBoard");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Status"]);
                return value;
            }
        }

        /// <summary>
        /// Uses ToString instead of Convert.ToString, so a null Tag throws NullReferenceException
        /// instead of giving an empty string.
        /// </summary>
        [Category(BaseBoardCategory)]
        [Description(DescriptionPrefix + "tag")]
        public string GetTag
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Tag from Win32_BaseBoard");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = item["Tag"].ToString();
                return value;
            }
        }
        #endregion

        //processor info
        #region
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor id")]
        public string GetProcessorId
        {
            // The class is written Win32_processor here. WQL class names are case-insensitive, so
            // it matches the Win32_Processor used by GetProcessorName. On a multi-socket machine
            // there is one instance per processor, and only the last one's ProcessorId is kept.
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select ProcessorId from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["ProcessorId"]);
                return value;
            }
        }

        /// <summary>
        /// AddressWidth is a bit count, so 64 becomes "64".
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor address width")]
        public string GetProcessorAddressWidth
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select AddressWidth from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["AddressWidth"]);
                return value;
            }
        }

        /// <summary>
        /// Returns AssetTag as stored. A null value becomes an empty string.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor AssetTag")]
        public string GetProcessorAssetTag
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select AssetTag from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["AssetTag"]);
                return value;
            }
        }

        /// <summary>
        /// Caption of the last processor instance, returned unchanged.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor Caption")]
        public string GetProcessorCaption
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Caption from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Caption"]);
                return value;
            }
        }

        /// <summary>
        /// Characteristics is a bit-flag number. It is returned as one decimal string, and the
        /// flags are not split out.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor Characteristics")]
        public string GetProcessorCharacteristics
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Characteristics from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Characteristics"]);
                return value;
            }
        }

        /// <summary>
        /// Returns CurrentVoltage as the raw number WMI holds, with no scaling into volts.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor Current Voltage")]
        public string GetProcessorCurrentVoltage
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select CurrentVoltage from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["CurrentVoltage"]);
                return value;
            }
        }

        /// <summary>
        /// The clock speed is read at query time, so consecutive reads can return different digits.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor Current Clock Speed")]
        public string GetProcessorCurrentClockSpeed
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select CurrentClockSpeed from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["CurrentClockSpeed"]);
                return value;
            }
        }



        /// <summary>
        /// Processor manufacturer text from the last processor instance, returned as stored.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor Manufacturer")]
        public string GetProcessorManufacturer
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Manufacturer from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Manufacturer"]);
                return value;
            }
        }

        /// <summary>
        /// MaxClockSpeed is returned as digits with no unit suffix attached.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor Maximum Clock Speed")]
        public string GetProcessorMaxClockSpeed
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select MaxClockSpeed from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["MaxClockSpeed"]);
                return value;
            }
        }

        /// <summary>
        /// The count belongs to the last processor instance only. On two sockets with 8 cores each,
        /// this returns "8", not "16".
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor number of cores")]
        public string GetProcessorNumberOfCores
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select NumberOfCores from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["NumberOfCores"]);
                return value;
            }
        }

        /// <summary>
        /// Queries the property named NumberOfEnabledCore. The name in the select list and the one
        /// in the indexer must match each other for the lookup to find the value.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor number of cores")]
        public string GetProcessorNumberOfEnabledCores
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select NumberOfEnabledCore from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["NumberOfEnabledCore"]);
                return value;
            }
        }

        /// <summary>
        /// Like the core count, this is per processor instance. Two sockets with 16 logical
        /// processors each give "16".
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor number of logical processors")]
        public string GetProcessorNumberOfLogicalProcessors
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select NumberOfLogicalProcessors from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["NumberOfLogicalProcessors"]);
                return value;
            }
        }

        /// <summary>
        /// Returns Name exactly as stored, without trimming any surrounding spaces.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description("Target device's processor name")]
        public string GetProcessorName
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Name from Win32_Processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Name"]);
                return value;
            }
        }

        /// <summary>
        /// Environment.ProcessorCount is the logical processor count seen by the runtime. It can
        /// differ from the WMI counts above, which describe only the last processor instance.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor count")]
        public string GetProcessorCount => Environment.ProcessorCount.ToString();

        /// <summary>
        /// Returns SerialNumber of the last processor instance. A null value becomes an empty
        /// string.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor SerialNumber")]
        public string GetProcessorSerialNumber
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select SerialNumber from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["SerialNumber"]);
                return value;
            }
        }

        /// <summary>
        /// SocketDesignation of the last processor instance. On multi-socket machines, the other
        /// sockets' labels are not reported.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor socket destination")]
        public string GetProcessorSocketDesignation
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select SocketDesignation from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["SocketDesignation"]);
                return value;
            }
        }

        /// <summary>
        /// Processor Status text exactly as WMI reports it.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor status")]
        public string GetProcessorStatus
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Status from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Status"]);
                return value;
            }
        }

        /// <summary>
        /// Version of the last processor instance, returned unchanged.
        /// </summary>
        [Category(ProcessorCategory)]
        [Description(DescriptionPrefix + "processor version")]
        public string GetProcessorVersion
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Version from Win32_processor");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Version"]);
                return value;
            }
        }
        #endregion

        //gpu info
        #region
        [Category(GpuCategory)]
        [Description(DescriptionPrefix + "GPU Name")]
        public string GetGPUName
        {
            // A machine with more than one video controller, such as integrated plus discrete
            // graphics, reports only the last controller enumerated. The name may therefore not
            // belong to the controller driving the display.
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Name from Win32_VideoController");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Name"]);
                return value;
            }
        }

        /// <summary>
        /// Returns AdapterCompatibility of the last video controller, or an empty string when null.
        /// </summary>
        [Category(GpuCategory)]
        [Description(DescriptionPrefix + "GPU AdapterCompatibility")]
        public string GetGPUAdapterCompatibility
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select AdapterCompatibility from Win32_VideoController");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["AdapterCompatibility"]);
                return value;
            }
        }

        /// <summary>
        /// Returns AdapterDACType of the last video controller, or an empty string when null.
        /// </summary>
        [Category(GpuCategory)]
        [Description(DescriptionPrefix + "GPU AdapterDACType")]
        public string GetGPUAdapterDACType
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select AdapterDACType from Win32_VideoController");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["AdapterDACType"]);
                return value;
            }
        }

        /// <summary>
        /// Uses ToString directly, so a controller whose DeviceID is null makes the getter throw.
        /// </summary>
        [Category(GpuCategory)]
        [Description(DescriptionPrefix + "GPU DeviceID")]
        public string GetGPUDeviceID
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select DeviceID from Win32_VideoController");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = item["DeviceID"].ToString();
                return value;
            }
        }

        /// <summary>
        /// Driver versions come back as text. Comparing two of them as strings orders "10.0" before
        /// "9.0", so parse them, for example with Version, before comparing.
        /// </summary>
        [Category(GpuCategory)]
        [Description(DescriptionPrefix + "GPU DriverVersion")]
        public string GetGPUDriverVersion
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select DriverVersion from Win32_VideoController");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["DriverVersion"]);
                return value;
            }
        }

        /// <summary>
        /// Returns VideoProcessor of the last controller enumerated, as stored.
        /// </summary>
        [Category(GpuCategory)]
        [Description(DescriptionPrefix + "GPU VideoProcessor")]
        public string GetGPUVideoProcessor
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select VideoProcessor from Win32_VideoController");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["VideoProcessor"]);
                return value;
            }
        }
        #endregion

        //bios info
        #region
        [Category(BiosCategory)]
        [Description(DescriptionPrefix + "bios brand")]
        public string GetBIOSManufacturer
        {
            // Reads Manufacturer from Win32_BIOS, separate from the base board manufacturer.
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Manufacturer from Win32_BIOS");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Manufacturer"]);
                return value;
            }
        }

        /// <summary>
        /// Returns the BIOS Caption, or an empty string when WMI holds null.
        /// </summary>
        [Category(BiosCategory)]
        [Description(DescriptionPrefix + "bios Caption")]
        public string GetBIOSCaption
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Caption from Win32_BIOS");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Caption"]);
                return value;
            }
        }

        /// <summary>
        /// Reads CurrentLanguage and returns the raw text WMI holds for it.
        /// </summary>
        [Category(BiosCategory)]
        [Description(DescriptionPrefix + "bios CodeSet")]
        public string GetBIOSCurrentLanguage
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select CurrentLanguage from Win32_BIOS");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["CurrentLanguage"]);
                return value;
            }
        }

        /// <summary>
        /// Returns the BIOS Description as stored.
        /// </summary>
        [Category(BiosCategory)]
        [Description(DescriptionPrefix + "bios description")]
        public string GetBIOSDescription
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Description from Win32_BIOS");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Description"]);
                return value;
            }
        }

        /// <summary>
        /// Calls ToString directly, so a null Name throws instead of giving an empty string.
        /// </summary>
        [Category(BiosCategory)]
        [Description(DescriptionPrefix + "bios Name")]
        public string GetBIOSName
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Name from Win32_BIOS");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = item["Name"].ToString();
                return value;
            }
        }

        /// <summary>
        /// BIOS serial number as stored, with no trimming. It can differ from the base board serial
        /// returned by GetSerialNumber.
        /// </summary>
        [Category(BiosCategory)]
        [Description(DescriptionPrefix + "bios SerialNumber")]
        public string GetBIOSSerialNumber
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select SerialNumber from Win32_BIOS");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["SerialNumber"]);
                return value;
            }
        }

        /// <summary>
        /// Returns SMBIOSBIOSVersion as text. This is a different property from Version, which the
        /// next getter reads.
        /// </summary>
        [Category(BiosCategory)]
        [Description(DescriptionPrefix + "bios SMBIOSBIOSVersion")]
        public string GetBIOSSMBIOSBIOSVersion
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select SMBIOSBIOSVersion from Win32_BIOS");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["SMBIOSBIOSVersion"]);
                return value;
            }
        }

        /// <summary>
        /// BIOS Status text as reported, with no interpretation.
        /// </summary>
        [Category(BiosCategory)]
        [Description(DescriptionPrefix + "bios Status")]
        public string GetBIOSStatus
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Status from Win32_BIOS");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["Status"]);
                return value;
            }
        }

        /// <summary>
        /// Version is read with a direct ToString, so a null value throws NullReferenceException.
        /// </summary>
        [Category(BiosCategory)]
        [Description(DescriptionPrefix + "bios Version")]
        public string GetBIOSVersion
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select Version from Win32_BIOS");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = item["Version"].ToString();
                return value;
            }
        }

        /// <summary>
        /// ReleaseDate is a WMI datetime that arrives as a DMTF-format digit string with a
        /// time-zone offset suffix. It is returned unparsed, and
        /// ManagementDateTimeConverter.ToDateTime can convert it to a DateTime.
        /// </summary>
        [Category(BiosCategory)]
        [Description(DescriptionPrefix + "bios ReleaseDate")]
        public string GetBIOSReleaseDate
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select ReleaseDate from Win32_BIOS");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = Convert.ToString(item["ReleaseDate"]);
                return value;
            }
        }
        #endregion

        //id info
        #region  
        [Category(IdCategory)]
        [Description("Target device's random guid")]
        public string GetUniqueId => Guid.NewGuid().ToString().ToUpper().Replace("-", string.Empty);

        /// <summary>
        /// Each read creates a fresh random GUID, so repeated reads practically never return the
        /// same text and the value does not identify the device. This getter keeps the lowercase,
        /// hyphenated 36-character layout. GetUniqueId above uppercases it and removes the four
        /// hyphens, leaving 32 hex characters.
        /// </summary>
        [Category(IdCategory)]
        [Description(DescriptionPrefix + "guid")]
        public string GetGuid => Guid.NewGuid().ToString();
        #endregion
    }
}
