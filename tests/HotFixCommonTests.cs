/*
 * Calls HotFixCommon's static helpers directly in this process: the AES-256 string encryption, the
 * registry reader's two outcomes and the error record builder. The encryption test writes both key
 * values through SampleInstallation before it encrypts anything, because the helpers are expected
 * to read their keys from that registry key. Every check goes through Runner.Assert, which throws
 * on the first false condition.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using HotFixCommonWorkSpace;
using Microsoft.Web.Services3.Security.Cryptography;

namespace HotFix.Tests
{
    public static class HotFixCommonTests
    {
        /// <summary>
        /// LocalMachine key that holds the current and the previous encryption key value.
        /// </summary>
        const string KeyPath = @"SOFTWARE\WELBEZA\BRALAVELEncryptionKey";

        /// <summary>A value encrypted with the registry's m_HashKey decrypts back; one from m_Previous_HashKey falls back to that key.</summary>
        public static void Aes256RoundTripAndPreviousKeyFallBack()
        {
            SampleInstallation.SetRegistry(KeyPath, "m_HashKey", "sample-hash-key");
            SampleInstallation.SetRegistry(KeyPath, "m_Previous_HashKey", "previous-key");

            string encrypted = HotFixCommon.encryptStringUsingAES256("Data Source=db;Password=p");
            // Only shows that the output differs from the input; its format is not checked.
            Runner.Assert(encrypted != "Data Source=db;Password=p", "not encrypted");
            Runner.Assert(HotFixCommon.decryptStringUsingAES256(encrypted) == "Data Source=db;Password=p", "round trip");

            // Encrypts with the library's AES256 directly, keyed by the UTF-8 bytes of the
            // previous key and Base64-encoded, so the check below needs the helper to try
            // m_Previous_HashKey.
            AES256 old = new AES256 { KeyBytes = Encoding.UTF8.GetBytes("previous-key") };
            string oldValue = Convert.ToBase64String(old.EncryptionFormatter.Encrypt(Encoding.UTF8.GetBytes("old-secret")));
            Runner.Assert(HotFixCommon.decryptStringUsingAES256(oldValue) == "old-secret", "previous key fall-back");
        }

        /// <summary>ReadWelbezaRegistry gives a present value, and a message with a null value for a missing one.</summary>
        public static void ReadWelbezaRegistryPresentAndMissing()
        {
            SampleInstallation.SetRegistry(@"SOFTWARE\Welbeza", "Port Number", "8080");
            string value;
            // Success is a null message together with the value in the out parameter.
            Runner.Assert(HotFixCommon.ReadWelbezaRegistry("Port Number", out value) == null && value == "8080", "present: " + value);
            // The out value must be set back to null here, although it held 8080 from the call
            // above.
            Runner.Assert(HotFixCommon.ReadWelbezaRegistry("No Such Value", out value) == "Registry key not found." && value == null, "missing");
        }

        /// <summary>The error record carries the caller's method name with and without an exception.</summary>
        public static void PrepareErrorXmlNamesTheMethod()
        {
            string plain = HotFixCommon.PrepareErrorXML(null, "plain message", "Caller");
            Runner.Assert(plain.Contains("<FUNCTIONNAME>Caller</FUNCTIONNAME>") && plain.Contains("<MESSAGE>plain message</MESSAGE>"), plain);

            // With a null message, the MESSAGE element is expected to carry the exception's
            // Message, here bad key.
            string caught = HotFixCommon.PrepareErrorXML(new CryptographicException("bad key"), null, "Caller");
            Runner.Assert(caught.Contains("<FUNCTIONNAME>Caller</FUNCTIONNAME>") && caught.Contains("<MESSAGE>bad key</MESSAGE>"), caught);
        }
    }
}
