/*
 * Wraps a client node as an IWiFiClient and keeps part of its data. The address becomes a
 * MacAddressWrapper, and the channel, SSID, PHY type and rate lists are kept as the same list
 * objects, not copies.
 */
using System.Collections.Generic;
using SharedWifi.Enum;
using SharedWifi.MacAddress;
using MetaGeek.Shared.CoreWiFi;

namespace ParserLibWrapper
{
    public class WifiClientWrapper : IWiFiClient
    {
        private IMacAddress _macAddress;
        private List<byte> _channelList;
        private List<string> _ssidList;
        private List<PhyTypeEnum> _observedPhyTypes;
        private List<float> _supportedRates;

        internal WifiClientWrapper(WifiNode client)
        {
            // Unlike the descriptor's Address helper there is no null check here, so
            // client.Address must not be null.
            _macAddress = new MacAddressWrapper(client.Address);
            _channelList = client.Channels;
            _ssidList = client.Ssids;
            _observedPhyTypes = client.PhyTypes;
            _supportedRates = client.Rates;
        }

        public virtual IMacAddress ItsMacAddress { get { return _macAddress; } }

        public virtual List<byte> ItsChannelList { get { return _channelList; } }

        public virtual List<string> ItsSsidList { get { return _ssidList; } }
       
        public virtual List<PhyTypeEnum> ItsObservedPhyTypes { get { return _observedPhyTypes; } }

        public virtual List<float> ItsSupportedRates { get { return _supportedRates; } }
    }
}
