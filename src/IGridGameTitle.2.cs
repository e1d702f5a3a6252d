using System;

namespace NVIDIA.GridService
{
    public interface IGridGameTitle
    {
        string DatePublished { get; }

        string DateReleased { get; }

        string Publisher { get; }

        string Description { get; }

        string Title { get; }

        string Genre { get; }

        bool SupportSingle { get; }

        bool SupportMulti { get; }

        bool Featured { get; }

        string TitleImage { get; }

        string Rating { get; }

        string RatingImage { get; }

        System.Collections.Generic.List<string> ScreenShotImageCollection { get; }

        System.Collections.Generic.List<string> ThumbnailImageCollection { get; }

        Uri UriPublisher { get; }

        string Id { get; }

        int MinimumAge { get; }

        System.Collections.Generic.List<string> SupportedInputDevices { get; }
    }
}
