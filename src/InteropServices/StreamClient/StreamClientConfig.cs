/*
 * Merges command-line streamer options into the streamer's text settings file. The constructor
 * collects arguments starting with the prefix into an override table. UpdateConfigFile then reads
 * the file into a second table, applies the fixed defaults and then the overrides, and writes the
 * table back in the same 'Key: Value,' line format. Overrides therefore beat defaults, and both
 * only replace keys the file already holds.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace NVIDIA.GridService.InteropServices.StreamClient
{
    public class StreamClientConfig
    {
        // Config keys.
        // Config values have a type simple types: bool, int, string.
        // Enum text values should not have spaces in them.
        private readonly string ArgPrefix = "streamer";
        private readonly string ConfigFileName = "nvwinstreamconfig.txt";
        /// <summary>
        /// Applied before the overrides, so a command-line value for the same key replaces these.
        /// </summary>
        private readonly Dictionary<string, string> DefaultConfigSettings = new Dictionary<string, string>()
        {
            //When in embedded mode include minimalist window decorations: title, and close button (1 or 0).
            {"Embedded",  "1"},

            // Controls the UI shown when the titlebar's minimize button is pressed in embedded mode (1 or 0). If true no minimize button will be visible.
            {"Fullscreen",  "1"},
        };
        private Dictionary<string, string> OverrideConfigSettings { get; set; }
        private Dictionary<string, string> ConfigFileSettings { get; set; }

        public StreamClientConfig(string[] args)
        {
            OverrideConfigSettings = new Dictionary<string, string>();
            ConfigFileSettings = new Dictionary<string, string>();

            GetSettingsFromArgs(args);
        }

        /// <summary>
        /// Arguments without the prefix are ignored, and a malformed streamer argument yields a
        /// null key and is skipped. A key given twice makes Add throw out of the constructor.
        /// </summary>
        private void GetSettingsFromArgs(string[] args)
        {
            foreach (var arg in args)
            {
                if(arg.StartsWith(this.ArgPrefix))
                {
                    var streamerSetting = GetSettingFromArg(arg);
                    if (streamerSetting.Key != null)
                        OverrideConfigSettings.Add(streamerSetting.Key, streamerSetting.Value);
                }
            }
        }

        private KeyValuePair<string, string> GetSettingFromArg(string arg)
        {
            //expected format: streamer:Embedded: 1,
            var splitArg = arg.Split(':');
            // For 'streamer:Embedded: 1,' Split gives 'streamer', 'Embedded' and ' 1,', so the key
            // is 'Embedded' and the value '1'. Text after a third colon is dropped.
            if(splitArg.Length > 2)
            {
                var setting = splitArg[1].Trim();
                var value = splitArg[2].Trim().Replace(",", string.Empty);
                return new KeyValuePair<string, string>(setting, value);
            }

            return new KeyValuePair<string, string>(null, null);
        }

        /// <summary>
        /// Returns false if any line cannot be parsed, and then nothing is written. The file name
        /// is relative, so it is resolved against the current directory.
        /// </summary>
        public bool UpdateConfigFile(string p)
        {
            //read the config settings
            using (var r = new StreamReader(this.ConfigFileName))
            {
                while (!r.EndOfStream)
                {
                    try
                    {
                        var readInLine = r.ReadLine();
                        if (readInLine != null)
                        {
                            //Column one is the attribute name, column two is the attribute value
                            var splitArray = readInLine.Split(':');
                            // A line without a colon, such as a blank one, makes splitArray[1]
                            // throw, and a repeated key makes Add throw; both end in the catch
                            // below.
                            ConfigFileSettings.Add(splitArray[0].Trim(), splitArray[1].Trim().Replace(",", string.Empty));
                        }
                    }
                    catch(Exception ex)
                    {
                        return false;
                    }
                }
            }

            //Apply and defaults and overrides...
            ApplyConfigSettings(this.DefaultConfigSettings);
            ApplyConfigSettings(this.OverrideConfigSettings);

            //write the config settings
            using (var w = new StreamWriter(this.ConfigFileName))
            {
                try
                {
                    foreach (var kvpSetting in ConfigFileSettings)
                    {
                        w.WriteLine("{0}: {1},", kvpSetting.Key, kvpSetting.Value);
                    }
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            return true;
        }

        private void ApplyConfigSettings(Dictionary<string, string> settings)
        {
            foreach (KeyValuePair<string, string> kvpSetting in settings)
            {
                // Keys missing from the file are not added, so a default or override only takes
                // effect for settings the file already lists.
                if (ConfigFileSettings.ContainsKey(kvpSetting.Key))
                    ConfigFileSettings[kvpSetting.Key] = kvpSetting.Value;
            }
        }
    }
}
