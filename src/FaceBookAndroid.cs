/*
 * Shares a fixed link through the Facebook SDK and logs the outcome; callers reach it through
 * instance, which Awake sets.
 */
using System;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Shares the game's link on Facebook.
/// </summary>
public class FaceBookAndroid : MonoBehaviour
{
    public static FaceBookAndroid instance;

    void Awake()
    {
        instance = this;
    }

    public void ShareFaceBook()
    {
        FB.ShareLink(new Uri("https://developers.facebook.com/"), callback: ShareCallback);
    }

    private void ShareCallback(IShareResult result)
    {
        // A cancelled share is logged as an error too, possibly with an empty message.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else
        {
            Debug.Log("ShareLink success!");
        }
    }
}
