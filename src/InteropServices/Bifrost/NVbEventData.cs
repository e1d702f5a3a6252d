/*
 * Union of per-event payloads from the native client, with every member at offset 0, so all share
 * the same bytes and only the one matching the current event holds meaningful data; each nested
 * struct also uses explicit offsets.
 */
using System;
using System.Runtime.InteropServices;

namespace NVIDIA.GridService.InteropServices.Bifrost
{
    [StructLayout(LayoutKind.Explicit)]
    internal struct NVbEventData
    {
        #region Public Structs

        #region BrowserLaunchInfo

        /// <summary>
        /// The struct holds only the address of native text, which has to be copied out with a
        /// Marshal string helper.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct BrowserLaunchInfo
        {
            [FieldOffset(0)]
            public IntPtr url;
        }
        #endregion BrowserLaunchInfo

        #region GameConnected
        /// <summary>
        /// Width at offset 0 and height at offset 2 fill 4 bytes, so 1920x1080 arrives as two
        /// ushorts, 1920 then 1080.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct GameConnected
        {
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U2)]
            public ushort videoWidth;

            [FieldOffset(2)]
            [MarshalAs(UnmanagedType.U2)]
            public ushort videoHeight;
        }

        #endregion GameConnected

        #region MOTDMessage

        [StructLayout(LayoutKind.Explicit)]
        public struct MOTDMessage
        {
            [FieldOffset(0)]
            public IntPtr msg;
        }

        #endregion MOTDMessage

        #region NetworkError

        [StructLayout(LayoutKind.Explicit)]
        public struct NetworkError
        {
            [FieldOffset(0)]
            public NVbResult errorCode;
        }

        #endregion NetworkError

        #region StartFailure
        [StructLayout(LayoutKind.Explicit)]
        public struct StartFailure
        {
            [FieldOffset(0)]
            public NVbResult errorCode;
        }
        #endregion StartFailure

        #region StreamQuality
        [StructLayout(LayoutKind.Explicit)]
        public struct StreamQuality
        {
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U2)]
            public ushort quality;
        }
        #endregion StreamQuality

        #region StreamingProperties
        [StructLayout(LayoutKind.Explicit)]
        public struct StreamingProperties
        {
            [FieldOffset(0)]
            public NVbVideoSettings videoSettings;
        }

        #endregion StreamingProperties

        #endregion Public Structs

        #region Properties
        /// <summary>
        /// Pointer members overlap value members here, which the runtime allows only because they
        /// are IntPtr; a string field at offset 0 would fail at type load.
        /// </summary>
        [FieldOffset(0)]
        public GameConnected _gameConnected;

        /// <summary>
        /// Reading a member other than the one written reinterprets the same bytes; for example, a
        /// GameConnected of 1920x1080 read as StreamQuality gives quality 1920.
        /// </summary>
        [FieldOffset(0)]
        public StreamQuality _StreamQuality;

        [FieldOffset(0)]
        public StreamingProperties _VideoQuality;

        [FieldOffset(0)]
        public StartFailure _StartFailure;

        [FieldOffset(0)]
        public MOTDMessage _MOTDMessage;

        [FieldOffset(0)]
        public NetworkError _NetworkError;

        [FieldOffset(0)]
        public BrowserLaunchInfo _BrowserLaunchInfo;
        #endregion
    }
}
