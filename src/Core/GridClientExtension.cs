/*
 * Wraps the native Bifrost client API: P/Invoke declarations plus extension methods on the raw
 * client handle (IntPtr) that create, initialize, authenticate, play, stop and destroy a streaming
 * client. A handle comes from CreateClientObject and is passed to every other call until
 * DestroyClient. Game lists come back as a native array of NVbGameTitle structs.
 * LoadGameAsCollection or LoadGameRawPtrCollection walk that array by a fixed stride,
 * BuildGameTitle copies each struct into a GridGameTitle, and FreeGameList releases the native
 * list. The remaining helpers copy event payload pointers into managed values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using GFEClientControls;
using GFEClientCore.Common;
using log4net;
using NVIDIA.GridService.Authentication;
using NVIDIA.GridService.EndPoint;
using NVIDIA.GridService.Events;
using NVIDIA.GridService.InteropServices.Bifrost;
using NVIDIA.GridService.InteropServices.StreamClient.AudioRenderer;
using NVIDIA.GridService.InteropServices.StreamClient.InputEvent;
using NVIDIA.GridService.InteropServices.StreamClient.VideoDecoder;

namespace NVIDIA.GridService.Core
{
    internal static class GridClientExtension
    {
        #region Variables

        /// <summary>
        /// Looked up by name rather than by type, with the same string as
        /// GridUtility.GridClientLoggerName, so log4net hands out one shared logger to anything
        /// that asks with that constant.
        /// </summary>
        static private readonly ILog Logger = LogManager.GetLogger("GridClientLogger");
        /// <summary>
        /// Byte size of one marshalled NVbGameTitle, computed once and used as the stride when
        /// walking the native title array; if it were 200, the third title would sit at buffer +
        /// 400.
        /// </summary>
        static private readonly int NvbTitleSize = Marshal.SizeOf(typeof(NVbGameTitle));
        /// <summary>
        /// Passed unchanged as the cache path to nvbGetGameList by both game-list loaders.
        /// </summary>
        static private readonly string CacheDir = "cache_dir";
        /// <summary>
        /// Sent as clientIdentifier in the init parameters built by GenerateMarshalledInitParam.
        /// </summary>
        static private readonly string ClientId = "GFE-client";

        /// <summary>
        /// Keys matched in BuildGameTitle: the box art, rating icon and screenshot identifiers are
        /// compared with asset subType, the others with metadata keys; string == is ordinal and
        /// case-sensitive, so server keys must match exactly.
        /// </summary>
        static private readonly string IdentifierTitleImg = "game_box_art";
        static private readonly string IdentifierRatingImg = "rating_icon";
        static private readonly string IdentifierPublisherUrl = "PublisherUrl";
        static private readonly string IdentifierScreenshotImage = "screenshot";
        static private readonly string IdentifierRating = "Rating";
        static private readonly string IdentifierGameName = "GameName";
        static private readonly string IdentifierPublisher = "Publisher";
        static private readonly string IdentifierGenre = "Genre";
        static private readonly string IdentifierDescription = "Description";
        static private readonly string IdentifierMinage = "MinimumAge";
        /// <summary>
        /// Publisher stored when the server's Publisher metadata is empty or whitespace.
        /// </summary>
        static private readonly string PublisherUnknown = "unknown";

        #region P-Invoke

        //Entrance
        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr nvbCreateClient();

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbDestroyClient(IntPtr client);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbInitializeClient(IntPtr client, NVbClientInitParams initParams);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbRegisterCallbacks(IntPtr client, NVbCallbacks callbacks);

        /// <summary>
        /// Fills numGameTitles and gameTitles through ref with the count and the address of a
        /// contiguous native NVbGameTitle array; nvbFreeGameList releases that list.
        /// </summary>
        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbGetGameList(IntPtr client, [MarshalAs(UnmanagedType.LPStr)]string language, [MarshalAs(UnmanagedType.LPStr)]string cachePath, ref int numGameTitles, ref IntPtr gameTitles);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbSetAuthInfo(IntPtr client, NVbAuthInfo authInfo);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbFreeGameList(IntPtr client);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbPlay(IntPtr client, NVbPlayParams playParams);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbResume(IntPtr client);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbStop(IntPtr client);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbCheckEligibility(IntPtr client);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbCheckNetworkCapability(IntPtr client, ref NVbNetworkCapabilityResults networkCapabilityResults);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbSendInputEvent(IntPtr client, NvscInputEvent inputEvent);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbUpdateVideoFrameState(IntPtr client, Int32 frameNumber, NvscVideoFrameState state, Int32 processTimeMs);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbGetCurrentSessionID(IntPtr client, ref NVbGuid result);

        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbUploadSessionLog(IntPtr client, ref NVbGuid sessionId, [MarshalAs(UnmanagedType.LPStr)] string message);

        /// <summary>
        /// The array is marshalled as a pointer to its first element, and [In] means changes made
        /// by the native side are not copied back.
        /// </summary>
        [DllImport("Bifrost.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern NVbResult nvbSetAvailableInputDevices(IntPtr client, uint numDevices, [In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)]NVbInputDevice[] devices);

        #endregion

        #endregion

        #region Initialization

        /// <summary>
        /// Generate initial data to kick off client
        /// </summary>
        /// <param name="endpoint"></param>
        /// <returns></returns>
        internal static NVbClientInitParams GenerateMarshalledInitParam(this IGridServiceEndPoint endpoint)
        {
            // Decoder and renderer entries point at the empty Stub methods, so video units, audio
            // frames and jitter-buffer toggles delivered through them are accepted and discarded;
            // userData is zero because the stubs ignore it.
            NVbClientInitParams initParam = new NVbClientInitParams
            {
                serverName = endpoint.Server,
                clientIdentifier = ClientId,
                profile = NVbConfigurationProfile.NVB_PROFILE_GAMING,
                videoDecoder = new NvscVideoDecoder
                {
                    decodeVideoUnitProc = StubVideoDecoder,
                    userData = IntPtr.Zero,
                    enableVideoJitterBufferProc = StubVideoJitterBuffer

                },
                audioRenderer = new NvscAudioRenderer
                {
                    renderAudioFrameProc = StubAudioRenderer,
                    userData = IntPtr.Zero
                }
            };

            // Port is assigned only when the endpoint has one, otherwise the field stays as
            // constructed; the ushort cast wraps in the default unchecked context, e.g. 443 stays
            // 443 but 70000 becomes 4464.
            if (endpoint.Port.HasValue)
                initParam.port = (ushort)endpoint.Port.Value;

            return initParam;
        }

        /// <summary>
        /// Empty callback; see GenerateMarshalledInitParam for why nothing is decoded or rendered
        /// here.
        /// </summary>
        private static void StubVideoDecoder(IntPtr userData, NvscVideoDecodeUnit videoDecodeUnit)
        {
        }

        private static void StubAudioRenderer(IntPtr userData, NvscAudioFrame audioFrame)
        {
        }

        private static void StubVideoJitterBuffer(IntPtr userData, bool enable)
        {
        }

        /// <summary>
        /// Create Grid Client Object
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        internal static bool CreateClientObject(out IntPtr client)
        {
            // A zero handle means creation failed; client is assigned either way, so callers can
            // test the bool or the handle.
            client = nvbCreateClient();
            return client != IntPtr.Zero;
        }

        /// <summary>
        /// Destroy Grid Client Object
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        internal static NVbResult DestroyClient(this IntPtr client)
        {
            // The result is returned unlogged, and the caller's handle value is left unchanged.
            return nvbDestroyClient(client);
        }

        /// <summary>
        /// Initialize Streaming Client and register callbacks
        /// </summary>
        /// <param name="client"></param>
        /// <param name="initParams"></param>
        /// <returns></returns>
        internal static NVbResult InitializeClient(this IntPtr client, NVbClientInitParams initParams)
        {
            // Logging before and after brackets the native call, so a call that never returns
            // shows up as a missing result line.
            Logger.InfoFormat("Initializing client with server: {0}, port: {1}", initParams.serverName, initParams.port);
            NVbResult result = nvbInitializeClient(client, initParams);
            Logger.InfoFormat("Client initialization result : {0}", result);
            return result;
        }

        /// <summary>
        /// Register Callbacks client library invokes on certain events
        /// </summary>
        /// <param name="client"></param>
        /// <param name="callbacks"></param>
        /// <returns></returns>
        internal static NVbResult RegisterCallback(this IntPtr client, NVbCallbacks callbacks)
        {
            NVbResult result = nvbRegisterCallbacks(client, callbacks);
            Logger.InfoFormat("Client callback registered : {0}", result);

            return result;
        }

        /// <summary>
        /// Assign Oauth user token
        /// </summary>
        /// <param name="client"></param>
        /// <param name="authToken"></param>
        /// <returns></returns>
        internal static NVbResult SetAuthInfo(this IntPtr client, IOAuthToken authToken)
        {
            // A zero handle is rejected without reaching native code.
            if (client == IntPtr.Zero)
                return NVbResult.NVB_R_INVALID_PARAM;

            // An invalid token is still sent, tagged NVB_AUTH_INVALID instead of NVB_AUTH_OAUTH2;
            // the token travels in the plain-string form produced by GetUnsecureString.
            NVbAuthInfo authInfo = new NVbAuthInfo { type = authToken.IsValid ? NVbAuthType.NVB_AUTH_OAUTH2 : NVbAuthType.NVB_AUTH_INVALID,
                                                     token = authToken.RawToken.GetUnsecureString()
            };
            return nvbSetAuthInfo(client, authInfo);
        }

        /// <summary>
        /// Retrieve the titles that are currently eligible for streaming
        /// </summary>
        /// <param name="client"></param>
        /// <param name="language"></param>
        /// <param name="endpoint"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        internal static NVbResult LoadGameAsCollection(this IntPtr client, string language, string endpoint, out ObservableCollection<IGridGameTitle> ret)
        {
            // ret is created before the native call, so callers always get a non-null collection:
            // empty on failure, one entry per native title on success.
            ret = new ObservableCollection<IGridGameTitle>();
            Int32 count = 0;
            IntPtr buffer = default(IntPtr);
            NVbResult ret_gamelist = nvbGetGameList(client, language, CacheDir, ref count, ref buffer);

            if (ret_gamelist == NVbResult.NVB_R_SUCCESS)
            {
                IntPtr gameTitlePtr = buffer;
                // Reads count structs laid out back to back, copying each with PtrToStructure and
                // advancing by NvbTitleSize; ToInt64 keeps the address arithmetic from truncating
                // in 64-bit processes, and a count of 0 leaves ret empty.
                for (int i = 0; i < count; i++)
                {
                    NVbGameTitle gameTitle = (NVbGameTitle)Marshal.PtrToStructure(gameTitlePtr, typeof(NVbGameTitle));
                    ret.Add(BuildGameTitle(ref gameTitle, endpoint));
                    Logger.InfoFormat("Loaded Grid game : {0}", ret.Last().Title);
                    gameTitlePtr = new IntPtr(gameTitlePtr.ToInt64() + NvbTitleSize);
                }
            }
            else
                Logger.WarnFormat("Failed to get GameList : {0}", ret_gamelist);

            // Returning the native result lets callers tell a failed call from a genuinely empty
            // list, which both yield an empty collection.
            return ret_gamelist;
        }

        /// <summary>
        /// Retrieve the raw title pointers that are currently eligible for streaming
        /// </summary>
        /// <param name="client"></param>
        /// <param name="language"></param>
        /// <param name="rawPtrList"></param>
        /// <returns></returns>
        internal static NVbResult LoadGameRawPtrCollection(this IntPtr client, string language, out List<IntPtr> rawPtrList)
        {
            Int32 count = 0;
            IntPtr buffer = default(IntPtr);
            NVbResult ret_gamelist = nvbGetGameList(client, language, CacheDir, ref count, ref buffer);

            if (ret_gamelist == NVbResult.NVB_R_SUCCESS)
            {
                // Unlike LoadGameAsCollection, this stores addresses inside the native buffer
                // rather than copies; they can be passed to BuildGameTitle(IntPtr) but refer to
                // memory the library owns and FreeGameList releases.
                rawPtrList = new List<IntPtr>(count);
                IntPtr gameTitlePtr = buffer;
                for (int i = 0; i < count; i++)
                {
                    rawPtrList.Add(gameTitlePtr);
                    gameTitlePtr = new IntPtr(gameTitlePtr.ToInt64() + NvbTitleSize);
                }
            }
            else
            {
                // rawPtrList is non-null on failure too, so callers can iterate it without a null
                // check.
                rawPtrList = new List<IntPtr>(0);
                Logger.WarnFormat("Failed to get GameList : {0}", ret_gamelist);
            }

            return ret_gamelist;
        }



        /// <summary>
        /// Build Grid game object
        /// </summary>
        /// <param name="rawGameTitlePtr"></param>
        /// <returns>Grid game</returns>
        internal static IGridGameTitle BuildGameTitle(this IntPtr rawGameTitlePtr, string endpoint)
        {
            // Copies the native struct at rawGameTitlePtr and builds the title from that copy.
            NVbGameTitle gameTitle = (NVbGameTitle)Marshal.PtrToStructure(rawGameTitlePtr, typeof(NVbGameTitle));
            return BuildGameTitle(ref gameTitle, endpoint);
        }

        /// <summary>
        /// Builds the title in three passes over arrays referenced by the struct: controllers,
        /// image assets with their thumbnails, then metadata key/value pairs. Each pass advances a
        /// cursor by Marshal.SizeOf of its element type and reads as many elements as the matching
        /// num field gives.
        /// </summary>
        private static IGridGameTitle BuildGameTitle(ref NVbGameTitle marshalled, string endpoint)
        {
            GridGameTitle gameTitle = new GridGameTitle(marshalled.buildId, marshalled.gameId, marshalled.version,
                marshalled.internalTitle, marshalled.publishedDate, marshalled.releaseDate, marshalled.supportsSingleplayer,
                marshalled.supportsMultiplayer, marshalled.operationalData.featured,marshalled.operationalData.maxSingleSessionPlayTime);
            Logger.InfoFormat("game: \t Title: {0},  Id: {1}", marshalled.internalTitle, marshalled.gameId);

            IntPtr controllers = marshalled.gameControllers;
            for (int i = 0; i < marshalled.numControllers; i++)
            {
                var inputDevice = (NVbInputDevice)Marshal.PtrToStructure(controllers, typeof(NVbInputDevice));
                // Finds the enum member named by the device type through reflection; a value with
                // no named member prints as a number, GetField then returns null and that device
                // is skipped.
                FieldInfo sMemInfo = inputDevice.type.GetType().GetField(inputDevice.type.ToString());
                if (sMemInfo != null)
                {
                    // Among the member's ResourceKeyAttribute entries, the one with the smallest
                    // Index supplies the value added to SupportedInputDevices; a member without
                    // the attribute adds nothing.
                    ResourceKeyAttribute[] attArray = sMemInfo.GetCustomAttributes(typeof(ResourceKeyAttribute), false).OfType<ResourceKeyAttribute>().OrderBy(a => a.Index).ToArray();
                    if (attArray.Length > 0)
                    {
                        gameTitle.SupportedInputDevices.Add(attArray[0].Value);
                    }
                }
                controllers = new IntPtr(controllers.ToInt64() + Marshal.SizeOf(typeof(NVbInputDevice)));
            }

            IntPtr assets = marshalled.gameTitleAssets;
            for (int i = 0; i < marshalled.numTitleAssets; i++)
            {
                NVbGameMetaAsset asset = (NVbGameMetaAsset)Marshal.PtrToStructure(assets, typeof(NVbGameMetaAsset));

                // get the web url for title image
                if (asset.subType == IdentifierTitleImg)
                {
                    // URLs are built as endpoint, a slash, then the relative path, e.g. endpoint E
                    // with url img/a.png gives E/img/a.png; a later box-art asset overwrites an
                    // earlier one.
                    gameTitle.TitleImage = string.Format("{0}/{1}", endpoint, asset.imageAsset.url);
                    Logger.InfoFormat("\t image URL: {0}", gameTitle.TitleImage);
                }

                //get the web url for rating image
                if (asset.subType == IdentifierRatingImg)
                    gameTitle.RatingImage = string.Format("{0}/{1}", endpoint, asset.imageAsset.url);

                // Screenshots accumulate, one entry per matching asset.
                if (asset.subType == IdentifierScreenshotImage)
                    gameTitle.ScreenShotImageCollection.Add(string.Format("{0}/{1}", endpoint, asset.imageAsset.url));

                // Thumbnails are collected from every asset whatever its subType, all into one
                // flat list.
                IntPtr thumbnails = asset.thumbnails;
                for (int j = 0; j < asset.numThumbnails; j++)
                {
                    NVbImageAsset thumb = (NVbImageAsset)Marshal.PtrToStructure(thumbnails, typeof(NVbImageAsset));
                    string url = string.Format("{0}/{1}", endpoint, thumb.url);
                    gameTitle.ThumbnailImageCollection.Add(url);
                    thumbnails = new IntPtr(thumbnails.ToInt64() + Marshal.SizeOf(typeof(NVbImageAsset)));
                }

                assets = new IntPtr(assets.ToInt64() + Marshal.SizeOf(typeof(NVbGameMetaAsset)));
            }

            IntPtr metas = marshalled.gameMetaData;

            for (int i = 0; i < marshalled.numMetaData; i++)
            {
                NVbGameMetaData gameMeta = (NVbGameMetaData)Marshal.PtrToStructure(metas, typeof(NVbGameMetaData));

                // A blank GameName falls back to the internal title; if no GameName key arrives at
                // all, Title keeps whatever the GridGameTitle constructor set.
                if (gameMeta.metaDataKey == IdentifierGameName)
                    gameTitle.Title = string.IsNullOrWhiteSpace(gameMeta.value) ? marshalled.internalTitle : gameMeta.value;

                // The Uri constructor throws on a null, malformed or relative value; the exception
                // is logged and UriPublisher is left as it was, so one bad URL does not abort the
                // whole title.
                try
                {
                    if (gameMeta.metaDataKey == IdentifierPublisherUrl)
                        gameTitle.UriPublisher = new Uri(gameMeta.value);
                }
                catch (Exception e)
                {
                    Logger.WarnFormat("Failed to create Uri object from server data: {0},  Exception: {1}", gameMeta.value, e.Message);
                }

                // Repeated keys overwrite, so the last occurrence of a single-valued key wins.
                if (gameMeta.metaDataKey == IdentifierPublisher)
                    gameTitle.Publisher = string.IsNullOrWhiteSpace(gameMeta.value) ? PublisherUnknown : gameMeta.value;

                if (gameMeta.metaDataKey == IdentifierDescription)
                    gameTitle.Description = gameMeta.value;

                if (gameMeta.metaDataKey == IdentifierGenre)
                    gameTitle.Genre = gameMeta.value;

                if (gameMeta.metaDataKey == IdentifierRating)
                    gameTitle.Rating = gameMeta.value;

                if (gameMeta.metaDataKey == IdentifierMinage)
                {
                    int age;
                    // Non-numeric or empty values become int.MinValue, e.g. "12" gives 12 and ""
                    // gives int.MinValue, which keeps an unknown age distinct from 0.
                    if (!Int32.TryParse(gameMeta.value, out age))
                        age = int.MinValue;
                    gameTitle.MinimumAge = age;
                }

                metas = new IntPtr(metas.ToInt64() + Marshal.SizeOf(typeof(NVbGameMetaData)));
            }

            return gameTitle;
        }


        /// <summary>
        /// Free cached GameList
        /// </summary>
        /// <param name="client"></param>
        internal static void FreeGameList(this IntPtr client)
        {
            // Releases the list fetched by nvbGetGameList, including the memory behind any
            // pointers from LoadGameRawPtrCollection.
            nvbFreeGameList(client);
        }



        /// <summary>
        /// Begin Streaming Operation
        /// </summary>
        /// <param name="client"></param>
        /// <param name="playParams"></param>
        /// <returns></returns>
        internal static NVbResult PlayGame(this IntPtr client, NVbPlayParams playParams)
        {
            return nvbPlay(client, playParams);
        }



        /// <summary>
        /// Stop current game session
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        internal static NVbResult StopGame(this IntPtr client)
        {
            Logger.InfoFormat("calling  nvbStop() .....");
            NVbResult result = nvbStop(client);
            Logger.InfoFormat("nvbStop returns : {0}", result);
            return result;
        }


        /// <summary>
        /// Check Network Capabilities of client
        /// </summary>
        /// <param name="client"></param>
        /// <param name="networkCapabilityResults"></param>
        /// <returns></returns>
        internal static NVbResult CheckNetworkCapability(this IntPtr client, ref NVbNetworkCapabilityResults networkCapabilityResults)
        {
            // networkCapabilityResults is passed by reference so the native call fills it in
            // place.
            return nvbCheckNetworkCapability(client, ref networkCapabilityResults);
        }

        /// <summary>
        /// Build title loading event args for client
        /// </summary>
        /// <param name="loadEvent"></param>
        /// <returns></returns>
        internal static GridTitleLoadingEventArgs BuildLoadStatusEvent(this IntPtr loadEvent)
        {
            // loadEvent must point at an NVbLoadStatusChangedData; the struct is copied and its
            // fields go straight into the event args.
            var loadData = (NVbLoadStatusChangedData)Marshal.PtrToStructure(loadEvent, typeof(NVbLoadStatusChangedData));
            return new GridTitleLoadingEventArgs(loadData.queuePosition, loadData.percentLoaded,loadData.timeRemaining, loadData.statusMessage);
        }

        /// <summary>
        /// Configure title with input device info before game session is started
        /// </summary>
        /// <param name="client"></param>
        /// <param name="numDevices"></param>
        /// <param name="devices"></param>
        /// <returns></returns>
        internal static NVbResult SetAvailableInputDevices(this IntPtr client, uint numDevices, [In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)]NVbInputDevice[] devices)
        {
            // numDevices travels separately from the array, so it should equal devices.Length.
            return nvbSetAvailableInputDevices(client, numDevices, devices);
        }

        internal static Size BuildConnectedData(this IntPtr data)
        {
            // Each of these getters copies the whole NVbEventData at data and reads one member, so
            // the caller must use the getter matching the event that supplied the pointer;
            // System.Windows.Size throws ArgumentException on a negative width or height.
            var evtData = (NVbEventData)Marshal.PtrToStructure(data, typeof(NVbEventData));
            return new Size(evtData._gameConnected.videoWidth, evtData._gameConnected.videoHeight);
        }

        internal static int GetStreamingQuality(this IntPtr data)
        {
            var evtData = (NVbEventData)Marshal.PtrToStructure(data, typeof(NVbEventData));
            return evtData._StreamQuality.quality;
        }

        internal static NVbResult GetGameStartErrorCode(this IntPtr data)
        {
            var evtData = (NVbEventData)Marshal.PtrToStructure(data, typeof(NVbEventData));
            return evtData._StartFailure.errorCode;
        }

        internal static string GetMOTDMessage(this IntPtr data)
        {
            var evtData = (NVbEventData)Marshal.PtrToStructure(data, typeof(NVbEventData));
            // PtrToStringAnsi returns null for a zero pointer, so this method and
            // GetBrowserLaunchInfo can return null.
            return Marshal.PtrToStringAnsi(evtData._MOTDMessage.msg);
        }

        internal static string GetBrowserLaunchInfo(this IntPtr data)
        {
            var evtData = (NVbEventData)Marshal.PtrToStructure(data, typeof(NVbEventData));
            return Marshal.PtrToStringAnsi(evtData._BrowserLaunchInfo.url);
        }

        #endregion
    }
}
