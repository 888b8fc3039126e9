/*
 * Wraps a MAC address byte array and works out its big-endian integer value and its broadcast,
 * multicast or unicast type once, in the constructor. Comparison, equality and hashing all use
 * that cached integer, while ToString formats the first six bytes.
 */
using SharedWifi.MacAddress;
using System;

namespace ParserLibWrapper
{
    public class MacAddressWrapper : IMacAddress
    {
        /// <summary>
        /// Holds the caller's array itself, so later changes to that array show in ItsBytes and
        /// ToString but not in the cached integer or type.
        /// </summary>
        private byte[] _bytes;
        private ulong _uLongValue;
        private MacAddressType _macAddressType;

        public MacAddressWrapper(byte[] bytes)
        {
            _bytes = bytes;
            // Folds the bytes most significant first, so 00:11:22:33:44:55 becomes 0x001122334455.
            foreach (byte b in bytes)
                _uLongValue = (_uLongValue << 8) | b;
            // Broadcast needs all six bytes to be 0xFF. Otherwise the low bit of the first byte
            // (the group bit) decides: 01:00:5E:00:00:01 is multicast and 00:11:22:33:44:55 is
            // unicast.
            _macAddressType = _uLongValue == 0xFFFFFFFFFFFF ? MacAddressType.Broadcast
                : (bytes[0] & 1) == 1 ? MacAddressType.Multicast : MacAddressType.Unicast;
        }

        public virtual byte[] ItsBytes { get { return _bytes; } }
        public virtual MacAddressType ItsType { get { return this._macAddressType; } }
        public virtual ulong ItsUlongValue { get { return this._uLongValue; } }       
        public virtual ulong ItsUlongRadioValue { get { return this._uLongValue >> 4; } }
        public virtual string ItsStringValue { get { return ""; } }

        public virtual int CompareTo(IMacAddress other) 
        {
            if (_uLongValue == other.ItsUlongValue)
                return 0;
            return _uLongValue < other.ItsUlongValue ? -1 : 1;
        }

        public override bool Equals(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            return _uLongValue == ((IMacAddress)obj).ItsUlongValue;
        }

        public override int GetHashCode()
        {
            // Adds the high and low 32-bit halves, which for a 48-bit address folds the top 16
            // bits into the lower word.
            return (int)(_uLongValue >> 32) + (int)_uLongValue;
        }

        public override string ToString()
        {
            return string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}",
                        _bytes[0],
                        _bytes[1],
                        _bytes[2],
                        _bytes[3],
                        _bytes[4],
                        _bytes[5]
                       );
        }

        public virtual ulong toLong() { return _uLongValue; }
    }
}
