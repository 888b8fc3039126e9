// Stand-in for ParserLib, the native 802.11 capture parser, which is not here. It reads pcap and pcapng
// files through SharpPcap (libpcap) and dissects 802.11 frames with PacketDotNet. ParserLib's analysis
// figures (air time, arbitration time, bandwidth, spatial streams) are not worked out: they stay 0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using PacketDotNet;
using PacketDotNet.Ieee80211;
using SharedWifi.Enum;
using SharpPcap;
using SharpPcap.LibPcap;

internal class PacketDescriptor
{
    internal long Seconds;
    internal uint Microseconds, ByteCount, PayloadLength, FrameType, FrameSubtype, Reason, Channel, PacketCount = 1;
    internal byte Flags;
    internal ushort Duration;
    internal double DataRate;
    internal int Rssi;
    internal PhyTypeEnum PhyType;
    internal string Ssid;
    internal byte[] Receiver, Transmitter, Bssid, Source, Destination, Client;
    internal bool FromBssidToClient;
}

// An access point or a client, as ParserLib's tables keep them.
internal class WifiNode
{
    internal byte[] Address, Bssid;
    internal List<byte> Channels = new List<byte>(), RawIeData;
    internal List<string> Ssids = new List<string>();
    internal List<PhyTypeEnum> PhyTypes = new List<PhyTypeEnum>();
    internal List<float> Rates = new List<float>();
    internal ushort BeaconInterval, Capabilities;
    internal bool B, N, GProtection, Wps;
    internal uint SecurityMode;
}

internal unsafe class Parser
{
    internal readonly string FileName;
    internal readonly string FileType = "unknown";
    internal readonly List<PacketDescriptor> PacketDescriptors = new List<PacketDescriptor>();
    internal readonly List<WifiNode> AccessPoints = new List<WifiNode>(), Clients = new List<WifiNode>();

    internal Parser(char* fileName)
    {
        FileName = new string(fileName);
        byte[] magic = new byte[4];
        using (FileStream file = File.OpenRead(FileName))
            file.ReadAtLeast(magic, 4, false);
        uint value = BitConverter.ToUInt32(magic);
        if (value is 0xA1B2C3D4 or 0xD4C3B2A1 or 0xA1B23C4D or 0x4D3CB2A1)
            FileType = "pcap";
        else if (value == 0x0A0D0D0A)
            FileType = "pcapng";
        else
            return;
        CaptureFileReaderDevice device = new CaptureFileReaderDevice(FileName);
        device.Open();
        while (device.GetNextPacket(out PacketCapture capture) == GetPacketStatus.PacketRead)
            Read(capture.GetPacket());
        device.Close();
    }

