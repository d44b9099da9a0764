using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Management;

namespace Siticone.Desktop.UI.WinForms
{
    [Description("Siticone device information helper component to get the target device hardware information")]
    [DebuggerStepThrough]
    public class SiticoneDeviceInfo : Component
    {
        private const string ErrorTagProduct =
    "The target device's ";

        private const string ErrorTag1 =
            "1::BaseBoard";

        private const string ErrorTag2 =
            "2::BIOS";

        private const string ErrorTag3 =
            "3::Processor";

        private const string ErrorTag4 =
            "4::GPU";

        private const string ErrorTag5 =
            "5::ID";

        private const string ErrorTag6 =
            "6::Computer System";

        private const string ErrorTag7 =
            "7::Battery";

        private const string ErrorTag8 =
            "8::Keyboard";

        private const string ErrorTag9 =
            "9::Network";
        public SiticoneDeviceInfo() { }

        public SiticoneDeviceInfo(IContainer container)
        {
            container.Add(this);
        }

        //network info
        #region
        [Category(ErrorTag9)]
        [Description(ErrorTagProduct + "network DeviceID")]
        public string GetNetworkDeviceID
        {
            get
            {
                var value = string.Empty;
                var result = new ManagementObjectSearcher("Select DeviceID from Win32_NetworkAdapter");
                var data = result.Get();
                foreach (ManagementObject item in data)
                    value = item["DeviceID"].ToString();
                return value;
            }
        }
        #endregion

        //keyboard info
        #region
        [Category(ErrorTag8)]
        [Description(ErrorTagProduct + "keyboard DeviceID")]
        public string GetKeyboardDeviceID
        {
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

        [Category(ErrorTag8)]
        [Description(ErrorTagProduct + "keyboard Layout")]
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

        [Category(ErrorTag8)]
        [Description(ErrorTagProduct + "keyboard Name")]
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

        [Category(ErrorTag8)]
        [Description(ErrorTagProduct + "keyboard NumberOfFunctionKeys")]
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
        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "bootup state")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "adminpassword status")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "system caption")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "chassis bootup state")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "Workgroup")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "Username")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "machine name")]
        public string GetSystemMachineName => Environment.MachineName;

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "current directory")]
        public string GetSystemCurrentDirectory => Environment.CurrentDirectory;

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "OS bit type")]
        public string GetSystemIs64Bit => Environment.Is64BitOperatingSystem.ToString();

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "system page size")]
        public string GetSystemPageSize => Environment.SystemPageSize.ToString();

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "the number of miliseconds elapsed since the system started")]
        public string GetSystemActiveInMiliseconds => ((uint)Environment.TickCount).ToString();

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "user domain name")]
        public string GetSystemUserDomainName => Environment.UserDomainName;

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "user domain name")]
        public string GetSystemStackTrace => Environment.StackTrace;

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "system type")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "system family")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "wakeup type")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "total physical memory")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "thermal state")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "PC system type")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "power on password type")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "Primary Owner Name")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "Primary Owner Name")]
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

        [Category(ErrorTag6)]
        [Description(ErrorTagProduct + "DNS host name")]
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
        [Category(ErrorTag7)]
        [Description(ErrorTagProduct + "battery")]
        public string GetBatteryDeviceID
        {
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

        [Category(ErrorTag7)]
        [Description(ErrorTagProduct + "BatteryStatus")]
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

        [Category(ErrorTag7)]
        [Description(ErrorTagProduct + "Chemistry")]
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

        [Category(ErrorTag7)]
        [Description(ErrorTagProduct + "EstimatedChargeRemaining")]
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

        [Category(ErrorTag7)]
        [Description(ErrorTagProduct + "EstimatedRunTime")]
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

        [Category(ErrorTag7)]
        [Description(ErrorTagProduct + "SmartBatteryVersion")]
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
        [Category(ErrorTag1)]
        [Description(ErrorTagProduct + "BaseBoard Version")]
        public string GetBaseBoardVersion
        {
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

        [Category(ErrorTag1)]
        [Description(ErrorTagProduct + "Manufacturer")]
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

        [Category(ErrorTag1)]
        [Description(ErrorTagProduct + "manufacturer model")]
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

        [Category(ErrorTag1)]
        [Description(ErrorTagProduct + "Caption")]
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

        [Category(ErrorTag1)]
        [Description(ErrorTagProduct + "product")]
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

        [Category(ErrorTag1)]
        [Description(ErrorTagProduct + "serial number")]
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

        [Category(ErrorTag1)]
        [Description(ErrorTagProduct + "status")]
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

        [Category(ErrorTag1)]
        [Description(ErrorTagProduct + "tag")]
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
        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor id")]
        public string GetProcessorId
        {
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor address width")]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor AssetTag")]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor Caption")]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor Characteristics")]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor Current Voltage")]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor Current Clock Speed")]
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



        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor Manufacturer")]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor Maximum Clock Speed")]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor number of cores")]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor number of cores")]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor number of logical processors")]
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

        [Category(ErrorTag3)]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor count")]
        public string GetProcessorCount => Environment.ProcessorCount.ToString();

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor SerialNumber")]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor socket destination")]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor status")]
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

        [Category(ErrorTag3)]
        [Description(ErrorTagProduct + "processor version")]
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
        [Category(ErrorTag4)]
        [Description(ErrorTagProduct + "GPU Name")]
        public string GetGPUName
        {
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

        [Category(ErrorTag4)]
        [Description(ErrorTagProduct + "GPU AdapterCompatibility")]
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

        [Category(ErrorTag4)]
        [Description(ErrorTagProduct + "GPU AdapterDACType")]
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

        [Category(ErrorTag4)]
        [Description(ErrorTagProduct + "GPU DeviceID")]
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

        [Category(ErrorTag4)]
        [Description(ErrorTagProduct + "GPU DriverVersion")]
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

        [Category(ErrorTag4)]
        [Description(ErrorTagProduct + "GPU VideoProcessor")]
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
        [Category(ErrorTag2)]
        [Description(ErrorTagProduct + "bios brand")]
        public string GetBIOSManufacturer
        {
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

        [Category(ErrorTag2)]
        [Description(ErrorTagProduct + "bios Caption")]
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

        [Category(ErrorTag2)]
        [Description(ErrorTagProduct + "bios CodeSet")]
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

        [Category(ErrorTag2)]
        [Description(ErrorTagProduct + "bios description")]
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

        [Category(ErrorTag2)]
        [Description(ErrorTagProduct + "bios Name")]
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

        [Category(ErrorTag2)]
        [Description(ErrorTagProduct + "bios SerialNumber")]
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

        [Category(ErrorTag2)]
        [Description(ErrorTagProduct + "bios SMBIOSBIOSVersion")]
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

        [Category(ErrorTag2)]
        [Description(ErrorTagProduct + "bios Status")]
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

        [Category(ErrorTag2)]
        [Description(ErrorTagProduct + "bios Version")]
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

        [Category(ErrorTag2)]
        [Description(ErrorTagProduct + "bios ReleaseDate")]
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
        [Category(ErrorTag5)]
        [Description("Target device's random guid")]
        public string GetUniqueId => Guid.NewGuid().ToString().ToUpper().Replace("-", string.Empty);

        [Category(ErrorTag5)]
        [Description(ErrorTagProduct + "guid")]
        public string GetGuid => Guid.NewGuid().ToString();
        #endregion
    }
}
