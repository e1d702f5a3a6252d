/*
 * Read-only view of one catalog game title as the client displays it: dates and publisher, rating
 * and rating image, single or multi-player support, input devices and image lists. Only Rating,
 * SupportedInputDevices and TitleImage can be set through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace NVIDIA.GridService
{
    public interface IGridGameTitle
    {
        string DatePublished { get; }
        string DateReleased { get; }
        string Description { get; }
        bool Featured { get; }
        string Genre { get; }
        string Id { get; }
        int MaxSingleSession { get; }
        string Publisher { get; }

        //
        // Summary:
        //     Age rating from ESRB for the title
        // EG: E, E10+, T, M, RP, all caps
        string Rating { get; set; }

        //
        // Summary:
        //     Image to represent ESRB for the title
        // EG: E, E10+, T, M, RP as per ESRB web site
        string RatingImage { get; }

        bool SupportMulti { get; }
        bool SupportSingle { get; }

        //
        // Summary:
        //     List of support inputs
        // EG: "PAD" (Xbox 360 PAD), "KEY" (Keyboard), "MOUSE" (Mouse), "OTHER" ( Alternate Input)
        List<string> SupportedInputDevices { get; set; }

        /// <summary>
        /// Both image lists are exposed as mutable List instances, so callers add entries to the
        /// returned list rather than replacing it.
        /// </summary>
        List<string> ScreenShotImageCollection { get; }
        List<string> ThumbnailImageCollection { get; }

        string Title { get; }

        // single point named image
        string TitleImage { get; set; }

        // minimum age to play
        int MinimumAge { get; }

        // urli for publisher web site, can be null
        Uri UriPublisher { get; }
    }
}
