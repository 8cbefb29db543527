/* A small working replacement for the two Advapi32.dll functions the database manager calls
   (ProcessElevation: OpenProcessToken, GetTokenInformation with TokenElevationType), for Mono on
   Linux, where there is no Windows access token. The token is the process's own credentials:
   root runs elevated (TokenElevationTypeFull), any other user has no split token (Default). */
#include <unistd.h>
#include <stdint.h>

#define TOKEN_ELEVATION_TYPE_INFO 18

int OpenProcessToken(void *processHandle, int desiredAccess, intptr_t *tokenHandle)
{
	*tokenHandle = (intptr_t)getpid();
	return 1;
}

int GetTokenInformation(intptr_t tokenHandle, int infoClass, void *info, int infoLength, unsigned int *returnLength)
{
	*returnLength = sizeof(int32_t);
	if (infoClass != TOKEN_ELEVATION_TYPE_INFO || tokenHandle != (intptr_t)getpid() || infoLength < (int)sizeof(int32_t))
		return 0;
	*(int32_t *)info = geteuid() == 0 ? 2 : 1;
	return 1;
}
