/*
 * Event arguments reporting title loading: queue position, progress, time remaining and a status
 * message, all set only in the constructor. BuildLoadStatusEvent fills them from native
 * load-status data.
 */
using System;
using NVIDIA.GridService.InteropServices.Bifrost;

namespace NVIDIA.GridService.Events
{
    public class GridTitleLoadingEventArgs : EventArgs
    {
        public int QueuePosition { get; private set; }
        public double Progress { get; private set; }
        public double TimeRemaining { get; private set; }
        public NVbLoadStatusChangedMessage Message { get; private set; }

        public GridTitleLoadingEventArgs(int queue, double progress, double timeRemaining, NVbLoadStatusChangedMessage message)
        {
            QueuePosition = queue;
            Progress = progress;
            TimeRemaining = timeRemaining;
            Message = message;
        }
    }
}
