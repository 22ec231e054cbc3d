// Plain stand-ins for the vendor's COM registration DLLs (PrjSensysIXBRLRegDLL, PrjEvnolixIXBRLRegDLL),
// whose algorithm is not available. Only the members the program calls are here. "Encrypt" is Base64 of
// the UTF-8 text and "decrypt" is its inverse; the key is neither used nor changed. Text that is not Base64
// cannot be decrypted and throws a FormatException. These are ordinary managed classes, not COM objects.
using System;
using System.Text;

namespace PrjSensysIXBRLRegDLL {
    public class ClsSensysRegClass {
        public string NetDataEncrypt1(ref string data, ref string key) {
            return RegistrationText.Encode(data);
        }

        public string NetDataDecrypt1(ref string data, ref string key) {
            return RegistrationText.Decode(data);
        }
    }

    internal static class RegistrationText {
        internal static string Encode(string data) {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(data ?? string.Empty));
        }

        internal static string Decode(string data) {
            string text = (data ?? string.Empty).Trim();
            try {
                return Encoding.UTF8.GetString(Convert.FromBase64String(text));
            } catch (FormatException exc) {
                throw new FormatException("The registration text could not be decrypted: it is not in the expected format.", exc);
            }
        }
    }
}

namespace PrjEvnolixIXBRLRegDLL {
    public class ClsEvnolixRegClass {
        public string NetDataEncrypt1(ref string data, ref string key) {
            return PrjSensysIXBRLRegDLL.RegistrationText.Encode(data);
        }

        public string NetDataDecrypt1(ref string data, ref string key) {
            return PrjSensysIXBRLRegDLL.RegistrationText.Decode(data);
        }
    }
}
