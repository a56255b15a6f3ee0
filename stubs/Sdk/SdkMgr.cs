// Stand-in for the ad SDK manager. Compiled into the game assembly (linked from Game.csproj), since its
// callback takes the game's AdResultData; a shown ad completes ~0.5 s (real time) later as NextResult.
using System;
using CalsaLio.Ads.API.Data;
using UnityEngine;

public class SdkMgr
{
    public static SdkMgr instance;
    public static AdResult NextResult = AdResult.Finished;
    public static AdPlacement? LastShown;
    public static int ShownCount;
    private Action<AdResultData> callback;

    static SdkMgr()
    {
        Engine.Resetting += () =>
        {
            instance = null;
            NextResult = AdResult.Finished;
            LastShown = null;
            ShownCount = 0;
        };
    }

    public bool IsHideAdSprite => false;

    public static void Init()
    {
        if (instance == null) instance = new SdkMgr();
    }

    public void Bind(Action<AdResultData> onComplete)
    {
        callback = onComplete;
    }

    public void BlackCatADShow(AdPlacement placement, string providerId)
    {
        LastShown = placement;
        ShownCount++;
        var cb = callback;
        Engine.Invoke(0.5f, () => cb?.Invoke(new AdResultData(placement, NextResult, providerId)));
    }
}
