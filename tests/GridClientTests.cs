/*
 * Drives a grid client end to end against a catalog file placed in a temporary working directory,
 * with no real service behind the endpoint. Each test gets a fresh client from the constructor,
 * which writes the catalog, switches the process directory and culture, subscribes both event
 * lists and initializes. Most tests then sign in and load games through one shared helper, then
 * check the parsed titles, the events raised by play and stop, the refusal codes and the network
 * probe. Dispose undoes the directory and culture changes and removes the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NVIDIA.GridService.Authentication;
using NVIDIA.GridService.Core;
using NVIDIA.GridService.EndPoint;
using NVIDIA.GridService.Events;
using Xunit;

namespace NVIDIA.GridService.Tests
{
    /// <summary>
    /// Both this class and the stream config tests change the process-wide current directory, so
    /// sharing an xUnit collection keeps them from running in parallel.
    /// </summary>
    [Collection("WorkingDirectory")]
    public class GridClientTests : IDisposable
    {
        /// <summary>
        /// Tab-separated records: each title line starts a game, and the meta, asset and controller
        /// lines after it belong to that game. The second game has a blank name, an empty-free
        /// publisher and a malformed publisher link, so the fallback paths get exercised.
        /// </summary>
        private const string Catalog =
            "motd\tWelcome back\n" +
            "title\tg1\tb1\t1.0.2\tInternalOne\t2014-01-01\t2008-01-15\t1\t0\t1\t120\n" +
            "meta\tGameName\tGame One\nmeta\tPublisher\t\nmeta\tPublisherUrl\thttp://pub.example/one\n" +
            "meta\tGenre\tAction\nmeta\tRating\tM\nmeta\tMinimumAge\t17\n" +
            "asset\tgame_box_art\timg/one.png\tthumb/a.png\tthumb/b.png\nasset\trating_icon\timg/m.png\nasset\tscreenshot\tshots/1.png\n" +
            "controller\t10\t1\ncontroller\t3\t1\n" +
            "title\tg2\tb2\t2.0\tInternalTwo\t2015-01-01\t2011-06-30\t0\t1\t0\t0\n" +
            "meta\tGameName\t \nmeta\tPublisher\tPub Two\nmeta\tPublisherUrl\tnot a url\n";

        /// <summary>
        /// Field initializers run before the constructor body, so the original directory and
        /// culture are captured before they are changed.
        /// </summary>
        private readonly string _oldDirectory = Directory.GetCurrentDirectory();
        private readonly CultureInfo _oldCulture = Thread.CurrentThread.CurrentCulture;
        private readonly string _directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Nothing listens on this port unless a test opens it, which the network check test relies
        /// on.
        /// </summary>
        private readonly int _port = AuthServiceTests.FreePort();
        private readonly GridClient _client;
        private readonly List<GridClientStatusEventArgs> _statuses = new List<GridClientStatusEventArgs>();
        private readonly List<GridTitleLoadingEventArgs> _loading = new List<GridTitleLoadingEventArgs>();

        public GridClientTests()
        {
            // The client is expected to read the catalog from cache_dir under the current
            // directory, so the file must exist before the directory switch and Initialize.
            Directory.CreateDirectory(Path.Combine(_directory, "cache_dir"));
            File.WriteAllText(Path.Combine(_directory, "cache_dir", "catalog.txt"), Catalog);
            Directory.SetCurrentDirectory(_directory);
            // The invariant culture makes the release date format as an English month name and
            // year, for example "January 2008".
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            _client = new GridClient(new GridServiceEndPoint("127.0.0.1", _port));
            _client.ClientStatusChanged += (sender, e) => _statuses.Add(e);
            _client.TitleLoading += (sender, e) => _loading.Add(e);
            Assert.Equal(NVbResult.NVB_R_SUCCESS, _client.Initialize());
        }

        public void Dispose()
        {
            _client.Dispose();
            // The culture and directory are restored before the folder is deleted, so later tests
            // start in the original state.
            Thread.CurrentThread.CurrentCulture = _oldCulture;
            Directory.SetCurrentDirectory(_oldDirectory);
            Directory.Delete(_directory, true);
        }

        private ObservableCollection<IGridGameTitle> SignInAndLoad()
        {
            // Any non-empty token values are enough to sign in; loading requires this step first,
            // as the refusal test shows.
            Assert.Equal(NVbResult.NVB_R_SUCCESS, _client.SetAuthInfo(new OAuthToken("{}", "access", "refresh")));
            ObservableCollection<IGridGameTitle> games;
            Assert.Equal(NVbResult.NVB_R_SUCCESS, _client.LoadGames("en_US", out games));
            return games;
        }

        [Fact]
        public void LoadGamesBuildsTheCatalog()
        {
            var games = SignInAndLoad();
            string url = "https://127.0.0.1:" + _port + "/";

            Assert.Equal(new[] { "g1", "g2" }, games.Select(g => g.Id));
            var one = games[0];
            Assert.Equal("Game One", one.Title);
            // An empty Publisher meta value is expected to be reported as "unknown".
            Assert.Equal("unknown", one.Publisher);
            Assert.Equal(new Uri("http://pub.example/one"), one.UriPublisher);
            Assert.Equal("Action", one.Genre);
            Assert.Equal("M", one.Rating);
            Assert.Equal(17, one.MinimumAge);
            // Only the month and year of the second date field of the title line are kept.
            Assert.Equal("January 2008", one.DateReleased);
            // Asset paths are relative and are expected to be joined to the https form of the
            // configured server and port.
            Assert.Equal(url + "img/one.png", one.TitleImage);
            Assert.Equal(url + "img/m.png", one.RatingImage);
            Assert.Equal(new[] { url + "shots/1.png" }, one.ScreenShotImageCollection);
            Assert.Equal(new[] { url + "thumb/a.png", url + "thumb/b.png" }, one.ThumbnailImageCollection);
            // Controller codes 10 and 3 map, in catalog order, to these two label keys.
            Assert.Equal(new[] { "Label_MouseKeyboard", "Label_Gamepad" }, one.SupportedInputDevices);
            // The last flag fields of g1 are 1, 0, 1, 120 and g2 has 0, 1, 0, 0, so the two games
            // check opposite values of the same flags.
            Assert.True(one.SupportSingle && !one.SupportMulti && one.Featured);
            Assert.Equal(120, one.MaxSingleSession);

            var two = games[1];
            // A whitespace-only GameName falls back to the internal name from the title line.
            Assert.Equal("InternalTwo", two.Title);
            Assert.Equal("Pub Two", two.Publisher);
            // A PublisherUrl that does not parse as a URI leaves the property null rather than
            // failing the load.
            Assert.Null(two.UriPublisher);
            Assert.True(two.SupportMulti && !two.SupportSingle && !two.Featured);

            // The message of the day is raised once, as the only status event of a load.
            var motd = Assert.Single(_statuses);
            Assert.Equal(NVbClientEvent.NVB_EVT_MOTD_CHANGED, motd.ClientStatus);
            Assert.Equal("Welcome back", motd.MOTDMessage);
        }

        [Fact]
        public void PlayReportsLoadingThenConnectedAndStopExits()
        {
            SignInAndLoad();
            _statuses.Clear();

            Assert.Equal(NVbResult.NVB_R_SUCCESS, _client.Play("g1", 18));

            // Enum.GetValues lists the values in order of their numbers, so play must report every
            // loading step exactly once and in that order.
            Assert.Equal(Enum.GetValues(typeof(NVbLoadStatusChangedMessage)), _loading.Select(l => l.Message).ToArray());
            // Zip pairs each event with the next, so progress must rise strictly at every step.
            Assert.True(_loading.Zip(_loading.Skip(1), (a, b) => a.Progress < b.Progress).All(rising => rising));
            var connected = Assert.Single(_statuses);
            Assert.Equal(NVbClientEvent.NVB_EVT_GAME_CONNECTED, connected.ClientStatus);
            Assert.Equal(new System.Windows.Size(1280, 720), connected.VideoSize);

            Assert.Equal(NVbResult.NVB_R_SUCCESS, _client.Stop());
            // A stopped session also makes a second Stop report that no session is active.
            Assert.Equal(NVbClientEvent.NVB_EVT_GAME_EXITED_BY_USER, _statuses.Last().ClientStatus);
            Assert.Equal(NVbResult.NVB_R_NO_ACTIVE_SESSION_FOUND, _client.Stop());
        }

        [Fact]
        public void RefusedCallsGiveTheirCodes()
        {
            ObservableCollection<IGridGameTitle> games;
            // Loading before sign-in must still hand back an empty collection, not null, since
            // Assert.Empty would fail on null.
            Assert.Equal(NVbResult.NVB_R_UNINITIALIZED_AUTHINFO, _client.LoadGames("en_US", out games));
            Assert.Empty(games);
            Assert.Equal(NVbResult.NVB_R_INVALID_AUTHINFO, _client.SetAuthInfo(new OAuthToken("", "", "")));

            SignInAndLoad();
            _statuses.Clear();
            Assert.Equal(NVbResult.NVB_R_INVALID_GAME_IDENTIFIER, _client.Play("nope", 30));
            // g1 has a minimum age of 17, so age 12 is refused while the 18 used in the play test
            // is accepted.
            Assert.Equal(NVbResult.NVB_R_TITLE_NOT_AGE_APPROPRIATE, _client.Play("g1", 12));

            // Each refused Play raises one start-failed event carrying the same code it returned,
            // and no loading events.
            Assert.Equal(new[] { NVbClientEvent.NVB_EVT_GAME_START_FAILED, NVbClientEvent.NVB_EVT_GAME_START_FAILED }, _statuses.Select(s => s.ClientStatus).ToArray());
            Assert.Equal(new[] { NVbResult.NVB_R_INVALID_GAME_IDENTIFIER, NVbResult.NVB_R_TITLE_NOT_AGE_APPROPRIATE }, _statuses.Select(s => s.GameStartErrorCode).ToArray());
            Assert.Empty(_loading);
        }

        [Fact]
        public void NetworkCheckConnectsToTheServer()
        {
            // The probe is expected to need a TCP connection to the configured port, so it fails
            // until a listener is opened there.
            Assert.Equal(NVbResult.NVB_R_SERVICE_NOT_REACHABLE, _client.CheckNetworkCapability());

            var listener = new TcpListener(IPAddress.Loopback, _port);
            listener.Start();
            try
            {
                Assert.Equal(NVbResult.NVB_R_CAPABLE, _client.CheckNetworkCapability());
            }
            finally
            {
                // Stopping in finally frees the port even when the assertion throws.
                listener.Stop();
            }
        }
    }
}
