using System;
using System.Windows;
using NVIDIA.GridService.InteropServices.Bifrost;


namespace NVIDIA.GridService.Events
{
    /// <summary>
    /// EventArgs to contain pertinent client statuses
    /// </summary>
    public class GridClientStatusEventArgs : EventArgs
    {
        #region Properties
        //Status of the client
        public NVbClientEvent ClientStatus { get; private set; }
        //Connected Data: Video size
        public Size VideoSize { get; set; }
        //NvStreamQualityChangedData: Streaming Quality
        public int StreamingQuality { get; set; }
        //gameStopErr specific
        public NVbResult GameStartErrorCode { get; set; }
        //MessageOfTheDayMessage: MOTD
        public string MOTDMessage { get; set; }
        //NVbBrowserLaunchInfo: URL 
        public string BrowserUrl { get; set; }
        #endregion

        public GridClientStatusEventArgs(NVbClientEvent clientEvent)
        {
            ClientStatus = clientEvent;
        }
    }
}
