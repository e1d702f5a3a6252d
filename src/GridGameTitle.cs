/*
 * Concrete game title built from the catalog's raw values. The constructor stores the identifiers
 * and dates, turns integer flags into booleans and creates empty image and input lists. The
 * remaining descriptive fields are filled through public setters afterwards, and the release date
 * is reformatted when it is assigned.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Threading;
using NVIDIA.GridService.InteropServices.StreamClient;



using System.Windows.Controls;


namespace NVIDIA.GridService
{
    public class GridGameTitle :IGridGameTitle
    {
        public string DatePublished { get; private set; }

        private string _dateReleased = string.Empty;
        public string DateReleased 
        { 
            get 
            {
                return this._dateReleased;
            }

            // Parsed with the current culture, so '2008-01-15' becomes 'January 2008', with the
            // month name in that culture. Text that does not parse, including null, is stored
            // unchanged.
            private set 
            {
                //Format date as: January 2008
                DateTime release;
                var success = DateTime.TryParse(value, out release);
                this._dateReleased = success ? release.ToString("MMMM yyyy") : value;
            }

        }

        public string TitleImage { get; set; }

        public string Rating { get; set; }

        public List<string> ScreenShotImageCollection { get; private set; }

        public List<string> ThumbnailImageCollection { get; private set; }


        /// <summary>
        /// Initial capacity only; the lists start empty and can grow past three.
        /// </summary>
        private static readonly int DefaultCollectionLength = 3;

        private readonly string _buildId;
        private readonly string _gameId;
        private readonly string _version;
        private readonly string _internalTitle;

        public string Publisher { get; set; }

        public string Description { get; set; }

        public string Title { get; set; }

        public string Genre { get; set; }

        public bool SupportSingle { get; set; }

        public bool SupportMulti { get; set; }

        public bool Featured { get; set; }

        public int MaxSingleSession { get; set; }

        public Uri UriPublisher { get; set; }

        public string Id
        {
            // The game id passed to the constructor; nothing else can change it.
            get { return this._gameId; }
        }

        public string RatingImage { get; set; }

        public int MinimumAge { get; set; }

        public List<string> SupportedInputDevices{ get; set; }
        
        public GridGameTitle(string buildId, string gameId, string version, string internalTitle, string publishedDate, string releasedDate,
            int supportSingle, int supportMulti, int featured, int maxSingleSession)
        {
            this._buildId = buildId;
            this._gameId = gameId;
            this._version = version;
            this._internalTitle = internalTitle;
            this.DatePublished = publishedDate;
            this.DateReleased = releasedDate;
            // Any nonzero value counts as true, so 1, 2 and -1 all enable the flag and only 0
            // disables it.
            this.SupportSingle = supportSingle != 0;
            this.SupportMulti = supportMulti != 0;
            this.Featured = featured != 0;
            this.MaxSingleSession = maxSingleSession;


            this.ScreenShotImageCollection = new List<string>(DefaultCollectionLength);
            this.ThumbnailImageCollection = new List<string>(DefaultCollectionLength);

            // Starts empty rather than null, so callers can add to it directly.
            SupportedInputDevices = new List<string>();
        }

    }
}
