/*
 * Parses the capture file named by the first argument through Wrapper, then prints its file type,
 * one line per frame descriptor, each access point with its SSID and each client with its BSSID,
 * all read from Model's static collections once the constructor returns.
 */
using System;
using System.Collections.Generic;
using ParserLibWrapper;
using SharedWifi.MacAddress;

// Prints a dash where the descriptor has no address, such as an acknowledgment's transmitter.
static string Text(IMacAddress address) { return address?.ToString() ?? "-"; }

Wrapper wrapper = new Wrapper(args[0]);
Console.WriteLine(wrapper.getFileType());
foreach (var pd in Model.PacketDescriptorList)
    Console.WriteLine($"{pd.ItsTimeStamp.ToUniversalTime():yyyy-MM-dd HH:mm:ss.ffffff} 0x{pd.ItsFrameSupertype:X2} "
        + $"TA {Text(pd.ItsTransmitterMacAddress)} RA {Text(pd.ItsReceiverMacAddress)} BSSID {Text(pd.ItsBssidMacAddress)} "
        + $"channel {pd.ItsChannel} {pd.ItsDataRate} Mb/s {pd.ItsRssi} dBm");
foreach (var ap in Model.WifiAccessPointList)
    Console.WriteLine($"AP {ap.ItsMacAddress} SSID {Model.BssidToSsidDictionary[ap.ItsMacAddress.ItsUlongValue]} "
        + $"channels {string.Join(",", ap.ItsChannelList)} security mode {ap.ItsSecurityModeInt}");
// GetValueOrDefault prints a client with no BSSID entry as a dash, whereas the SSID lookup above
// uses the indexer and throws for a missing access point.
foreach (var client in Model.WifiClientList)
    Console.WriteLine($"client {client.ItsMacAddress} BSSID {Text(Model.ClientToBssidDictionary.GetValueOrDefault(client.ItsMacAddress.ItsUlongValue))} "
        + $"SSIDs {string.Join(",", client.ItsSsidList)}");
