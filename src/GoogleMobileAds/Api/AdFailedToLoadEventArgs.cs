using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event args passed in a failed to load ad event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Failure description supplied by whoever raises the event.
        /// </summary>
        public string Message { get; set; }
    }
}
