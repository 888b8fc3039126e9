/*
 * Turns one parsed packet record into a descriptor object. The internal constructor copies the
 * record's scalar fields and wraps each address byte array in a MacAddressWrapper, leaving null
 * addresses null. Problem flags, ESSID, SSID, time delta and both vendor strings have setters, so
 * other code can add them after construction. The combined frame type, the retry flag and the
 * timestamp are worked out from the stored fields on every read.
 */
using System;
using ParserLibInterface;
using SharedWifi.Enum;
using SharedWifi.MacAddress;

namespace ParserLibWrapper
{
    public class PacketDescriptorWrapper : IPacketDescriptor
    {
        IMacAddress _bssidMacAddress;
        IMacAddress _clientMacAddress;
        IMacAddress _destinationAddress;
        IMacAddress _receiverAddress;
        IMacAddress _sourceAddress;
        IMacAddress _transmitterAddress;

        uint _byteCount;
        double _airTimeMs;
        double _arbitrationTimeMs;
        double _dataRate;
        bool _fromBssidToClientFlag;
        /// <summary>
        /// Both frame fields start at 0xFFFF, so a descriptor built with the parameterless
        /// constructor reports 0xFFFF as its type and subtype rather than 0.
        /// </summary>
        uint _frameSubtype = 0xFFFF;
        uint _frameType = 0xFFFF;
        byte _flags;
        byte _problemFlags;
        uint _channel;
        int _rssi;
        ushort _duration;
        uint _reason;
        uint _packetCount;
        uint _payloadLength;
        byte _bandwidth;
        byte _nss;
        PhyTypeEnum _phyType;
        string _bssidVendor;
        string _clientVendor;
        /// <summary>
        /// Stored as Int64, but ItsSecondsSinceEpoch returns it as a uint, which keeps only the low
        /// 32 bits.
        /// </summary>
        Int64 _secondsSinceEpoch;
        uint _microseconds;
        TimeSpan _timeDelta;
        string _essid;
        string _ssid;

        public virtual double ItsAirTimeMs { get { return _airTimeMs; } }

        public virtual double ItsArbitrationTimeMs { get { return _arbitrationTimeMs; } }

        public virtual IMacAddress ItsBssidMacAddress { get { return _bssidMacAddress; } }

        public virtual uint ItsByteCount { get { return _byteCount; } }

        public virtual uint ItsChannel { get { return _channel; } }

        public virtual IMacAddress ItsClientMacAddress { get { return _clientMacAddress; } }

        public virtual double ItsDataRate { get { return _dataRate; } }

        public virtual byte ItsBandwidth { get { return _bandwidth; } }

        public virtual byte ItsNss { get { return _nss; } }

        public virtual PhyTypeEnum ItsPhyType { get { return _phyType; } }

        public virtual IMacAddress ItsDestinationMacAddress { get { return _destinationAddress; } }

        public virtual ushort ItsDuration { get { return _duration; } }

        public virtual byte ItsFlags { get { return _flags; } }

        public virtual uint ItsFrameSubtype { get { return _frameSubtype; } }

        /// <summary>
        /// Puts the type above a 4-bit subtype: type 2 with subtype 8 gives 0x28. With both fields
        /// at their 0xFFFF defaults the result is 0xFFFFF, because the subtype overlaps the shifted
        /// type.
        /// </summary>
        public virtual uint ItsFrameSupertype { get { return (_frameType << 4) | _frameSubtype; } }

        public virtual uint ItsFrameType { get { return _frameType; } }

        public virtual bool ItsFromBssidToClientFlag { get { return _fromBssidToClientFlag; } }

        public virtual uint ItsMicroseconds { get { return _microseconds; } }

        public virtual uint ItsPacketCount { get { return _packetCount; } }

        public virtual uint ItsPayloadLength { get { return _payloadLength; } }
        
        public virtual byte ItsProblemFlags { get { return _problemFlags; } set{_problemFlags = value;} }

        public virtual uint ItsReason { get { return _reason; } }

        public virtual IMacAddress ItsReceiverMacAddress { get { return _receiverAddress; } }

        /// <summary>
        /// Tests bit 3 of the flags byte, the 802.11 retry bit: flags 0x08 or 0x48 give true, and
        /// 0x04 gives false.
        /// </summary>
        public virtual bool ItsRetryFlag { get { return ((_flags >> 3) & 1) == 1; } }

        public virtual int ItsRssi { get { return _rssi; } }

        public virtual uint ItsSecondsSinceEpoch { get { return (uint)_secondsSinceEpoch; } }

        /// <summary>
        /// The parsing constructor chains to this one, so both vendor strings stay null until a
        /// setter fills them.
        /// </summary>
        public PacketDescriptorWrapper() : base() { _bssidVendor = null; _clientVendor = null; }

        internal PacketDescriptorWrapper(PacketDescriptor pd) : this()
        {
            // Each address goes through Address, so an address missing from the record becomes a
            // null property rather than a wrapper around null.
            _bssidMacAddress = Address(pd.Bssid);
            _clientMacAddress = Address(pd.Client);
            _destinationAddress = Address(pd.Destination);
            _receiverAddress = Address(pd.Receiver);
            _sourceAddress = Address(pd.Source);
            _transmitterAddress = Address(pd.Transmitter);
            _byteCount = pd.ByteCount;
            _dataRate = pd.DataRate;
            _fromBssidToClientFlag = pd.FromBssidToClient;
            _frameSubtype = pd.FrameSubtype;
            _frameType = pd.FrameType;
            _flags = pd.Flags;
            _channel = pd.Channel;
            _rssi = pd.Rssi;
            _duration = pd.Duration;
            _reason = pd.Reason;
            _packetCount = pd.PacketCount;
            _payloadLength = pd.PayloadLength;
            _phyType = pd.PhyType;
            _secondsSinceEpoch = pd.Seconds;
            _microseconds = pd.Microseconds;
            _ssid = pd.Ssid;
        }

        /// <summary>
        /// Returns null for null input. Otherwise the array needs at least six bytes before
        /// ToString is called on the result.
        /// </summary>
        static IMacAddress Address(byte[] bytes) { return bytes == null ? null : new MacAddressWrapper(bytes); }

        public virtual IMacAddress ItsSourceMacAddress { get { return _sourceAddress; } }

        public virtual string ItsEssid { get { return _essid; } set { _essid = value; } }

        public virtual string ItsSsid { get { return _ssid; } set { _ssid = value; } }

        public virtual DateTime ItsTimeStamp
        {
            get
            {
                // Adds whole seconds to the Unix epoch, then ten ticks per microsecond, then
                // converts to local time on every read. For example, seconds 0 and microseconds
                // 500000 give 00:00:00.5 UTC before the conversion.
                return DateTime.UnixEpoch.AddSeconds(_secondsSinceEpoch)
                    .AddTicks(_microseconds * TimeSpan.TicksPerMicrosecond).ToLocalTime();
            }
        }

        public virtual TimeSpan ItsTimeDelta { get { return _timeDelta; } set { _timeDelta = value; } }

        public virtual IMacAddress ItsTransmitterMacAddress { get { return _transmitterAddress; } }

        public virtual string ItsBssidVendor { get { return _bssidVendor; } set { _bssidVendor = value; } }

        public virtual string ItsClientVendor { get { return _clientVendor; } set { _clientVendor = value; } }
    }
}
