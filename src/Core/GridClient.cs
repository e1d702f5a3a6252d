/*
 * Wraps a native streaming-client handle. Initialize creates the handle, passes it the endpoint's
 * init parameters and registers three callbacks; every other public method forwards to an
 * extension method on the handle and returns the native result code unchanged. Native callbacks
 * arrive at OnEvent, OnLoadStatus and OnLog, which build event-argument objects and raise
 * ClientStatusChanged, TitleLoading and ServerLog. The handle, the init parameters and the
 * callback structure stay in fields for the object's lifetime. Initialize must run before anything
 * else, since the handle is IntPtr.Zero until then; Dispose frees the game list, destroys the
 * client and zeroes the handle.
 */
using System;
using System.Collections.ObjectModel;
using log4net;
using NVIDIA.GridService.EndPoint;
using NVIDIA.GridService.Authentication;
using NVIDIA.GridService.Events;
using NVIDIA.GridService.InteropServices.Bifrost;

namespace NVIDIA.GridService.Core
{
    /// <summary>
    /// Client of the game streaming service: loads its catalog, plays and stops a title and checks
    /// the network, raising the native client's events as .NET events.
    /// </summary>
    public sealed class GridClient : IDisposable
    {
        #region Variables

        /// <summary>
        /// This is the same logger name AssemblyExtension uses, so both classes write through one
        /// log4net logger.
        /// </summary>
        static private readonly ILog Logger = LogManager.GetLogger("GridClientLogger");

        private readonly IGridServiceEndPoint _endPoint;
        /// <summary>
        /// The handle is IntPtr.Zero before CreateClientObject succeeds and again after Dispose,
        /// which treats zero as nothing to free.
        /// </summary>
        private IntPtr _client;

        // Held for the client's lifetime, so the native side's delegates stay alive.
        private NVbClientInitParams _initParams;
        private NVbCallbacks _callbacks;

        #endregion

        #region Events

        public event EventHandler<GridClientStatusEventArgs> ClientStatusChanged;
        public event EventHandler<GridTitleLoadingEventArgs> TitleLoading;
        public event EventHandler<GridServerLogEventArgs> ServerLog;

        #endregion

        public GridClient(IGridServiceEndPoint endPoint)
        {
            _endPoint = endPoint;
        }

        #region Public Methods

        /// <summary>
        /// Create the native client, initialize it for the endpoint and register the callbacks
        /// </summary>
        public NVbResult Initialize()
        {
            // If creation fails, the method returns at once, and neither the init parameters nor
            // the callbacks are set.
            if (!GridClientExtension.CreateClientObject(out _client))
                return NVbResult.NVB_R_INVALID_OBJECT;

            _initParams = _endPoint.GenerateMarshalledInitParam();
            // On a failed init the code is returned with the handle still set, so Dispose still
            // destroys it, but no callbacks are registered and no events will be raised.
            NVbResult result = _client.InitializeClient(_initParams);
            if (result != NVbResult.NVB_R_SUCCESS)
                return result;

            // The flags turn on the log, event and load-status callbacks, one per delegate set
            // below; each method group becomes a new delegate held in this struct.
            _callbacks = new NVbCallbacks
            {
                flags = (int)(NVbCallbackFlags.NVB_CB_LOG | NVbCallbackFlags.NVB_CB_EVENT | NVbCallbackFlags.NVB_CB_LOADSTATUSCHANGED),
                OnEvent = OnEvent,
                OnLoadStatus = OnLoadStatus,
                OnLog = OnLog
            };
            return _client.RegisterCallback(_callbacks);
        }

        public NVbResult SetAuthInfo(IOAuthToken token)
        {
            return _client.SetAuthInfo(token);
        }

        /// <summary>
        /// Load the catalog; image addresses are relative to the endpoint's secured URL
        /// </summary>
        public NVbResult LoadGames(string language, out ObservableCollection<IGridGameTitle> games)
        {
            // The image addresses in the returned titles are resolved against the endpoint's
            // secured URL, as the summary says; language takes forms such as "en_US".
            return _client.LoadGameAsCollection(language, _endPoint.GetSecuredEndPointUrl(), out games);
        }

