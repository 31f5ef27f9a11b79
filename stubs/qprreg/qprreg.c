/* stand-in for the native QPR library: writes the function code into the parameter area */
#include <string.h>

int QPR(short *pfunc, void *pparm)
{
	memcpy(pparm, pfunc, sizeof(short));
	return 0;
}
