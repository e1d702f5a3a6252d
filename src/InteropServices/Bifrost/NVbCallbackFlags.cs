/*
 * Bit flags selecting log, event and load-status callbacks; each is a separate bit, so they
 * combine with OR.
 */
using System;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    [Flags]
    internal enum NVbCallbackFlags
    {
        /// NVB_CB_LOG -> 1
        NVB_CB_LOG = 0x01,

        /// NVB_CB_EVENT -> 2
        NVB_CB_EVENT = 0x02,

        /// NVB_CB_LOADSTATUSCHANGED -> 4
        NVB_CB_LOADSTATUSCHANGED = 0x04,
    }
}
