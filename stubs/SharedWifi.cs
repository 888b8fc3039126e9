// Stand-in for MetaGeek's SharedWifi assembly, which is not here: only the types and members this library uses.
using System;

namespace SharedWifi.MacAddress
{
    public enum MacAddressType { Unicast, Multicast, Broadcast }

    public interface IMacAddress : IComparable<IMacAddress>
    {
        byte[] ItsBytes { get; }
        MacAddressType ItsType { get; }
        ulong ItsUlongValue { get; }
        ulong ItsUlongRadioValue { get; }
        string ItsStringValue { get; }
        ulong toLong();
    }
}

namespace SharedWifi.Enum
{
    public enum PhyTypeEnum { Unknown, A, B, G }
}
