// Stand-in for AnyThinkAds.Api.ATRewardedAutoVideo and ATRewardedVideoAutoClient (the AnyThink ads SDK
// is not available here): a placement added for auto-load is ready; showing it plays a blank ad at once.
using System;
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public class ATRewardedVideoAutoClient
    {
        public event EventHandler<ATAdEventArgs> onAdLoadEvent;
        public event EventHandler<ATAdErrorEventArgs> onAdLoadFailureEvent;
        public event EventHandler<ATAdEventArgs> onAdVideoStartEvent;
        public event EventHandler<ATAdEventArgs> onAdVideoEndEvent;
        public event EventHandler<ATAdErrorEventArgs> onAdVideoFailureEvent;
        public event EventHandler<ATAdEventArgs> onAdClickEvent;
        public event EventHandler<ATAdEventArgs> onRewardEvent;
        public event EventHandler<ATAdRewardEventArgs> onAdVideoCloseEvent;

        private readonly HashSet<string> _loadedPlacements = new HashSet<string>();

        /// <summary>
        /// Raises onAdLoadEvent right away during this call, in array order, so only handlers
        /// attached beforehand see it; the real SDK loads over the network and reports later.
        /// </summary>
        public void addAutoLoadAdPlacementID(string[] placementIds)
        {
            foreach (var placementId in placementIds)
            {
                _loadedPlacements.Add(placementId);
                onAdLoadEvent?.Invoke(this, new ATAdEventArgs(placementId));
            }
        }

        public bool autoLoadRewardedVideoReadyForPlacementID(string placementId)
        {
            return _loadedPlacements.Contains(placementId);
        }

        /// <summary>
        /// Plays a blank ad at once: start, reward, end, close. The placement reloads at once and stays ready.
        /// </summary>
        public void showAutoAd(string placementId)
        {
            if (!_loadedPlacements.Contains(placementId))
            {
                onAdVideoFailureEvent?.Invoke(this, new ATAdErrorEventArgs(placementId));
                return;
            }
            onAdVideoStartEvent?.Invoke(this, new ATAdEventArgs(placementId));
            onRewardEvent?.Invoke(this, new ATAdEventArgs(placementId));
            onAdVideoEndEvent?.Invoke(this, new ATAdEventArgs(placementId));
            onAdVideoCloseEvent?.Invoke(this, new ATAdRewardEventArgs(placementId));
        }
    }

    public class ATRewardedAutoVideo
    {
        public static readonly ATRewardedAutoVideo Instance = new ATRewardedAutoVideo();

        public ATRewardedVideoAutoClient client = new ATRewardedVideoAutoClient();

        public void addAutoLoadAdPlacementID(string[] placementIds)
        {
            client.addAutoLoadAdPlacementID(placementIds);
        }

        public bool autoLoadRewardedVideoReadyForPlacementID(string placementId)
        {
            return client.autoLoadRewardedVideoReadyForPlacementID(placementId);
        }

        public void showAutoAd(string placementId)
        {
            client.showAutoAd(placementId);
        }
    }
}
