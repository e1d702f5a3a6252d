/*
 * Placeholder for nvwinstreamc.dll, the native streamer that DllHwndHost drives on Windows: an
 * empty shared library, so that the install folder holds every file GridUtility.LoadDependencies
 * loads. Nothing that runs here calls into it.
 */
