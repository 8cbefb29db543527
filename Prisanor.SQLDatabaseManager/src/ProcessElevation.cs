namespace Prisanor.SQLDatabaseManager
{
    /// <summary>
    /// Contains methods for process elevation management
    /// </summary>
    public class ProcessElevation
    {
        /// <summary>
        /// Based on Microsofts TOKEN_ELEVAION_TYPE
        /// </summary>
        public enum TokenElevationType
        {
            /// <summary>
            /// TokenElevationTypeDefault - User does not have a split token (user does not have a limited token).
            /// This is the case when either (a) UAC is disabled, (b) the user is not a member of the Administrators group, or
            /// (c) the process is running on an operating system that does not support UAC.
            /// </summary>
            TokenElevationTypeDefault = 1,
            /// <summary>
            /// TokenElevationTypeFull - User has a split token, and the process is running elevated.
            /// </summary>
            TokenElevationTypeFull,
            /// <summary>
            /// TokenElevationTypeLimited - User has a split token, but the process is not running elevated.
            /// </summary>
            TokenElevationTypeLimited
        }

        /// <summary>
        /// Based on Microsofts TOKEN_INFORMATION_CLASS
        /// </summary>
        public enum TokenInformation
        {
            /// <summary>
            /// The buffer receives a TOKEN_USER structure that contains the user account of the 
            /// token.
            /// </summary>
            TokenUser = 1,
            /// <summary>
            /// The buffer receives a TOKEN_GROUPS structure that contains the group accounts 
            /// associated with the token.
            /// </summary>
            TokenGroups,
            /// <summary>
            /// The buffer receives a TOKEN_PRIVILEGES structure that contains the privileges 
            /// of the token.
            /// </summary>
            TokenPrivileges,
            /// <summary>
            /// The buffer receives a TOKEN_OWNER structure that contains the default owner 
            /// security identifier (SID) for newly created objects.
            /// </summary>
            TokenOwner,
            /// <summary>
            /// The buffer receives a TOKEN_PRIMARY_GROUP structure that contains the default 
            /// primary group SID for newly created objects.
            /// </summary>
            TokenPrimaryGroup,
            /// <summary>
            /// The buffer receives a TOKEN_DEFAULT_DACL structure that contains the default 
            /// DACL for newly created objects.
            /// </summary>
            TokenDefaultDacl,
            /// <summary>
            /// The buffer receives a TOKEN_SOURCE structure that contains the source of the 
            /// token. TOKEN_QUERY_SOURCE access is needed to retrieve this information.
            /// </summary>
            TokenSource,
            /// <summary>
            /// The buffer receives a TOKEN_TYPE value that indicates whether the token is a 
            /// primary or impersonation token.
            /// </summary>
            TokenType,
            /// <summary>
            /// The buffer receives a SECURITY_IMPERSONATION_LEVEL value that indicates the 
            /// impersonation level of the token. If the access token is not an impersonation 
            /// token, the function fails.
            /// </summary>
            TokenImpersonationLevel,
            /// <summary>
            /// The buffer receives a TOKEN_STATISTICS structure that contains various token 
            /// statistics.
            /// </summary>
            TokenStatistics,
            /// <summary>
            /// The buffer receives a TOKEN_GROUPS structure that contains the list of restricting 
            /// SIDs in a restricted token.
            /// </summary>
            TokenRestrictedSids,
            /// <summary>
            /// The buffer receives a DWORD value that indicates the Terminal Services session 
            /// identifier that is associated with the token.
            /// </summary>
            TokenSessionId,
            /// <summary>
            /// The buffer receives a TOKEN_GROUPS_AND_PRIVILEGES structure that contains the 
            /// user SID, the group accounts, the restricted SIDs, and the authentication ID 
            /// associated with the token.
            /// </summary>
            TokenGroupsAndPrivileges,
            /// <summary>
            /// Reserved.
            /// </summary>
            TokenSessionReference,
            /// <summary>
            /// The buffer receives a DWORD value that is nonzero if the token includes the 
            /// SANDBOX_INERT flag.
            /// </summary>
            TokenSandBoxInert,
            /// <summary>
            /// Reserved.
            /// </summary>
            TokenAuditPolicy,
            /// <summary>
            /// The buffer receives a TOKEN_ORIGIN value. 
            /// </summary>
            TokenOrigin,
            /// <summary>
            /// The buffer receives a TOKEN_ELEVATION_TYPE value that specifies the elevation 
            /// level of the token. 
            /// </summary>
            TokenElevationType,
            /// <summary>
            /// The buffer receives a TOKEN_LINKED_TOKEN structure that contains a handle to 
            /// another token that is linked to this token.
            /// </summary>
            TokenLinkedToken,
            /// <summary>
            /// The buffer receives a TOKEN_ELEVATION structure that specifies whether the token 
            /// is elevated. 
            /// </summary>
            TokenElevation,
            /// <summary>
            /// The buffer receives a DWORD value that is nonzero if the token has ever been 
            /// filtered.
            /// </summary>
            TokenHasRestrictions,
            /// <summary>
            /// The buffer receives a TOKEN_ACCESS_INFORMATION structure that specifies security 
            /// information contained in the token.
            /// </summary>
            TokenAccessInformation,
            /// <summary>
            /// The buffer receives a DWORD value that is nonzero if virtualization is allowed 
            /// for the token.
            /// </summary>
            TokenVirtualizationAllowed,
            /// <summary>
            /// The buffer receives a DWORD value that is nonzero if virtualization is enabled 
            /// for the token.
            /// </summary>
            TokenVirtualizationEnabled,
            /// <summary>
            /// The buffer receives a TOKEN_MANDATORY_LABEL structure that specifies the token's 
            /// integrity level.
            /// </summary>
            TokenIntegrityLevel,
            /// <summary>
            /// The buffer receives a DWORD value that is nonzero if the token has the UIAccess 
            /// flag set.
            /// </summary>
            TokenUiAccess,
            /// <summary>
            /// The buffer receives a TOKEN_MANDATORY_POLICY structure that specifies the token's 
            /// mandatory integrity policy.
            /// </summary>
            TokenMandatoryPolicy,
            /// <summary>
            /// The buffer receives the token's logon security identifier (SID).
            /// </summary>
            TokenLogonSid,
            /// <summary>
            /// The maximum value for this enumeration
            /// </summary>
            MaxTokenInfoClass
        }



        /// <summary>
        /// The TOKEN_QUERY access token is the value used for <see cref="OpenProcessToken"/> 
        /// when opening a process token with the intent of reading the information contained 
        /// within it.
        /// </summary>
        public const int TOKEN_QUERY = 0x0008;

        /// <summary>
        /// Platform Invokation of the Advapi32.dll OpenProcessToken method
        /// </summary>
        /// <param name="processHandle">The process handle</param>
        /// <param name="desiredAccess">One of the TokenAccessLevel constants</param>
        /// <param name="tokenHandle">When the function returns successfully, this variable contains 
        /// a value which represents the token associated with the process identified by the 
        /// processHandle parameter.</param>
        /// <returns>True if successful. False otherwise.</returns>
        [System.Runtime.InteropServices.DllImport("Advapi32.dll", SetLastError = false)]
        public static extern bool OpenProcessToken
            (
                System.IntPtr processHandle,
                int desiredAccess,
                out System.IntPtr tokenHandle
            );

        /// <summary>
        /// Returns information about an access token. 
        /// </summary>
        /// <param name="tokenHandle">A handle to an access token from which information is retrieved.</param>
        /// <param name="info">One of the TOKEN_INFORMATION enumerations.</param>
        /// <param name="tokenInformation">A pointer to a buffer the function fills with the requested 
        /// information. The structure put into this buffer depends upon the value of the 
        /// TokenInfoClass parameter.</param>
        /// <param name="tokenInformationLength">Specifies the size, in bytes, of the buffer pointed 
        /// to by the TokenInformation parameter. If TokenInformation is NULL, this parameter 
        /// must be zero.</param>
        /// <param name="returnLength">A pointer to a variable that receives the number of bytes 
        /// needed for the buffer pointed to by the TokenInformation parameter. If this 
        /// value is larger than the value specified in the TokenInformationLength parameter, 
        /// the function fails and stores no data in the buffer.</param>
        /// <returns>True if successful. False otherwise.</returns>
        [System.Runtime.InteropServices.DllImport("Advapi32.dll", SetLastError = false)]
        public static extern bool GetTokenInformation
            (
                System.IntPtr tokenHandle,
                TokenInformation info,
                ref System.IntPtr tokenInformation,
                int tokenInformationLength,
                out uint returnLength
            );

        /// <summary>
        /// Reads the elevation type of the current process token on every access, and nothing is
        /// cached. The result is only meaningful on systems that support UAC.
        /// TokenElevationTypeFull means the process is running elevated, and
        /// TokenElevationTypeLimited means the user is an administrator but this process is not
        /// elevated. TokenInformation.TokenElevationType relies on the enum starting at 1 and
        /// keeping Windows' order, which gives it the value 18. Inserting or removing a member
        /// above it would make the call request a different information class.
        /// </summary>
        public static TokenElevationType CurrentElevation
        {
            // The cast on return reads the low 32 bits of the IntPtr that GetTokenInformation
            // overwrote. For example, a limited administrator token yields 3, which maps to
            // TokenElevationTypeLimited because TokenElevationType also starts at 1 and follows
            // the Windows numbering.
            get
            {
                // Get current process handle
                System.IntPtr processHandle = System.Diagnostics.Process.GetCurrentProcess().Handle;

                // OpenProcessToken assigns this through its out parameter. The zero initializer
                // only stands until the call. The token is opened with TOKEN_QUERY only, which is
                // enough to read elevation information but not to change the token.
                System.IntPtr tokenHandle = System.IntPtr.Zero;
                // Receives the number of bytes Windows needed. This value is not checked
                // afterwards, so a size mismatch shows up only as a false result from
                // GetTokenInformation.
                uint size = 0;

                // Open process token request
                OpenProcessToken(processHandle, TOKEN_QUERY, out tokenHandle);

                // Create elevation pointer and allocate memory to it.
                System.IntPtr elevation = System.Runtime.InteropServices.Marshal.AllocHGlobal(0);
                // The size passed is the size of the enum's underlying int, which is 4 bytes. That
                // matches the DWORD Windows writes for TOKEN_ELEVATION_TYPE, so the call succeeds
                // without asking for a larger buffer. Because elevation is passed by ref, the
                // buffer the API fills is the IntPtr variable itself rather than the block it
                // points to. A 4-byte write fits inside the variable on both 32- and 64-bit
                // processes.
                int elevationTypeSize = System.Runtime.InteropServices.Marshal.SizeOf
                    (System.Enum.GetUnderlyingType(typeof(TokenInformation)));

                // Retrieve token information
                bool success = GetTokenInformation
                    (tokenHandle, TokenInformation.TokenElevationType,
                     ref elevation, elevationTypeSize, out size);

                // Any failure to read the token is reported as TokenElevationTypeDefault. Callers
                // therefore cannot tell a failed query apart from a user with no split token, such
                // as when UAC is off or the user is not an administrator.
                if (success)
                {
                    // Return the elevation type
                    return (TokenElevationType)unchecked((int)elevation.ToInt64());
                }
                else return TokenElevationType.TokenElevationTypeDefault;
            }
        }
    }
}
