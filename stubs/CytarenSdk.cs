// A plain stand-in for the CytarenSdk ad SDK: there is no ad network here. A rewarded video counts
// as watched, and its callback runs on the next frame, as when a real video ends.
using System;
using UnityEngine;

public static class CytarenSdk
{
    public static void ShowVideoAd(Action onVideoEnded)
    {
        Engine.later.Add(onVideoEnded);
    }
}
