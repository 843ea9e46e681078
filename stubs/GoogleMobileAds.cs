/*
 * Ad stand-in for Google's mobile ads (GoogleMobileAds, GoogleMobileAds.Api): no ad service is
 * reached. A load completes with a blank ad on the next frame; an interstitial's Show logs that it
 * was shown and then raises its closed event, and Destroy unloads it.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds
{
	internal static class BlankAds
	{
		internal static void LoadLater(Action onLoaded) { Engine.Later(onLoaded); }
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class BannerView
	{
		readonly string _sAdUnitId;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { _sAdUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			GoogleMobileAds.BlankAds.LoadLater(() =>
			{
				Debug.Log("Ads: banner " + _sAdUnitId + " loaded");
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}
	}

	public class InterstitialAd
	{
		readonly string _sAdUnitId;
		bool _bLoaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { _sAdUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			GoogleMobileAds.BlankAds.LoadLater(() =>
			{
				_bLoaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return _bLoaded; }

		public void Show()
		{
			_bLoaded = false;
			Debug.Log("Ads: interstitial " + _sAdUnitId + " shown");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() { _bLoaded = false; }
	}
}
