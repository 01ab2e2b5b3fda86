/*
 * Reads an "admob" entry from Config.cfgs as URL-style parameters, takes the app id, banner unit
 * id and test flag from it, then initializes the Mobile Ads SDK and shows a banner at the top of
 * the screen. Awake starts this whole chain, so if the config has no "admob" entry nothing is
 * initialized and ShowBanner stays a no-op. The banner view is built once and reused by later
 * ShowBanner and HideBanner calls. Its event handlers only print log lines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using SLua;
using Core.Utils;

[CustomLuaClass]
public class AdmobAdManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake. Any later instance leaves it unchanged but still parses the
    /// config and initializes on its own.
    /// </summary>
    static AdmobAdManager instance;
    public string appId = "ca-app-pub-0000000000000000~0000000000";
    public string unit_Id = "ca-app-pub-0000000000000000/0000000000";

    private BannerView bannerView;
    private bool isTest = false;
    private bool isInited = false;

    public static AdmobAdManager Instance
    {
        get { return AdmobAdManager.instance; }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        ParseAndInitAd();
    }

    void ParseAndInitAd()
    {
        Dictionary<string, string> cfgs = Config.cfgs;
        string value = String.Empty;
        // Without this key, InitAd is never reached and isInited stays false.
        if (cfgs.TryGetValue("admob", out value))
        {
            Dictionary<string, string> param = TextParser.ParseUrl(value, null);
            // A missing key keeps the manager's own id.
            string id;
            if (param.TryGetValue("appId", out id))
            {
                this.appId = id;
            }
            if (param.TryGetValue("bannerId", out id))
            {
                this.unit_Id = id;
            }
            string isTest = String.Empty;
            param.TryGetValue("isTest", out isTest);
            // A missing key leaves the string null, so test mode is on only for the exact value
            // "1". For example, "isTest=true" gives false.
            this.isTest = isTest == "1";
            InitAd();
        }
    }

    public void InitAd()
    {
        // Set before initializing so that the ShowBanner call below gets past its guard.
        this.isInited = true;

        MobileAds.Initialize(this.appId);

        ShowBanner();
    }

    public void ShowBanner()
    {
        if (!isInited)
        {
            return;
        }

        // Once a view exists, later calls just show it again without requesting a new ad.
        if (this.bannerView != null)
        {
            this.bannerView.Show();
        }
        else
        {
            // Create a 320x50 banner at the top of the screen.
            bannerView = new BannerView(this.unit_Id, AdSize.Banner, AdPosition.Top);
            // Register for ad events.
            bannerView.OnAdLoaded += this.HandleAdLoaded;
            bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
            bannerView.OnAdOpening += this.HandleAdOpened;
            bannerView.OnAdClosed += this.HandleAdClosed;
            bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

            // Load a banner ad.
            bannerView.LoadAd(this.CreateAdRequest());
        }
    }

    /// <summary>
    /// Before the first successful ShowBanner there is no view, so this does nothing.
    /// </summary>
    public void HideBanner()
    {
        if (bannerView != null)
        {
            this.bannerView.Hide();
        }
    }

    private AdRequest CreateAdRequest()
    {
        AdRequest.Builder builder = new AdRequest.Builder();

        // Outside test mode the request carries no test devices, keywords, targeting or extras.
        if (this.isTest)
        {
            builder
                .AddTestDevice("SIMULATOR")//添加模拟器
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")//依自己的device ID为准
                .AddKeyword("game")//targetedAdContentKeywords 關鍵字
                .SetGender(Gender.Male)//性別
                .SetBirthday(new DateTime(1985, 1, 1))//用戶生日
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF");
        }

        return builder.Build();
    }
    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    #endregion
}
