/*
 * Checks that SignHelper.Verify refuses a signature file, a JSON map from key file name to hex
 * signature, that it cannot check. A known key name with no public key behind it must not verify,
 * whether the call returns false or throws. An unknown name throws with a fixed message.
 */
using AI.Common.PathUtils;
using AI.Enterprise.Utilities;
using Xunit;

namespace Security.Tests.Utilities;

public class SignHelperTests
{
    [Fact]
    public void RefusesWhatItCannotVerify()
    {
        var dir = SystemPath.CreateRandomTempDirectory();
        try
        {
            var data = "release"u8.ToArray();
            var signFile = dir.Append("release.sign");

            // The release key's name, but the build holds no public key for it.
            signFile.WriteAllText("{\"ReleaseSignPrivateKey.2018.06.pem\": \"00ff\"}");
            // Either refusal is accepted here, so an exception counts the same as false.
            bool verified;
            try
            {
                verified = SignHelper.Verify(signFile, data);
            }
            catch (Exception)
            {
                verified = false;
            }
            Assert.False(verified);

            signFile.WriteAllText("{\"SomeOtherKey.pem\": \"00ff\"}");
            Assert.Equal("Private and public key match not found.", Assert.Throws<Exception>(() => SignHelper.Verify(signFile, data)).Message);
        }
        finally
        {
            dir.Delete();
        }
    }
}
