/*
 * Holds application setting names as string constants, each equal to its member name, so code can
 * look settings up without retyping the key.
 */
namespace Prisanor.RENNENEX.Common
{
    public class ConfigurationKeys
    {
        /// <summary>
        /// Renaming a constant leaves its string unchanged, and the string is what the config file
        /// must contain.
        /// </summary>
        public const string DefaultScaleBottomExclusionFactor = "DefaultScaleBottomExclusionFactor";
        public const string DefaultScaleTopExclusionFactor = "DefaultScaleTopExclusionFactor";
        public const string ConnectionString = "ConnectionString";
        public const string DatabaseType = "DatabaseType";
        public const string SystemAccountName = "SystemAccountName";
        public const string AdminUserName = "AdminUserName";
        public const string BulkUploadWritePath = "BulkUploadWritePath";
        public const string BulkUploadReadPath = "BulkUploadReadPath";
    }
}
