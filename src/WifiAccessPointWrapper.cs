/*
 * Captures an access point node as an IWiFiAccessPoint. The MAC bytes are wrapped, flags and
 * security mode are copied by value, and the list properties return the node's own list objects,
 * so a change made through either one is visible in both. Beacon interval and capabilities are the
 * only values that can be set later.
 */
using System;
using System.Collections.Generic;
using SharedWifi.Enum;
using SharedWifi.MacAddress;
using MetaGeek.Shared.CoreWiFi;


namespace ParserLibWrapper
{
    public class WifiAccessPointWrapper : IWiFiAccessPoint
    {
        private IMacAddress _macAddress;
        private List<byte> _channelList;
        private List<byte> _rawIeData;
        private List<string> _ssidList;
        private ushort _beaconInterval;
        private ushort _capabilities;
        private bool _80211bFlag;
        private bool _80211nFlag;
        private bool _80211gProtectionFlag;
        private bool _wpsFlag;
        private uint _securityMode;
        private List<PhyTypeEnum> _observedPhyTypes;
        private List<float> _supportedRates;

        /// <summary>
        /// ap.Address must not be null, because the MacAddressWrapper constructor iterates over it.
        /// </summary>
        internal WifiAccessPointWrapper(WifiNode ap)
        {
            _macAddress = new MacAddressWrapper(ap.Address);
            _channelList = ap.Channels;
            _rawIeData = ap.RawIeData;
            _ssidList = ap.Ssids;
            // These two are assigned through their virtual property setters, so an override in a
            // derived class runs before that class's constructor body.
            ItsBeaconInterval = ap.BeaconInterval;
            ItsCapabilities = ap.Capabilities;
            _80211bFlag = ap.B;
            _80211nFlag = ap.N;
            _80211gProtectionFlag = ap.GProtection;
            _wpsFlag = ap.Wps;
            _securityMode = ap.SecurityMode;
            _observedPhyTypes = ap.PhyTypes;
            _supportedRates = ap.Rates;
        }

        public virtual IMacAddress ItsMacAddress { get { return _macAddress; } }

        public virtual List<byte> ItsChannelList { get { return _channelList; } }

        public virtual List<byte> ItsRawIeData { get { return _rawIeData; } }

        public virtual List<string> ItsSsidList { get { return _ssidList; } }
        
        public virtual bool Its80211bFlag { get { return _80211bFlag; } }

        public virtual bool Its80211nFlag { get { return _80211nFlag; } }

        public virtual bool Its80211gProtectionFlag { get { return _80211gProtectionFlag; } }

        public virtual bool ItsWpsFlag { get { return _wpsFlag; } }

        /// <summary>
        /// Returns the node's raw integer, with no decoding here.
        /// </summary>
        public virtual uint ItsSecurityModeInt { get { return _securityMode; } }

        public virtual UInt16 ItsBeaconInterval { get; set; }

        public virtual UInt16 ItsCapabilities { get; set; }

        public virtual List<PhyTypeEnum> ItsObservedPhyTypes { get { return _observedPhyTypes; } }

        public virtual List<float> ItsSupportedRates { get { return _supportedRates; } }
    }
}
