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
        public bool isRewarded { get; }

        public ATAdRewardEventArgs(string placementId, bool isRewarded) : base(placementId)
        {
            this.isRewarded = isRewarded;
        }
    }

    public class ATAdErrorEventArgs : EventArgs
    {
        public string placementId { get; }
        public string errorMessage { get; }

        public ATAdErrorEventArgs(string placementId, string errorMessage)
        {
            this.placementId = placementId;
            this.errorMessage = errorMessage;
        }
    }
}
