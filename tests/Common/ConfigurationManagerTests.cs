/*
 * Pins down three outcomes of GetValue: a set key yields its text, a key set to empty yields an
 * empty string, and an absent key throws ConfigurationErrorsException instead of returning null.
 */
using System.Configuration;
using Xunit;
using Config = Prisanor.RENNENEX.Common.ConfigurationManager;

namespace Prisanor.Tests.Common
{
    //-----------------------------------------------------------------------------------------
    // ConfigurationManager.GetValue over the test assembly's app.config
    //-----------------------------------------------------------------------------------------
    public class ConfigurationManagerTests
    {
        [Fact]
        public void GetValue_PresentEmptyAndMissingKeys()
        {
            Assert.Equal("0.1", Config.GetValue("DefaultScaleTopExclusionFactor"));
            Assert.Equal("", Config.GetValue("BulkUploadReadPath"));
            Assert.Throws<ConfigurationErrorsException>(() => Config.GetValue("NoSuchKey"));
        }
    }
}
