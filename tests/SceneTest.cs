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

    protected static GameObject[] Objects(int n, params Type[] components)
    {
        GameObject[] objects = new GameObject[n];
        for (int i = 0; i < n; i++)
            objects[i] = new GameObject("Object " + i, components);
        return objects;
    }

    protected static T Add<T>(Component to) where T : Component { return to.gameObject.AddComponent<T>(); }

    // An object of the given tag with a collider.
    protected static Collider Tagged(string tag)
    {
        Collider c = Make<BoxCollider>(tag);
        c.tag = tag;
        return c;
    }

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
