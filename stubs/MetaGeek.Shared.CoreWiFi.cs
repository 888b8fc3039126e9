// Stand-in for MetaGeek's MetaGeek.Shared.CoreWiFi assembly, which is not here: the members of the two Wi-Fi wrappers.
using System;
using System.Collections.Generic;
using SharedWifi.Enum;
using SharedWifi.MacAddress;

namespace MetaGeek.Shared.CoreWiFi
{
    public interface IWiFiClient
    {
        IMacAddress ItsMacAddress { get; }
        List<byte> ItsChannelList { get; }
        List<string> ItsSsidList { get; }
        List<PhyTypeEnum> ItsObservedPhyTypes { get; }
        List<float> ItsSupportedRates { get; }
    }

    public interface IWiFiAccessPoint
    {
        IMacAddress ItsMacAddress { get; }
        List<byte> ItsChannelList { get; }
        List<byte> ItsRawIeData { get; }
        List<string> ItsSsidList { get; }
        bool Its80211bFlag { get; }
        bool Its80211nFlag { get; }
        bool Its80211gProtectionFlag { get; }
        bool ItsWpsFlag { get; }
        uint ItsSecurityModeInt { get; }
        UInt16 ItsBeaconInterval { get; set; }
        UInt16 ItsCapabilities { get; set; }
        List<PhyTypeEnum> ItsObservedPhyTypes { get; }
        List<float> ItsSupportedRates { get; }
    }
}
