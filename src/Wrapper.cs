/*
 * Loads a capture file through the native Parser and adds its results to the static Model
 * collections. The file name is marshaled into a UTF-16 buffer that lasts only for the Parser
 * constructor call. The constructor then wraps every packet descriptor, then every access point,
 * recording BSSID to SSID, then every client, recording client to BSSID when it is known.
 */
using ParserLibInterface;
using MetaGeek.Shared.CoreWiFi;
using SharedWifi.Enum;
using SharedWifi.MacAddress;
using msclr.interop;
using System.Linq;


namespace ParserLibWrapper
{
    public unsafe class Wrapper
    {
        uint _pdArraySize;
        uint _pdArrayIndex;

        string _fileType;

        bool _cancelling;

        string _fileName;

        Parser _parser; // Unmanaged

        public Wrapper(string fileName)
        {
            _fileName = fileName;
            char* name;
            using (marshal_context context = new marshal_context())
            {
                // The context disposes this marshaler when the using block ends, which frees the
                // buffer that name points to.
                context._clean_up_list.AddLast(new UnicodeStringMarshaler(&name, fileName));
                _parser = new Parser(name);
            }
            _fileType = _parser.FileType;
            _pdArraySize = (uint)_parser.PacketDescriptors.Count;
            for (_pdArrayIndex = 0; _pdArrayIndex < _pdArraySize; _pdArrayIndex++)
                Model.PacketDescriptorList.Add(new PacketDescriptorWrapper(_parser.PacketDescriptors[(int)_pdArrayIndex]));
            foreach (WifiNode ap in _parser.AccessPoints)
            {
                WifiAccessPointWrapper accessPoint = new WifiAccessPointWrapper(ap);
                Model.WifiAccessPointList.Add(accessPoint);
                // LastOrDefault stores the node's last SSID, or null when its SSID list is empty.
                // A BSSID seen again replaces the earlier entry.
                Model.BssidToSsidDictionary[accessPoint.ItsMacAddress.ItsUlongValue] = ap.Ssids.LastOrDefault();
            }
            foreach (WifiNode client in _parser.Clients)
            {
                WifiClientWrapper wifiClient = new WifiClientWrapper(client);
                Model.WifiClientList.Add(wifiClient);
                if (client.Bssid != null)
                    Model.ClientToBssidDictionary[wifiClient.ItsMacAddress.ItsUlongValue] = new MacAddressWrapper(client.Bssid);
            }
        }

        public string getFileType() { return _fileType; }
    }
}
