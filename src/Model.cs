/*
 * Holds static collections shared by the whole process, which Wrapper fills while it loads a
 * capture. Entries build up across loads, and both dictionaries are keyed by the 48-bit integer
 * form of a MAC address, so a repeated address replaces the earlier value.
 */
using System;
using System.Collections.Generic;
using ParserLibInterface;
using MetaGeek.Shared.CoreWiFi;
using SharedWifi.Enum;
using SharedWifi.MacAddress;


namespace ParserLibWrapper
{
    public class Model
    {
        public static List<IPacketDescriptor> PacketDescriptorList = new List<IPacketDescriptor>();
        public static List<IWiFiAccessPoint> WifiAccessPointList = new List<IWiFiAccessPoint>();
        public static List<IWiFiClient> WifiClientList = new List<IWiFiClient>();
        public static Dictionary<ulong, String> BssidToSsidDictionary = new Dictionary<ulong, String>();
        public static Dictionary<ulong, IMacAddress> ClientToBssidDictionary = new Dictionary<ulong, IMacAddress>();
    }

}