        /// <summary>
        /// Play a title with the desktop's mouse and keyboard, leaving the video settings to the service
        /// </summary>
        public NVbResult Play(string gameId, short userAge)
        {
            // A single mouse-and-keyboard entry is listed, and the array's length is passed as the
            // count, so adding entries keeps the count right.
            NVbInputDevice[] devices = { new NVbInputDevice { type = NVbInputDeviceType.NVB_DEVICE_MOUSEKEYBOARD, count = 1 } };
            // If the device list is refused, no game is started and the refusal code is returned.
            NVbResult result = _client.SetAvailableInputDevices((uint)devices.Length, devices);
            if (result != NVbResult.NVB_R_SUCCESS)
                return result;

            return _client.PlayGame(new NVbPlayParams
            {
                gameId = gameId,
                videoSettings = new NVbVideoSettings(),
                preferredController = NVbInputDeviceType.NVB_NO_PREFERENCE,
                transportProtocol = NVbTransportProtocol.NVB_TRANSPORT_DEFAULT,
                userAge = userAge
            });
        }

        public NVbResult Stop()
        {
            return _client.StopGame();
        }

        public NVbResult CheckNetworkCapability()
        {
            // The native call fills these results through ref; they are logged even when the call
            // fails, in which case the fields may still hold their defaults.
            var results = new NVbNetworkCapabilityResults();
            NVbResult result = _client.CheckNetworkCapability(ref results);
            Logger.InfoFormat("Network capability {0}: latency {1} ms (limit {2}), bandwidth {3} (limit {4}), jitter {5} (limit {6}), packet loss {7} (limit {8})",
                result, results.latency, results.latencyLimit, results.bandwidth, results.bandwidthLimit,
                results.jitter, results.jitterLimit, results.packetLoss, results.packetLossLimit);
            return result;
        }

        public void Dispose()
        {
            // Calling Dispose twice, or before a successful Initialize, does nothing.
            if (_client == IntPtr.Zero)
                return;

            // The game list is freed before the client that owns it is destroyed.
            _client.FreeGameList();
            _client.DestroyClient();
            // The handle is zeroed so that a second Dispose returns early.
            _client = IntPtr.Zero;
        }

        #endregion

        #region Callbacks

        private void OnEvent(IntPtr eventUserData, NVbClientEvent clientEvent, IntPtr eventData)
        {
            var args = new GridClientStatusEventArgs(clientEvent);
            // Only these five event kinds get extra data from eventData; any other event is raised
            // with just its kind.
            switch (clientEvent)
            {
                case NVbClientEvent.NVB_EVT_GAME_CONNECTED:
                    args.VideoSize = eventData.BuildConnectedData();
                    break;
                case NVbClientEvent.NVB_EVT_STREAMING_QUALITY_CHANGED:
                    args.StreamingQuality = eventData.GetStreamingQuality();
                    break;
                case NVbClientEvent.NVB_EVT_GAME_START_FAILED:
                    args.GameStartErrorCode = eventData.GetGameStartErrorCode();
                    break;
                case NVbClientEvent.NVB_EVT_MOTD_CHANGED:
                    args.MOTDMessage = eventData.GetMOTDMessage();
                    break;
                case NVbClientEvent.NVB_EVT_LAUNCH_BROWSER_ON_CLIENT:
                    args.BrowserUrl = eventData.GetBrowserLaunchInfo();
                    break;
            }
            Logger.InfoFormat("Client event: {0}", clientEvent);

            // The handler is copied to a local so that an unsubscribe on another thread between
            // the null check and the call cannot cause a null dereference.
            var handler = ClientStatusChanged;
            if (handler != null)
                handler(this, args);
        }

        private void OnLoadStatus(IntPtr loadStatusChangedUserData, IntPtr data)
        {
            var handler = TitleLoading;
            if (handler != null)
                handler(this, data.BuildLoadStatusEvent());
        }

        private void OnLog(IntPtr logUserData, NVbLogLevel severity, string message)
        {
            // Levels not listed here, such as info, are logged at Info.
            switch (severity)
            {
                case NVbLogLevel.NVB_LL_DEBUG:
                    Logger.Debug(message);
                    break;
                case NVbLogLevel.NVB_LL_WARNING:
                    Logger.Warn(message);
                    break;
                case NVbLogLevel.NVB_LL_ERROR:
                    Logger.Error(message);
                    break;
                default:
                    Logger.Info(message);
                    break;
            }

            var handler = ServerLog;
            if (handler != null)
                handler(this, new GridServerLogEventArgs());
        }

        #endregion
    }
}
