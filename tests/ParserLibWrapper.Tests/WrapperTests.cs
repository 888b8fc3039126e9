using System;
using System.IO;
using System.Linq;
using ParserLibInterface;
using ParserLibWrapper;
using SharedWifi.Enum;
using SharedWifi.MacAddress;
using Xunit;

public class WrapperTests
{
    static Wrapper Open(string fileName)
    {
        Model.PacketDescriptorList.Clear();
        Model.WifiAccessPointList.Clear();
        Model.WifiClientList.Clear();
        Model.BssidToSsidDictionary.Clear();
        Model.ClientToBssidDictionary.Clear();
        return new Wrapper(fileName);
    }

    static IPacketDescriptor Frame(int index) { return Model.PacketDescriptorList[index]; }

    [Fact]
    public void FileTypeOfEachKindOfFile()
    {
        Assert.Equal("pcapng", Open("capture.pcapng").getFileType());
        Assert.Equal(9, Model.PacketDescriptorList.Count);
        Assert.Equal("pcap", Open("capture.pcap").getFileType());
        Assert.Equal(9, Model.PacketDescriptorList.Count);

        string text = Path.GetTempFileName();
        File.WriteAllText(text, "not a capture file");
        Assert.Equal("unknown", Open(text).getFileType());
        Assert.Empty(Model.PacketDescriptorList);
        Assert.Empty(Model.WifiAccessPointList);
        Assert.Empty(Model.WifiClientList);
        File.Delete(text);
    }

    [Fact]
    public void QosDataFrameDescriptor()
    {
        Open("capture.pcap");
        IPacketDescriptor qos = Frame(5);
        Assert.Equal(2u, qos.ItsFrameType);
        Assert.Equal(8u, qos.ItsFrameSubtype);
        Assert.Equal(0x28u, qos.ItsFrameSupertype);
        Assert.True(qos.ItsRetryFlag);
        Assert.Equal(44, qos.ItsDuration);
        Assert.Equal(6u, qos.ItsChannel);
        Assert.Equal(54.0, qos.ItsDataRate);
        Assert.Equal(-55, qos.ItsRssi);
        Assert.Equal(PhyTypeEnum.G, qos.ItsPhyType);
        Assert.Equal(74u, qos.ItsByteCount);
        Assert.Equal(48u, qos.ItsPayloadLength);
        Assert.Equal(1767225605u, qos.ItsSecondsSinceEpoch);
        Assert.Equal(new DateTime(2026, 1, 1, 0, 0, 5, 500, DateTimeKind.Utc), qos.ItsTimeStamp.ToUniversalTime());
        Assert.Equal("66:77:88:99:AA:BB", qos.ItsTransmitterMacAddress.ToString());
        Assert.Equal("00:11:22:33:44:55", qos.ItsReceiverMacAddress.ToString());
        Assert.Equal("00:11:22:33:44:55", qos.ItsBssidMacAddress.ToString());
        Assert.Equal("66:77:88:99:AA:BB", qos.ItsClientMacAddress.ToString());
        Assert.False(qos.ItsFromBssidToClientFlag);
    }

    [Fact]
    public void FrameKindsAndDirections()
    {
        Open("capture.pcap");
        Assert.Equal(0x08u, Frame(0).ItsFrameSupertype);
        Assert.Equal(PhyTypeEnum.B, Frame(0).ItsPhyType);
        Assert.Equal(PhyTypeEnum.A, Frame(1).ItsPhyType);
        Assert.Null(Frame(0).ItsClientMacAddress);

        IPacketDescriptor ack = Frame(6);
        Assert.Null(ack.ItsTransmitterMacAddress);
        Assert.Null(ack.ItsBssidMacAddress);
        Assert.Null(ack.ItsClientMacAddress);

        IPacketDescriptor fromDs = Frame(7);
        Assert.True(fromDs.ItsFromBssidToClientFlag);
        Assert.Equal("00:11:22:00:00:01", fromDs.ItsSourceMacAddress.ToString());
        Assert.Equal(fromDs.ItsReceiverMacAddress, fromDs.ItsClientMacAddress);
        Assert.Equal("66:77:88:99:AA:BB", fromDs.ItsClientMacAddress.ToString());
        Assert.Equal(20u, fromDs.ItsPayloadLength);

        Assert.Equal(3u, Frame(8).ItsReason);
    }

    [Fact]
    public void MacAddressRules()
    {
        Open("capture.pcap");
        IMacAddress ap1 = Frame(0).ItsBssidMacAddress, ap2 = Frame(1).ItsBssidMacAddress;
        Assert.Equal(0x001122334455ul, ap1.ItsUlongValue);
        Assert.Equal(new byte[] { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55 }, ap1.ItsBytes);
        Assert.Equal(MacAddressType.Unicast, ap1.ItsType);
        Assert.Equal(MacAddressType.Broadcast, Frame(0).ItsReceiverMacAddress.ItsType);
        Assert.Equal(MacAddressType.Multicast, Frame(5).ItsDestinationMacAddress.ItsType);
        Assert.Equal("01:00:5E:00:00:FB", Frame(5).ItsDestinationMacAddress.ToString());

        Assert.True(ap1.Equals(Frame(5).ItsBssidMacAddress));
        Assert.False(ap1.Equals(ap2));
        Assert.Equal(0, ap1.CompareTo(Frame(8).ItsBssidMacAddress));
        Assert.True(ap1.CompareTo(ap2) < 0);
        Assert.True(ap2.CompareTo(ap1) > 0);
    }
}
