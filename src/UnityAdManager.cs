using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using SLua;
using Core.Utils;


[CustomLuaClass]
public class UnityAdManager : MonoBehaviour
{
    static UnityAdManager instance;
    public string gameId;

    bool isReady = false;

    public Action onFail;
    public Action onSuc;
    public Action onSkiped;

    public static UnityAdManager Instance
    {
        get { return UnityAdManager.instance; }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        InitAd();
    }

    public void InitAd()
    {
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            bool testMode = false;
#if DEBUG
            testMode = true;
#endif
            Advertisement.Initialize(gameId, testMode);

            PrepareAd();
        }
    }

    public void PrepareAd()
    {
        StartCoroutine(CheckAdReady());
    }

    public IEnumerator CheckAdReady()
    {
        while (!Advertisement.isInitialized || !Advertisement.IsReady())
        {
            yield return new WaitForSeconds(.5f);
        }
        isReady = true;
    }

    public void Show(string placement, Action finished, Action failed, Action skiped)
    {
        if (isReady && !Advertisement.isShowing)
        {
            this.onSuc = finished;
            this.onFail = failed;
            this.onSkiped = skiped;

            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;

            if (String.IsNullOrEmpty(placement))
            {
                placement = null;
            }
            Advertisement.Show(placement, options);
        }
        else
        {
            if (failed != null)
            {
                failed();
                Clean();
            }
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (this.onSuc != null)
                {
                    this.onSuc();
                }
                Debug.Log("Video completed. User rewarded ");
                break;
            case ShowResult.Skipped:
                if (this.onSkiped != null)
                {
                    this.onSkiped();
                }
                Debug.LogWarning("Video was skipped.");
                break;

            case ShowResult.Failed:
                if (this.onFail != null)
                {
                    this.onFail();
                }
                Debug.LogError("Video failed to show.");
                break;
        }
        Clean();
        PrepareAd();//再重新预读下一个视频广告
    }

    void Clean()
    {
        this.isReady = false;
        this.onFail = null;
        this.onSuc = null;
    }
}
