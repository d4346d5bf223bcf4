using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The start: plays the host's part that Unity plays. It builds the objects the main menu scene
/// would hold, sets their fields as the inspector would, runs frames and presses as a player would:
/// Play, then the level 1 button. When level 1 is asked for, it builds that scene and plays it: the
/// briefing, the enemy met and punched until it dies, and the win screen.
/// </summary>
public static class Program
{
    static void Say(string what) { Console.WriteLine("> " + what); }

    /// <summary>
    /// A null parent leaves the object at the root. Setting the parent keeps the world position,
    /// which is the origin for a new object.
    /// </summary>
    static GameObject Go(string name, GameObject parent, params Type[] components)
    {
        GameObject g = new GameObject(name, components);
        g.transform.parent = parent == null ? null : parent.transform;
        return g;
    }

    static Button MenuButton(string name, GameObject parent)
    {
        return Go(name, parent, typeof(Button), typeof(EasyTween)).GetComponent<Button>();
    }

    public static int Main()
    {
        MainMenuAnimate menu = null;
        Button play = null, level1 = null;
        GameObject loading = null, levelSelection = null;
        // Everything is built inside Host.Load: while the host is loading, AddComponent and
        // SetActive hold back Awake and OnEnable, so every field below is set before any script
        // wakes.
        Host.Load(() =>
        {
            GameObject canvas = Go("Canvas", null);
            menu = Go("MainMenu", canvas, typeof(MainMenuAnimate)).GetComponent<MainMenuAnimate>();
            play = MenuButton("Play", canvas);
            menu.MainMenuBtn = new[] { play.gameObject, MenuButton("Privacy", canvas).gameObject, MenuButton("Quit", canvas).gameObject };
            // Play calls the menu's PlayGame, as a button wired in the inspector would.
            play.onClick.AddListener(menu.PlayGame);

            levelSelection = Go("LevelSelection", canvas, typeof(EasyTween), typeof(LevelSelectionAnimate));
            // Hidden at the start. The run later checks whether Play brings it up and whether its
            // tween reports opened.
            levelSelection.SetActive(false);
            LevelSelectionAnimate levels = levelSelection.GetComponent<LevelSelectionAnimate>();
            level1 = MenuButton("Level 1", levelSelection);
            // The lambda does what an inspector call with the argument 1 would do.
            level1.onClick.AddListener(() => menu.LevelSelect(1));
            Button level2 = MenuButton("Level 2", levelSelection);
            // Level 2 starts locked and is the only entry in LevelCompletion.
            level2.interactable = false;
            levels.LevelCompletion = new[] { level2.gameObject };
            levels.LevelSelectionBtn = new[] { level1.gameObject, level2.gameObject };

            loading = Go("Loading", canvas, typeof(Load));
            loading.SetActive(false);
            Go("LoadingAnimation", loading, typeof(LoadingTimer), typeof(AudioSource));
            GameObject character = Go("Character", null, typeof(Animator));
            Load load = loading.GetComponent<Load>();
            load.LevelSelection = levelSelection;
            load.Loading = loading;
            load.Character = character;
            load.sword = Go("Sword", character);
            menu.LevelSelection = levelSelection;
            menu.Loading = loading;

            QuitApp quit = Go("QuitApp", null, typeof(QuitApp)).GetComponent<QuitApp>();
            quit.ExitPopup = Go("ExitPopup", canvas);
            quit.ExitPopup.SetActive(false);
        });
        Say("Main menu");
        Host.Frame();

        Say("Play pressed");
        Host.Click(play);
        // The checks fall 4, 14 and 15 seconds after the Play press. Changing a wait changes the
        // moment each print reads.
        Host.Run(4);
        Say("Loading shows: " + loading.activeSelf);
        Host.Run(10);
        Say("Level selection shows: " + levelSelection.activeSelf + ", opened: " + levelSelection.GetComponent<EasyTween>().opened);
        Host.Run(1);
        Say("Loading shows: " + loading.activeSelf);

        Say("Level 1 pressed");
        Host.Click(level1);
        // Read straight after the click, before any frame runs.
        Say("Saved level: " + PlayerPrefs.GetInt("Level") + ", loading shows: " + loading.activeSelf);
        Host.Run(10);
        Say("Scene asked for: " + Host.SceneAsked);
        // Exit code 1 when the menu never asks for Level 1. The level scene is only built after
        // that request.
        if (Host.SceneAsked != "Level 1")
            return 1;
        return PlayLevel1();
    }