    void Read(RawCapture raw)
    {
        Packet packet = Packet.ParsePacket(raw.LinkLayerType, raw.Data);
        MacFrame frame = packet.Extract<MacFrame>();
        if (frame == null)
            return;
        byte[] bytes = frame.Bytes;
        PacketDescriptor pd = new PacketDescriptor
        {
            Seconds = (long)raw.Timeval.Seconds,
            Microseconds = (uint)raw.Timeval.MicroSeconds,
            ByteCount = (uint)bytes.Length,
            PayloadLength = (uint)(bytes.Length - (frame is ManagementFrame ? 24 : frame.HeaderData.Length)),
            FrameType = (uint)(bytes[0] >> 2) & 3,
            FrameSubtype = (uint)bytes[0] >> 4,
            Flags = bytes[1],
            Duration = frame.Duration.Field,
            Receiver = bytes[4..10],
        };
        if (bytes.Length >= 16 && !(pd.FrameType == 1 && pd.FrameSubtype is 12 or 13))
            pd.Transmitter = bytes[10..16];
        (PhysicalAddress bssid, PhysicalAddress source, PhysicalAddress destination) = frame switch
        {
            ManagementFrame m => (m.BssId, m.SourceAddress, m.DestinationAddress),
            DataFrame d => (d.BssId, d.SourceAddress, d.DestinationAddress),
            _ => (null, null, null)
        };
        pd.Bssid = Address(bssid);
        pd.Source = Address(source);
        pd.Destination = Address(destination);
        pd.FromBssidToClient = pd.Bssid != null && pd.Transmitter != null && pd.Transmitter.SequenceEqual(pd.Bssid);
        byte[] client = pd.FromBssidToClient ? pd.Receiver : pd.Transmitter;
        pd.Client = pd.Bssid == null || client == null || (client[0] & 1) == 1 ? null : client;
        pd.Reason = frame switch
        {
            DeauthenticationFrame deauthentication => (uint)deauthentication.Reason,
            DisassociationFrame disassociation => (uint)disassociation.Reason,
            _ => 0
        };
        InformationElementList elements = frame switch
        {
            BeaconFrame beacon => beacon.InformationElements,
            ProbeRequestFrame probe => probe.InformationElements,
            AssociationRequestFrame association => association.InformationElements,
            _ => null
        };
        InformationElement ssid = elements?.FindFirstById(InformationElement.ElementId.ServiceSetIdentity);
        pd.Ssid = ssid == null ? null : Encoding.UTF8.GetString(ssid.Value);
        if (packet is RadioPacket radio)
        {
            if (radio[RadioTapType.Channel] is ChannelRadioTapField channel)
            {
                pd.Channel = (uint)channel.Channel;
                RadioTapChannelFlags flags = channel.Flags;
                pd.PhyType = flags.HasFlag(RadioTapChannelFlags.Cck) ? PhyTypeEnum.B
                    : !flags.HasFlag(RadioTapChannelFlags.Ofdm) ? PhyTypeEnum.Unknown
                    : flags.HasFlag(RadioTapChannelFlags.Channel5Ghz) ? PhyTypeEnum.A
                    : flags.HasFlag(RadioTapChannelFlags.Channel2Ghz) ? PhyTypeEnum.G : PhyTypeEnum.Unknown;
            }
            if (radio[RadioTapType.Rate] is RateRadioTapField rate)
                pd.DataRate = rate.RateMbps;
            if (radio[RadioTapType.DbmAntennaSignal] is DbmAntennaSignalRadioTapField signal)
                pd.Rssi = signal.AntennaSignalDbm;
        }
        PacketDescriptors.Add(pd);
        if (frame is BeaconFrame beaconFrame)
        {
            WifiNode ap = Node(AccessPoints, pd.Bssid);
            Update(ap, pd, elements);
            ap.RawIeData = new List<byte>(elements.Bytes);
            ap.BeaconInterval = beaconFrame.BeaconInterval;
            ap.Capabilities = beaconFrame.CapabilityInformation.Field;
            ap.B = ap.Rates.Any(r => r is 1 or 2 or 5.5f or 11);
            ap.N = elements.FindFirstById(InformationElement.ElementId.HighThroughputCapabilities) != null;
            InformationElement erp = elements.FindFirstById(InformationElement.ElementId.ErpInformation);
            ap.GProtection = erp?.ValueLength > 0 && (erp.Value[0] & 0x02) != 0;
            ap.Wps = Vendor(elements, 4);
            ap.SecurityMode = elements.FindFirstById(InformationElement.ElementId.RobustSecurityNetwork) != null ? 3u
                : Vendor(elements, 1) ? 2u : beaconFrame.CapabilityInformation.Privacy ? 1u : 0u;
        }
        if (pd.Client != null)
        {
            WifiNode station = Node(Clients, pd.Client);
            Update(station, pd, frame is ProbeRequestFrame or AssociationRequestFrame ? elements : null);
            if (pd.Bssid != null && (pd.Bssid[0] & 1) == 0)
                station.Bssid = pd.Bssid;
        }
    }

    static WifiNode Node(List<WifiNode> nodes, byte[] address)
    {
        WifiNode node = nodes.Find(n => n.Address.SequenceEqual(address));
        if (node == null)
            nodes.Add(node = new WifiNode { Address = address });
        return node;
    }

    // Adds the frame's channel and PHY type, and the SSID and rates of the elements where there are any.
    static void Update(WifiNode node, PacketDescriptor pd, InformationElementList elements)
    {
        AddDistinct(node.Channels, (byte)pd.Channel);
        AddDistinct(node.PhyTypes, pd.PhyType);
        if (elements == null)
            return;
        if (pd.Ssid != null)
            AddDistinct(node.Ssids, pd.Ssid);
        foreach (InformationElement rates in elements.FindById(InformationElement.ElementId.SupportedRates)
                .Concat(elements.FindById(InformationElement.ElementId.ExtendedSupportedRates)))
            foreach (byte rate in rates.Value)
                AddDistinct(node.Rates, (rate & 0x7F) / 2f);
    }

    static void AddDistinct<T>(List<T> list, T value)
    {
        if (!list.Contains(value))
            list.Add(value);
    }

    // A vendor element of Microsoft's OUI 00:50:F2 with the given type (1 WPA, 4 WPS).
    static bool Vendor(InformationElementList elements, byte type)
    {
        return elements.FindById(InformationElement.ElementId.VendorSpecific)
            .Any(e => e.ValueLength >= 4 && e.Value[0] == 0x00 && e.Value[1] == 0x50 && e.Value[2] == 0xF2 && e.Value[3] == type);
    }

    static byte[] Address(PhysicalAddress address)
    {
        byte[] bytes = address?.GetAddressBytes();
        return bytes?.Length == 6 ? bytes : null;
    }
}
