/*
 * Shows a top banner and an interstitial through Google Mobile Ads, relaying banner events as
 * Messenger broadcasts. The interstitial is rebuilt after every close, and after a failed load it
 * is rebuilt 30 seconds later. ShowAds gates display with a shuffled bag, so when nTime is under
 * 150 only one draw in each _numberAppearAds lets an ad show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds;

public class AdsManager : MonoBehaviour
{
    private enum Type
    {
        NONE = 0,

        ADS = 1
    }

    private InterstitialAd _interstitial;
    /// <summary>
    /// Bag of draws for GetTypeAds, refilled with one ADS and the rest NONE whenever it empties.
    /// </summary>
    private List<Type> _listTypeAds = new List<Type>();
    public int _numberAppearAds = 3;

    //Banner
    public void RequestBanner()
    {

        string sID = "BANNER_AD_UNIT_ID";
        // Create an empty banner view.

        BannerView bannerView = new BannerView(sID, AdSize.SmartBanner, AdPosition.Top);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);
        bannerView.OnAdLoaded += OnAdLoaded;
        bannerView.OnAdFailedToLoad += OnAdFailedToLoad;
        bannerView.OnAdClosed += OnAdClose;
    }

    private void OnAdLoaded(object sender, EventArgs e)
    {
        Messenger.Broadcast(Constant.Message.Msg_AdsLoaded);
    }

    private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Messenger.Broadcast(Constant.Message.Msg_AdsFailedToLoad);
    }

    private void OnAdClose(object sender, EventArgs e)
    {
        Messenger.Broadcast(Constant.Message.Msg_AdsFailedToLoad);
    }

    //Full banner
    public void InitFullAds()
    {
        string id = "INTERSTITIAL_AD_UNIT_ID";
        _interstitial = new InterstitialAd(id);

        // Add Event Handlers  
        _interstitial.OnAdLoaded += OnFullBannerLoaded;
        _interstitial.OnAdFailedToLoad += OnFullBannerFailToLoad;
        _interstitial.OnAdClosed += OnFullBannerClose;

        RequestInterstitial();
        AdRequest req = new AdRequest.Builder().Build();
        _interstitial.LoadAd(req);
    }

    private void OnFullBannerLoaded(object sender, EventArgs arg)
    {
    }

    private void OnFullBannerFailToLoad(object sender, AdFailedToLoadEventArgs e)
    {

        // Started by name so TryToLoad runs as a coroutine and its 30-second wait does not block.
        StartCoroutine("TryToLoad");
    }

    IEnumerator TryToLoad()
    {
        // Detaches this component from the old ad before it is destroyed and replaced by
        // InitFullAds.
        RemoveCallbackFullBanner();
        _interstitial.Destroy();
        yield return new WaitForSeconds(30.0f);
        InitFullAds();
    }

    private void OnFullBannerClose(object sender, EventArgs e)
    {
        RemoveCallbackFullBanner();
        _interstitial.Destroy();
        InitFullAds();
    }

    private void RemoveCallbackFullBanner()
    {
        _interstitial.OnAdLoaded -= OnFullBannerLoaded;
        _interstitial.OnAdFailedToLoad -= OnFullBannerFailToLoad;
        _interstitial.OnAdClosed -= OnFullBannerClose;
    }

    private void RequestInterstitial()
    {
    }

    public void ShowAds(int nTime)
    {
        // The bag is drawn only when nTime is under 150; at 150 or more it is untouched and a
        // loaded ad always shows. Example with _numberAppearAds 3: three calls with nTime 60 show
        // on exactly one of them.
        if (nTime < 150 && GetTypeAds() == Type.NONE)
        {
            return;
        }

        // InitFullAds must have run first because _interstitial is read here; an ad still loading
        // is skipped, not queued.
        if (_interstitial.IsLoaded())
        {
            _interstitial.Show();
        }
    }

    private Type GetTypeAds()
    {
        if (_listTypeAds.Count == 0)
        {
            RenewListTypeAds();
        }

        // Draws without replacement, so where the single ADS entry falls in each bag is random.
        int nIndex = UnityEngine.Random.Range(0, _listTypeAds.Count);
        Type type = _listTypeAds[nIndex];
        _listTypeAds.RemoveAt(nIndex);

        Debug.Log("Ads: " + type);
        return type;
    }

    private void RenewListTypeAds()
    {
        for (int i = 0; i < _numberAppearAds; i++)
        {
            _listTypeAds.Add(Type.NONE);
        }

        int nIndex = UnityEngine.Random.Range(0, _listTypeAds.Count);
        _listTypeAds[nIndex] = Type.ADS;
    }

}
