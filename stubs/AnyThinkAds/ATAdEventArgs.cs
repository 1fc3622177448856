// Stand-in for the event args of AnyThinkAds.Api (the AnyThink ads SDK is not available here).
using System;

namespace AnyThinkAds.Api
{
    public class ATAdEventArgs : EventArgs
    {
        public string placementId { get; }

        public ATAdEventArgs(string placementId)
        {
            this.placementId = placementId;
        }
    }

    public class ATAdRewardEventArgs : ATAdEventArgs
    {
        public ATAdRewardEventArgs(string placementId) : base(placementId)
        {
        }
    }

    public class ATAdErrorEventArgs : EventArgs
    {
        public string placementId { get; }

        public ATAdErrorEventArgs(string placementId)
        {
            this.placementId = placementId;
        }
    }
}
