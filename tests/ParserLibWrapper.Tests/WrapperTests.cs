/*
 * Runs Wrapper over fixed capture files and checks what it leaves in Model's static lists and
 * dictionaries: the file type, per-frame descriptor fields, MAC address semantics, and the access
 * points and clients built from the frames. Each test opens a file through Open, which empties
 * those shared collections first. Results are then read by list position, so the assertions depend
 * on the frames' order and on the lists' insertion order.
 */
using System;
using System.IO;
using System.Linq;
using MetaGeek.Shared.CoreWiFi;
using ParserLibInterface;
using ParserLibWrapper;
using SharedWifi.Enum;
using SharedWifi.MacAddress;
using Xunit;

public class WrapperTests
{
    /// <summary>
    /// Model is static, so all five collections are emptied before each parse, and the count checks
    /// below assume they then hold only this file's results.
    /// </summary>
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
        // Both encodings of the same capture give nine descriptors, and this second count only
        // holds because Open discarded the first run's entries.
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
        // 0x28 is type 2 in the high nibble and subtype 8 in the low one.
        Assert.Equal(0x28u, qos.ItsFrameSupertype);
        Assert.True(qos.ItsRetryFlag);
        Assert.Equal(44, qos.ItsDuration);
        Assert.Equal(6u, qos.ItsChannel);
        Assert.Equal(54.0, qos.ItsDataRate);
        Assert.Equal(-55, qos.ItsRssi);
        Assert.Equal(PhyTypeEnum.G, qos.ItsPhyType);
        Assert.Equal(74u, qos.ItsByteCount);
        // 74 − 48 leaves 26 header bytes, the QoS data header: 24 bytes plus 2 of QoS control.
        Assert.Equal(48u, qos.ItsPayloadLength);
        // Compared after ToUniversalTime, so the local time zone of the test machine does not
        // matter.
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

        // An acknowledgment frame carries only a receiver address, so its transmitter, BSSID and
        // client are all absent.
        IPacketDescriptor ack = Frame(6);
        Assert.Null(ack.ItsTransmitterMacAddress);
        Assert.Null(ack.ItsBssidMacAddress);
        Assert.Null(ack.ItsClientMacAddress);

        // This frame comes from the access point, so the client is taken from the receiver, not
        // the transmitter.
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
        // The six bytes read big-endian: 00 is the most significant byte and 55 the least.
        Assert.Equal(0x001122334455ul, ap1.ItsUlongValue);
        Assert.Equal(MacAddressType.Unicast, ap1.ItsType);
        Assert.Equal(MacAddressType.Broadcast, Frame(0).ItsReceiverMacAddress.ItsType);
        // The low bit of the first byte (01) is set, but the address is not all ones, so it is
        // multicast rather than broadcast.
        Assert.Equal(MacAddressType.Multicast, Frame(5).ItsDestinationMacAddress.ItsType);
        Assert.Equal("01:00:5E:00:00:FB", Frame(5).ItsDestinationMacAddress.ToString());

        // Equality and CompareTo go by address value: one BSSID seen in different frames compares
        // equal, and the order between two access points is antisymmetric.
        Assert.True(ap1.Equals(Frame(5).ItsBssidMacAddress));
        Assert.False(ap1.Equals(ap2));
        Assert.Equal(0, ap1.CompareTo(Frame(8).ItsBssidMacAddress));
        Assert.True(ap1.CompareTo(ap2) < 0);
        Assert.True(ap2.CompareTo(ap1) > 0);
    }

    [Fact]
    public void AccessPointsFromBeacons()
    {
        Open("capture.pcap");
        Assert.Equal(4, Model.WifiAccessPointList.Count);
        IWiFiAccessPoint home = Model.WifiAccessPointList[0], cafe = Model.WifiAccessPointList[1];
        Assert.Equal(new byte[] { 6 }, home.ItsChannelList);
        Assert.Equal(new[] { "HomeNet" }, home.ItsSsidList);
        // Twelve rates exceed the eight that a Supported Rates element holds, so this list also
        // draws on Extended Supported Rates and keeps the order the rates are read in.
        Assert.Equal(new[] { 1f, 2, 5.5f, 11, 6, 9, 12, 18, 24, 36, 48, 54 }, home.ItsSupportedRates);
        Assert.Equal(100, home.ItsBeaconInterval);
        // 0x0411 includes the ESS bit 0x0001 and the privacy bit 0x0010 of the capability field.
        Assert.Equal(0x0411, home.ItsCapabilities);
        Assert.Equal(92, home.ItsRawIeData.Count);
        Assert.Equal(new[] { PhyTypeEnum.B }, home.ItsObservedPhyTypes);
        Assert.True(home.Its80211bFlag && home.Its80211nFlag && home.Its80211gProtectionFlag && home.ItsWpsFlag);
        Assert.False(cafe.Its80211bFlag || cafe.Its80211nFlag || cafe.Its80211gProtectionFlag || cafe.ItsWpsFlag);
        Assert.Equal(new byte[] { 36 }, cafe.ItsChannelList);
        Assert.Equal(new uint[] { 3, 0, 1, 2 }, Model.WifiAccessPointList.Select(ap => ap.ItsSecurityModeInt));
        // BssidToSsidDictionary is keyed by the BSSID's ulong value, not by the IMacAddress
        // object.
        Assert.Equal(new[] { "HomeNet", "Cafe", "OldRouter", "Office" }, Model.WifiAccessPointList.Select(ap => Model.BssidToSsidDictionary[ap.ItsMacAddress.ItsUlongValue]));
    }

    [Fact]
    public void ClientFromItsFrames()
    {
        Open("capture.pcap");
        IWiFiClient client = Assert.Single(Model.WifiClientList);
        Assert.Equal("66:77:88:99:AA:BB", client.ItsMacAddress.ToString());
        Assert.Equal(new[] { "HomeNet" }, client.ItsSsidList);
        Assert.Equal(new byte[] { 6 }, client.ItsChannelList);
        Assert.Equal(new[] { PhyTypeEnum.B, PhyTypeEnum.G }, client.ItsObservedPhyTypes);
        Assert.Equal(new[] { 1f, 2, 5.5f, 11 }, client.ItsSupportedRates);
        Assert.Equal(0x001122334455ul, Model.ClientToBssidDictionary[client.ItsMacAddress.ItsUlongValue].ItsUlongValue);
    }
}
