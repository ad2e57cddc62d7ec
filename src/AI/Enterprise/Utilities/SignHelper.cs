/*
 * Verifies a detached RSA-PSS signature with SHA-256 over a byte array, using BouncyCastle. The
 * signature file is JSON that maps key names to hex signatures. GetSignInformation picks the entry
 * whose name appears in KeysFileNamesMapping, and GetPublicKey opens the matching public key
 * embedded as a resource in this assembly.
 */
using AI.Common.PathUtils;

using Newtonsoft.Json;

using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.OpenSsl;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace AI.Enterprise.Utilities;

public static class SignHelper
{
    public static bool Verify(SystemPath signPath, byte[] data)
    {
        (string keyFile, string signature) = GetSignInformation(signPath);
        using TextReader reader = new StreamReader(GetPublicKey(keyFile));
        PemReader pr = new(reader);
        RsaKeyParameters asymmetricKeyParameter = (RsaKeyParameters)pr.ReadObject();
        byte[] signHex = HexStringToByteArray(signature);
        PssSigner pssSigner = new(new RsaEngine(), new Sha256Digest());
        pssSigner.Init(false, asymmetricKeyParameter);
        pssSigner.BlockUpdate(data, 0, data.Length);
        bool verifyResult = pssSigner.VerifySignature(signHex);
        return verifyResult;
    }

    /// <summary>
    /// Maps a key name found in signature files to the embedded public key resource. Only the names
    /// listed here are accepted.
    /// </summary>
    private static readonly Dictionary<string, string> KeysFileNamesMapping = new() { { "ReleaseSignPrivateKey.2018.06.pem", "ReleaseSignPublickKey.2018.06.pub" } };

    private static (string PublicKey, string Signature) GetSignInformation(SystemPath signPath)
    {
        Dictionary<string, string> signs = JsonConvert.DeserializeObject<Dictionary<string, string>>(signPath.ReadAllText());
        // Entries are scanned from the end, so when several known names appear, the one enumerated
        // last wins.
        foreach (KeyValuePair<string, string> sign in signs.Reverse())
        {
            if (KeysFileNamesMapping.ContainsKey(sign.Key))
            {
                return (KeysFileNamesMapping[sign.Key], sign.Value);
            }
        }
        throw new Exception("Private and public key match not found.");
    }

    /// <summary>
    /// Reads two hex digits per byte, starting at each even offset: "0aFF" gives 0x0A and 0xFF. An
    /// odd-length string throws on its final Substring.
    /// </summary>
    private static byte[] HexStringToByteArray(string hex) => Enumerable.Range(0, hex.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();

    private static Stream GetPublicKey(string publicKeyName)
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        // The resource name is the assembly name, a dot, then the file name from the mapping.
        return assembly.GetManifestResourceStream(assembly.GetName().Name + "." + publicKeyName);
    }
}
