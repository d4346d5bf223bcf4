using System;
using System.Reflection;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the host: it builds a scene's objects, sets their fields, runs frames and presses.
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

    // A script whose object fields (GameObject, GameObject[], Button, Image) get new inactive objects,
    // named after the field, carrying the components the scripts reach for.
    protected static T Filled<T>(string name = null) where T : Component
    {
        T script = Make<T>(name);
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            Type t = f.FieldType;
            if (t != typeof(GameObject) && t != typeof(GameObject[]) && t != typeof(Button) && t != typeof(Image))
                continue;
            GameObject g = new GameObject(f.Name, typeof(Animator), typeof(BoxCollider), typeof(Rigidbody), typeof(AudioSource),
                typeof(TrailRenderer), typeof(bl_MiniMap), typeof(bl_MiniMapItem), typeof(Button), typeof(Image), typeof(Text));
            g.SetActive(false);
            f.SetValue(script, t == typeof(GameObject) ? g : t == typeof(GameObject[]) ? new[] { g }
                : t == typeof(Button) ? g.GetComponent<Button>() : (object)g.GetComponent<Image>());
        }
        return script;
    }

    // The hero of a level: PlayerFight, playerhealth and their parts, with hands and legs that hit.
    protected static PlayerFight Player()
    {
        Level();
        PlayerFight fight = Filled<PlayerFight>("Player");
        fight.tag = "Player";
        Add<BoxCollider>(fight);
        Add<Animator>(fight);
        Add<vTopDownController>(fight);
        playerhealth health = Add<playerhealth>(fight);
        health.PlayerFight = fight.gameObject;
        health.Health = Make<Image>("Health").gameObject;
        fight.Hands[0].AddComponent<playerpunch>().PlayerFight = fight.gameObject;
        fight.Legs[0].AddComponent<LegKick>().PlayerFight = fight.gameObject;
        fight.Hands[0].SetActive(true);
        fight.Legs[0].SetActive(true);
        return fight;
    }

    // An enemy the hero can fight: its hit volume tagged En, and its chaser.
    protected static EnemHealth Enemy(PlayerFight player)
    {
        EnemHealth enemy = Make<EnemHealth>("Enemy");
        Add<Animator>(enemy);
        Add<NavMeshAgent>(enemy);
        enemy.EnemyHealthIm = Make<Image>("EnemyHealth");
        enemy.PlayerFighting = player.gameObject;
        enemy.GangsterCollider = Tagged("En").gameObject;
        enemy.GangsterCollider.transform.parent = enemy.transform;
        AlisLvl3Script chase = Make<AlisLvl3Script>("Chaser", enemy.gameObject);
        Add<BoxCollider>(chase);
        chase.Alis = enemy.gameObject;
        chase.Target = player.gameObject;
        chase.Lvl3MainChar = player.transform;
        enemy.DeathNotify = chase.gameObject;
        return enemy;
    }

    protected static GameObject Field(Component script, string field) { return (GameObject)script.GetType().GetField(field).GetValue(script); }
    protected static Collider Box(Component c) { return c.GetComponent<BoxCollider>(); }
    protected static void Meet(Component a, Component b) { Host.Meet(Box(a), Box(b)); }
    protected static bool Animates(Component c, string parameter) { return c.GetComponent<Animator>().GetBool(parameter); }
    protected static bool Along(Vector3 v, Vector3 direction) { return Vector3.Distance(direction, v.normalized) < 1e-4f; }

    // How many times the event has fired since this call.
    protected static Func<int> Counted(UnityEvent e)
    {
        int fired = 0;
        e.AddListener(() => fired++);
        return () => fired;
    }

    protected static UIController UI { get { return GameObject.Find("UIController").GetComponent<UIController>(); } }
    protected static string LastAd { get { return ConsoliAds.Instance.Asked[ConsoliAds.Instance.Asked.Count - 1]; } }
}
