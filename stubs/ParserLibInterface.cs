// Stand-in for MetaGeek's ParserLibInterface assembly, which is not here: the members of PacketDescriptorWrapper.
using System;
using SharedWifi.Enum;
using SharedWifi.MacAddress;

namespace ParserLibInterface
{
    public interface IPacketDescriptor
    {
        double ItsAirTimeMs { get; }
        double ItsArbitrationTimeMs { get; }
        IMacAddress ItsBssidMacAddress { get; }
        uint ItsByteCount { get; }
        uint ItsChannel { get; }
        IMacAddress ItsClientMacAddress { get; }
        double ItsDataRate { get; }
        byte ItsBandwidth { get; }
        byte ItsNss { get; }
        PhyTypeEnum ItsPhyType { get; }
        IMacAddress ItsDestinationMacAddress { get; }
        ushort ItsDuration { get; }
        byte ItsFlags { get; }
        uint ItsFrameSubtype { get; }
        uint ItsFrameSupertype { get; }
        uint ItsFrameType { get; }
        bool ItsFromBssidToClientFlag { get; }
        uint ItsMicroseconds { get; }
        uint ItsPacketCount { get; }
        uint ItsPayloadLength { get; }
        byte ItsProblemFlags { get; set; }
        uint ItsReason { get; }
        IMacAddress ItsReceiverMacAddress { get; }
        bool ItsRetryFlag { get; }
        int ItsRssi { get; }
        uint ItsSecondsSinceEpoch { get; }
        IMacAddress ItsSourceMacAddress { get; }
        string ItsEssid { get; set; }
        string ItsSsid { get; set; }
        DateTime ItsTimeStamp { get; }
        TimeSpan ItsTimeDelta { get; set; }
        IMacAddress ItsTransmitterMacAddress { get; }
        string ItsBssidVendor { get; set; }
        string ItsClientVendor { get; set; }
    }
}
