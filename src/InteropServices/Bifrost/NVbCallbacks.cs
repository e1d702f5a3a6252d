/*
 * Callback table passed to native code in field order, with each delegate paired with its own
 * user-data pointer. Delegates marshal as function pointers, so the delegate instances must stay
 * referenced while native code may call them.
 */
using System.Runtime.InteropServices;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct NVbCallbacks
    {
        /// int
        public int flags;

        /// void*
        public System.IntPtr userData;

        /// void*
        public System.IntPtr eventUserData;

        /// OnEventKey_t
        public OnEventDelegate OnEvent;

        /// void*
        public System.IntPtr loadStatusChangedUserData;

        /// OnLoadStatusChangedKey_t
        public OnLoadStatusDelegate OnLoadStatus;

        /// void*
        public System.IntPtr logUserData;

        /// OnLogKey_t
        public OnLogDelegate OnLog;
    }

}
