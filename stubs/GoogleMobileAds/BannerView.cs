// Stand-in for GoogleMobileAds.Api.BannerView (Google Mobile Ads Unity plugin): loads at once, raises its events, keeps its shown/hidden state and reports it to the log.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		readonly string adUnitId;
		bool shown = true;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Debug.Log("BannerView: " + adUnitId + " " + adSize + " at " + position);
		}

		/// <summary>
		/// Raises OnAdLoaded, or OnAdFailedToLoad for an empty id, before returning; the plugin
		/// loads over the network and raises its events later.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			if (String.IsNullOrEmpty(adUnitId))
			{
				if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs("no ad unit id"));
				return;
			}
			Debug.Log("BannerView: " + adUnitId + " loaded " + (request.testDevices.Count > 0 ? "a test ad" : "an ad") + (shown ? ", shown" : ", hidden"));
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			shown = true;
			Debug.Log("BannerView: " + adUnitId + " shown");
		}

		public void Hide()
		{
			shown = false;
			Debug.Log("BannerView: " + adUnitId + " hidden");
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; private set; }

		public AdFailedToLoadEventArgs(string message)
		{
			Message = message;
		}
	}
}
