// Stand-in for the SPTwitter social plugin: init, sign-in and posting always succeed; posts are recorded and printed.
using System;
using System.Collections.Generic;
using UnionAssets.FLE;
using UnityEngine;

public class TwitterUserInfo
{
    public void LoadProfileImage() { }
    public void LoadBackgroundImage() { }
}

public class SPTwitter : EventDispatcher
{
    public static readonly List<string> Posts = new List<string>();
    static SPTwitter inst;

    static SPTwitter() => EngineHost.OnReset += () => { Posts.Clear(); inst = null; };

    // Made on first use on its own kept object, as the plugin does.
    public static SPTwitter instance
    {
        get
        {
            if (inst == null)
            {
                var go = new GameObject("SPTwitter");
                DontDestroyOnLoad(go);
                inst = go.AddComponent<SPTwitter>();
            }
            return inst;
        }
    }

    public bool IsAuthed { get; private set; }
    public TwitterUserInfo userInfo { get; private set; }

    public void Init() => dispatch("twitter_inited");

    public void AuthenticateUser()
    {
        IsAuthed = true;
        userInfo = new TwitterUserInfo();
        dispatch("authentication_succeeded");
        dispatch("user_data_loaded");
    }

    public void Post(string status, Texture2D texture)
    {
        Posts.Add(status);
        Console.WriteLine("[Twitter] post: " + status + (texture != null ? " [image]" : ""));
        dispatch("post_succeeded");
    }
}
