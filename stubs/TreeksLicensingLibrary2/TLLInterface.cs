// Stand-in for the licensing library's client, whose licence server can't be had here. It always
// refuses: no licence is ever loaded, and every activation returns a refusal text, which is neither
// the success reply nor the manual-activation prefix. No key, date or setting makes it accept.
namespace TreeksLicensingLibrary2.EasyIntegration
{
    public class License
    {
        public bool IsDemo { get; set; }
    }

    public class TLLInterface
    {
        private const string Refusal = "Refused: the licence server stand-in accepts no activation.";

        public TLLInterface(byte[] key, string product)
        {
        }

        public License MyLicense { get; private set; }

        public bool IsLicenseValid()
        {
            return false;
        }

        public string ActivateTrial(string name)
        {
            return Refusal;
        }

        public string ActivateHWID()
        {
            return Refusal;
        }

        public string ActivateSerial(string serial, string code, string name, string email)
        {
            return Refusal;
        }
    }
}
