/*
 * Runs each part of the library that runs here, with the stand-ins in stubs/, and prints what
 * comes back. Run it from its output folder, which holds the sample catalog and streamer settings:
 *   mono Example.exe <token url> <user> <password> <grid server> <grid port> <game id> <user age> [streamer:Key: Value, ...]
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Security;
using GridService;
using Microsoft.Win32;
using NVIDIA.GridService;
using NVIDIA.GridService.Authentication;
using NVIDIA.GridService.Core;
using NVIDIA.GridService.EndPoint;
using NVIDIA.GridService.InteropServices.StreamClient;

namespace Example
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // What the installer would write, in a registry of the example's own.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.GetFullPath("registry"));
            // The key is created in the registry folder chosen above, and its values are set
            // before the two checks below read them.
            using (var key = Registry.LocalMachine.CreateSubKey(GridUtility.GridAssemblyRegRoot))
            {
                key.SetValue(GridUtility.EnableGridRegKey, 1);
                // The value is written as a string because AssemblyExtension.LoadUnmanagedAssembly
                // reads the folder with "as string" and treats any other type as no install
                // folder.
                key.SetValue(GridUtility.GridAssemblyRegKey, AppDomain.CurrentDomain.BaseDirectory);
            }
            Console.WriteLine("Streaming tab available: {0}", GridUtility.IsGridTabAvailable());
            Console.WriteLine("Native libraries loaded: {0}", GridUtility.LoadDependencies());

            // args[0] is the token URL. Fewer than seven arguments makes one of the indexings
            // below throw IndexOutOfRangeException.
            var requester = new AuthServiceRequester(new AuthServiceProviderHttp(), new AuthServiceEndPoint(args[0]));
            var password = new SecureString();
            // The password from args[2] is copied one character at a time, since SecureString
            // takes no plain string.
            foreach (char c in args[2])
                password.AppendChar(c);
            // .Result blocks until sign-in finishes; if the task fails, the exception comes out
            // wrapped in an AggregateException.
            IOAuthToken token = requester.RequestLoginAsync(new Credential(args[1], password)).Result;
            Console.WriteLine("Signed in, token valid: {0}", token.IsValid);
            // The old token is replaced. Against the token service in stubs, each refresh token is
            // accepted only once, because it is removed when it is used.
            token = requester.RequestRefreshAsync(token).Result;
            Console.WriteLine("Refreshed, token valid: {0}", token.IsValid);

            // args[4] must parse as an int, or int.Parse throws FormatException before any client
            // is made.
            using (var client = new GridClient(new GridServiceEndPoint(args[3], int.Parse(args[4]))))
            {
                // Both handlers are attached before Initialize, which is where the native
                // callbacks are registered, so no event raised after that is missed.
                client.TitleLoading += (sender, e) => Console.WriteLine("  loading: {0}, {1}% (queue {2}, {3} s left)", e.Message, e.Progress, e.QueuePosition, e.TimeRemaining);
                client.ClientStatusChanged += (sender, e) => Console.WriteLine("  status: {0} (video {1}, error {2}, message {3})", e.ClientStatus, e.VideoSize, e.GameStartErrorCode, e.MOTDMessage);

                // Results are printed but not checked, so the later calls run even if Initialize
                // fails.
                Console.WriteLine("Initialize: {0}", client.Initialize());
                Console.WriteLine("SetAuthInfo: {0}", client.SetAuthInfo(token));
                ObservableCollection<IGridGameTitle> games;
                Console.WriteLine("LoadGames: {0}", client.LoadGames("en_US", out games));
                foreach (var game in games)
                {
                    Console.WriteLine("  {0}: {1} by {2} ({3}), {4}, rated {5} from age {6}, released {7}, publisher site {8}",
                        game.Id, game.Title, game.Publisher, game.Genre, game.Description, game.Rating, game.MinimumAge, game.DateReleased, game.UriPublisher);
                    Console.WriteLine("    single {0}, multi {1}, featured {2}, max session {3}, input {4}",
                        game.SupportSingle, game.SupportMulti, game.Featured, game.MaxSingleSession, string.Join(", ", game.SupportedInputDevices));
                    Console.WriteLine("    images {0} {1}, screenshots {2}, thumbnails {3}",
                        game.TitleImage, game.RatingImage, string.Join(" ", game.ScreenShotImageCollection), string.Join(" ", game.ThumbnailImageCollection));
                }

                // args[6] is the user's age and must fit in a short, or short.Parse throws.
                Console.WriteLine("Play {0}: {1}", args[5], client.Play(args[5], short.Parse(args[6])));
                Console.WriteLine("CheckNetworkCapability: {0}", client.CheckNetworkCapability());
                Console.WriteLine("Stop: {0}", client.Stop());
            }

            // The whole argument array is passed on, and the optional streamer settings are the
            // items after the seventh.
            Console.WriteLine("Streamer settings updated: {0}", new StreamClientConfig(args).UpdateConfigFile(null));
            // The relative path resolves against the current directory, which is why the program
            // must be run from its output folder.
            Console.Write(File.ReadAllText("nvwinstreamconfig.txt"));

            // This runs after the client was disposed at the end of the using block.
            GridUtility.UnloadDependencies();
            Console.WriteLine("Native libraries unloaded");
        }
    }
}
