/*
 * Event arguments carrying no data beyond the base EventArgs.
 */
using System;

namespace NVIDIA.GridService.Events
{
    public class GridServerLogEventArgs : EventArgs
    {
        public GridServerLogEventArgs() : base() { }
    }
}
