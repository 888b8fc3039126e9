using ParserLibInterface;
using MetaGeek.Shared.CoreWiFi;
using SharedWifi.Enum;
using SharedWifi.MacAddress;


namespace ParserLibWrapper
{
    public unsafe class Wrapper
    {
        uint _pdArraySize;
        uint _pdArrayIndex;

        string _fileType;

        bool _cancelling;

        string _fileName;

        Parser* _parser; // Unmanaged

        public Wrapper(string fileName)
        {
            _fileName = fileName;
        }

        public string getFileType() { return _fileType; }
    }
}
