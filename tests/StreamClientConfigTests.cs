/*
 * Checks how stream client arguments rewrite the stream config file in a temporary working
 * directory. Only arguments prefixed with "streamer:" apply, built-in defaults cover some keys,
 * and a malformed file must be left untouched.
 */
using System;
using System.IO;
using NVIDIA.GridService.InteropServices.StreamClient;
using Xunit;

namespace NVIDIA.GridService.Tests
{
    /// <summary>
    /// Shares the collection with the grid client tests because both change the process-wide
    /// current directory.
    /// </summary>
    [Collection("WorkingDirectory")]
    public class StreamClientConfigTests : IDisposable
    {
        private readonly string _oldDirectory = Directory.GetCurrentDirectory();
        private readonly string _directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public StreamClientConfigTests()
        {
            Directory.CreateDirectory(_directory);
            Directory.SetCurrentDirectory(_directory);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_oldDirectory);
            Directory.Delete(_directory, true);
        }

        /// <summary>
        /// Writes the given file text, requires the update to report success and returns the
        /// resulting lines.
        /// </summary>
        private static string[] Update(string file, params string[] args)
        {
            File.WriteAllText("nvwinstreamconfig.txt", file);
            Assert.True(new StreamClientConfig(args).UpdateConfigFile(null));
            return File.ReadAllLines("nvwinstreamconfig.txt");
        }

        [Fact]
        public void ArgumentReplacesKeyAndDefaultsApplyWhereTheFileListsThem()
        {
            // The "other:" argument is ignored, Embedded and Fullscreen take default values of 1,
            // and Bitrate takes the streamer argument.
            var lines = Update("Embedded: 0,\nFullscreen: 0,\nBitrate: 5000,\n", "streamer:Bitrate: 8000,", "other:Bitrate: 1,");

            Assert.Equal(new[] { "Embedded: 1,", "Fullscreen: 1,", "Bitrate: 8000," }, lines);
        }

        [Fact]
        public void ArgumentBeatsDefaultAndUnknownKeyIsNotAdded()
        {
            // An argument for a key the file does not contain is dropped rather than appended.
            var lines = Update("Fullscreen: 1,\n", "streamer:Fullscreen: 0,", "streamer:Missing: 3,");

            Assert.Equal(new[] { "Fullscreen: 0," }, lines);
        }

        [Fact]
        public void LineWithoutColonFailsAndLeavesFileAsItWas()
        {
            const string file = "Embedded: 0,\nbroken line\n";
            File.WriteAllText("nvwinstreamconfig.txt", file);

            // The update is expected to fail before writing, since the file text must match
            // exactly afterwards.
            Assert.False(new StreamClientConfig(new[] { "streamer:Embedded: 1," }).UpdateConfigFile(null));
            Assert.Equal(file, File.ReadAllText("nvwinstreamconfig.txt"));
        }
    }
}
