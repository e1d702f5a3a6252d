/*
 * Placeholder for cudart32_41_0.dll, the CUDA runtime the streamer uses: an empty shared library,
 * so that the install folder holds every file GridUtility.LoadDependencies loads. Nothing calls
 * into it.
 */
