namespace NVIDIA.GridService.Authentication
{
    public enum RequestStatus
    {
        /// <summary>
        /// request status is non-standard
        /// </summary>
        Unknown,

        /// <summary>
        /// request has succeeded
        /// </summary>
        Success,

        /// <summary>
        /// request has failed to resolve the source domain
        /// </summary>
        Rejected,

        /// <summary>
        /// request was not completed in a timely manner
        /// </summary>
        Timeout,

        /// <summary>
        /// request could not be completed due to a standard framework error
        /// </summary>
        Error,

        /// <summary>
        /// request was completed, but no response was sent by the server
        /// </summary>
        NoResponse,

        Critical,

        NoConnection,

        Cancelled,

        AccessDenied,
    }
}
