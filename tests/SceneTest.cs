using System;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the host: it builds a scene's objects in Host.Load, sets their fields, runs
/// frames and presses.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest() { Host.Reset(); }

    protected static T Make<T>(string name = null, GameObject parent = null) where T : Component
    {
        GameObject g = new GameObject(name ?? typeof(T).Name, typeof(T));
        g.transform.parent = parent == null ? null : parent.transform;
        return g.GetComponent<T>();
    }

    protected static T Add<T>(Component to) where T : Component { return to.gameObject.AddComponent<T>(); }

    // The GameManager and the UIController every level holds.
    protected static GameManager Level()
    {
        UIController ui = Make<UIController>();
        ui.Winner = Make<EasyTween>("Winner").gameObject;
        return Make<GameManager>();
    }

    protected static UIController UI { get { return GameObject.Find("UIController").GetComponent<UIController>(); } }
    protected static string LastAd { get { return ConsoliAds.Instance.Asked[ConsoliAds.Instance.Asked.Count - 1]; } }
}
