/*
 * Stand-in for the two kernel32.dll functions the library calls, for Mono on Linux: LoadLibrary
 * over dlopen and FreeLibrary over dlclose. NVIDIA.GridService.dll.config maps kernel32.dll to
 * this libkernel32.so when not on Windows.
 */
#include <dlfcn.h>

void *LoadLibrary(const char *fileName)
{
    return dlopen(fileName, RTLD_NOW);
}

int FreeLibrary(void *module)
{
    return dlclose(module) == 0;
}
