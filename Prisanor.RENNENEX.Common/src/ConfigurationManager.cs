/*
 * Reads one entry from the application's appSettings and throws instead of returning null when the
 * key is absent.
 */
using System;
using System.Configuration;

namespace Prisanor.RENNENEX.Common
{
    public class ConfigurationManager
    {
        public static string GetValue(string key)
        {
            string val;
            val = global::System.Configuration.ConfigurationManager.AppSettings[key];

            // An empty value still passes. Only a missing key throws, and the message names the
            // config file's path.
            if (val == null)
                throw new ConfigurationErrorsException(key + " does not exist in the config file " + AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            return val;
        }
    }
}