    static int PlayLevel1()
    {
        UIController ui = null;
        briefconvo brief = null;
        Text briefText = null;
        GameObject enemy = null;
        PlayerFight fight = null;
        Collider body = null, hand = null, hitBox = null, chaseZone = null;
        Host.Load(() =>
        {
            GameObject canvas = Go("Canvas", null);
            GameManager gm = Go("GameManager", null, typeof(GameManager)).GetComponent<GameManager>();
            // One enemy, Alis, is placed below, so the count matches the scene.
            gm.LevelEnemies = 1;
            gm.AllKilledComplete = true;
            ui = Go("UIController", canvas, typeof(UIController)).GetComponent<UIController>();
            ui.Winner = Go("Winner", canvas, typeof(EasyTween));

            GameObject player = Go("Player", null, typeof(Animator), typeof(Invector.CharacterController.vTopDownController),
                typeof(BoxCollider), typeof(PlayerFight), typeof(playerhealth));
            // Tagged Player so scripts that look for the player by tag find this object.
            player.tag = "Player";
            body = player.GetComponent<BoxCollider>();
            fight = player.GetComponent<PlayerFight>();
            GameObject rightHand = Go("RightHand", player, typeof(BoxCollider), typeof(playerpunch));
            rightHand.GetComponent<playerpunch>().PlayerFight = player;
            hand = rightHand.GetComponent<BoxCollider>();
            // The punching hand's collider starts off.
            hand.enabled = false;
            fight.Hands = new[] { rightHand };
            fight.RightHand = rightHand;
            fight.Punch = Go("PunchButton", canvas, typeof(Button), typeof(Image)).GetComponent<Button>();
            fight.Sword = Go("SwordButton", canvas, typeof(Button)).GetComponent<Button>();
            fight.Sword.gameObject.SetActive(false);
            fight.KnifeBtn = Go("KnifeButton", canvas, typeof(Button)).GetComponent<Button>();
            fight.SpecialMoveBtn = Go("SpecialMoveButton", canvas, typeof(Button)).GetComponent<Button>();
            fight.SwitchBtn = Go("SwitchButton", canvas, typeof(Button)).GetComponent<Button>();
            fight.Punch.onClick.AddListener(fight.Punching);
            playerhealth health = player.GetComponent<playerhealth>();
            health.PlayerFight = player;
            health.Health = Go("PlayerHealth", canvas, typeof(Image));

            enemy = Go("Alis", null, typeof(Animator), typeof(NavMeshAgent), typeof(EnemHealth), typeof(bl_MiniMapItem));
            enemy.transform.position = new Vector3(0, 0, 10);
            // The enemy starts inactive. The briefing holds it as Lvl3AgainstEnem, and the run
            // reports whether it shows after the second OK press.
            enemy.SetActive(false);
            hitBox = Go("HitBox", enemy, typeof(BoxCollider)).GetComponent<BoxCollider>();
            hitBox.tag = "En";
            AlisLvl3Script chase = Go("ChaseZone", enemy, typeof(BoxCollider), typeof(AlisLvl3Script)).GetComponent<AlisLvl3Script>();
            chaseZone = chase.GetComponent<BoxCollider>();
            chase.Alis = enemy;
            chase.Target = player;
            chase.Lvl3MainChar = player.transform;
            EnemHealth alisHealth = enemy.GetComponent<EnemHealth>();
            alisHealth.PlayerFighting = player;
            alisHealth.EnemyHealthIm = Go("EnemyHealth", canvas, typeof(Image)).GetComponent<Image>();
            alisHealth.DeathNotify = chase.gameObject;
            alisHealth.GangsterCollider = hitBox.gameObject;

            GameObject briefBar = Go("BriefBar", canvas);
            brief = Go("BriefOk", briefBar, typeof(Button), typeof(briefconvo)).GetComponent<briefconvo>();
            GameObject textObj = Go("BriefText", briefBar, typeof(Text), typeof(WriteMyText));
            briefText = textObj.GetComponent<Text>();
            textObj.GetComponent<WriteMyText>().OkBtn = brief.gameObject;
            brief.textobj = textObj;
            brief.Convo = new[] { "Alis robs the old market. Find him and beat him." };
            brief.BriefNo = 8;
            brief.BriefButton = brief.gameObject;
            brief.Briefbar = briefBar;
            brief.minimap = Go("Minimap", canvas);
            brief.Mmap = Go("MiniMapCamera", null, typeof(bl_MiniMap));
            brief.Lvl3MainChar = player;
            brief.LeftAnalog = Go("LeftAnalog", canvas, typeof(Image)).GetComponent<Image>();
            brief.LeftAnalogBg = Go("LeftAnalogBg", canvas, typeof(Image)).GetComponent<Image>();
            brief.PHealth = health.Health;
            brief.pause = Go("PauseButton", canvas);
            brief.Lvl3AgainstEnem = enemy;
            brief.PButton = fight.Punch.gameObject;
            brief.PunchButton = fight.Punch.GetComponent<Image>();
            brief.GetComponent<Button>().onClick.AddListener(() => brief.OkPress(8));
            // These start hidden, so the state printed after the briefing shows what it turned on.
            foreach (GameObject hidden in new[] { brief.minimap, brief.pause, fight.Punch.gameObject, health.Health })
                hidden.SetActive(false);
        });
        // Level_Success already exists here: the serializer filled the null UnityEvent field when
        // UIController was added.
        ui.Level_Success.AddListener(() => Say("Level success shows"));
        Say("Level 1: the briefing");
        Host.Frame();
        // The first OK press and two seconds let the brief text be written out. The second press
        // ends the briefing.
        Host.Click(brief.GetComponent<Button>());
        Host.Run(2);
        Say("Brief: " + briefText.text);
        Host.Click(brief.GetComponent<Button>());
        Say("Briefing shows: " + brief.Briefbar.activeSelf + ", enemy shows: " + enemy.activeSelf + ", minimap follows: " + brief.Mmap.GetComponent<bl_MiniMap>().m_Target.name);

        Say("The player meets Alis");
        // The player enters the chase zone before touching the hit box.
        Host.Meet(body, chaseZone);
        Host.Meet(body, hitBox);
        Host.Frame();
        Image enemyHealth = enemy.GetComponent<EnemHealth>().EnemyHealthIm;
        // The loop has no cap. It ends only once the enemy's health image is disabled, so a death
        // that never disables it runs forever.
        for (int punches = 1; enemyHealth.enabled; punches++)
        {
            Host.Click(fight.Punch);
            Host.Meet(hand, hitBox);
            Host.Run(0.5f);
            // Prints every fifth punch and the last one.
            if (punches % 5 == 0 || !enemyHealth.enabled)
                Say("Punch " + punches + ": Alis's health " + enemyHealth.fillAmount.ToString("0.00"));
        }
        Host.Run(3);
        Say("Winner opened: " + ui.Winner.GetComponent<EasyTween>().opened);
        Say("Levels complete: " + PlayerPrefs.GetInt("LevelsComplete"));
        Host.Run(3);
        Say("Time stopped: " + (Time.timeScale == 0));
        // Exit code 0 only when exactly one level is recorded complete.
        return PlayerPrefs.GetInt("LevelsComplete") == 1 ? 0 : 1;
    }
}
