/*
 * These tests drive a scene through Host: they load it, step single frames or run whole seconds,
 * press keys and make objects meet or part. They then check animator flags, collider and button
 * states, image fill amounts and how often an event has fired. Most tests go through Fight, which
 * fills the shared fight and enemy fields before any assertion. The times passed to Run bracket
 * each delay in the scripts. For example, 1.9 s followed by 0.2 s shows that a step fires after
 * about 2 seconds and not before.
 */
using System;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class CombatTests : SceneTest
{
    /// <summary>
    /// Set by Fight. Tests that call Host.Load directly leave this field and enemy unused.
    /// </summary>
    PlayerFight fight;
    EnemHealth enemy;

    // The hero and an enemy, after the first frame.
    void Fight(Action more = null)
    {
        // The optional callback runs inside the same load, after the hero and enemy exist. This
        // lets a test attach extra parts before the first frame runs.
        Host.Load(() =>
        {
            enemy = Enemy(fight = Player());
            if (more != null)
                more();
        });
        // The frame runs after the load so that the scripts' start-up has happened before any test
        // touches them.
        Host.Frame();
    }

    [Fact]
    public void MeleeMovesSetTriggersHitFor2SecondsAndSwitchWeapons()
    {
        Fight();
        // Counting starts here, so fights() later reports only the triggers caused by this test's
        // own calls.
        Func<int> fights = Counted(fight.Fight_Trigger);
        // P and L are pressed in the same frame, so the kick and the sword attack must both fire
        // from one Frame.
        Host.Press(KeyCode.P);
        Host.Press(KeyCode.L);
        Host.Frame();
        Assert.True(Animates(fight, "KickT") && Animates(fight, "SwordAtt") && fight.SwordAudio.GetComponent<AudioSource>().isPlaying);
        TrailRenderer trail = fight.SwordWeapon.GetComponent<TrailRenderer>();
        Assert.True(Box(fight.Hands[0].transform).enabled && Box(fight.SwordWeapon.transform).enabled && trail.enabled);
        // After 2 seconds, the hand and sword colliders and the trail are all off again. The hit
        // window is therefore shorter than this run.
        Host.Run(2);
        Assert.False(Box(fight.Hands[0].transform).enabled || Box(fight.SwordWeapon.transform).enabled || trail.enabled);

        fight.SwitchWeapon();
        fight.SwordUse();
        Host.Run(1);
        Assert.True(Animates(fight, "SwordOpen") && fight.Sword.IsActive() && fight.SwordWeapon.activeSelf && fight.SwitchBtn.interactable);
        Assert.False(fight.Punch.gameObject.activeSelf || fight.KnifeBtn.gameObject.activeSelf);
        // Only the sword opening fires Fight_Trigger. The earlier key presses and the sword
        // closing do not.
        Assert.Equal(1, fights());
        fight.SwitchWeapon();
        fight.SwordUse();
        Assert.True(Animates(fight, "SwordClose") && fight.Punch.gameObject.activeSelf && fight.KnifeBtn.gameObject.activeSelf);
        Assert.False(fight.Sword.gameObject.activeSelf || fight.SwordWeapon.activeSelf);
        // Crouching is set on the motor before SwitchWeapon, to check that the switch button stays
        // interactable while crouched.
        fight.GetComponent<vThirdPersonMotor>().crouch = true;
        fight.SwitchWeapon();
        Assert.True(fight.SwitchBtn.interactable);

        // canSprint takes effect only on the next frame, which is why the Frame call comes before
        // the button is checked.
        fight.GetComponent<vTopDownController>().canSprint = true;
        Host.Frame();
        Assert.True(fight.SpecialMoveBtn.gameObject.activeSelf);
        fight.SpecialMove();
        Assert.True(Animates(fight, "SpecialMove") && Box(fight.Legs[0].transform).enabled);
        Assert.False(fight.SpecialMoveBtn.gameObject.activeSelf);
        Host.Run(2);
        Assert.False(Box(fight.Legs[0].transform).enabled);

        fight.KnifeThrow();
        Meet(fight, enemy.GangsterCollider.transform);
        // With the enemy moved to x = 10, the knife's velocity should point along +x, toward the
        // enemy. One throw drops the enemy's bar from 1 to 0.5.
        enemy.transform.position = new Vector3(10, 0, 0);
        fight.KnifeAim();
        Assert.True(Animates(fight, "KnifeThrow") && Animates(enemy, "HitToBody"));
        Assert.True(Along(GameObject.Find("Knife(Clone)").GetComponent<Rigidbody>().velocity, new Vector3(1, 0, 0)));
        Assert.Equal(0.5f, enemy.EnemyHealthIm.fillAmount);
    }

    [Fact]
    public void MissionVolumesDoWhatTheHeroMeetsThemFor()
    {
        Fight(() =>
        {
            fight.Cam.AddComponent<SmoothFollow>();
            fight.PickPointObj.AddComponent<PickObjects>().BTN = fight.Punch;
        });
        Func<int> walks = Counted(fight.Walk_animation), second = Counted(fight.SecondMission), left = Counted(fight.BombLeft);
        Collider boss = Tagged("Boss"), police = Tagged("Police"), point2 = Tagged("FinalPoint2"), drop = Tagged("CubeDrop"), complete = Tagged("FinalComplete");
        boss.transform.parent = Make<Animator>().transform;
        police.transform.parent = Make<Animator>().transform;
        police.gameObject.AddComponent<CapsuleCollider>();
        Collider en = Box(enemy.GangsterCollider.transform);
        // Meeting the same enemy twice is done on purpose: the list below must still hold it only
        // once.
        Meet(fight, en);
        Meet(fight, en);
        Meet(fight, boss);
        // The boss is listed through its parent object, not through its own collider.
        Assert.Equal(new[] { enemy.gameObject, boss.transform.parent.gameObject }, fight.Enemies);
        // Parting from an enemy takes it off the list and leaves the boss in place.
        Host.Part(Box(fight), en);
        Assert.Equal(new[] { boss.transform.parent.gameObject }, fight.Enemies);

        Meet(fight, Tagged("FinalPoint"));
        Assert.True(walks() == 1 && Animates(fight.DummyCharacter.transform, "Walk"));
        Assert.Same(fight.DummyCharacter.transform, fight.Cam.GetComponent<SmoothFollow>().target);
        Meet(fight, point2);
        // Both entering and leaving FinalPoint2 are needed before SecondMission and BombLeft have
        // each fired once.
        Host.Part(Box(fight), point2);
        Assert.True(second() == 1 && left() == 1);
        // The Punch button was handed to PickObjects as its BTN. CubeDrop shows it while the hero
        // is inside and hides it on leaving.
        Meet(fight, drop);
        Assert.True(fight.Punch.gameObject.activeSelf);
        Host.Part(Box(fight), drop);
        Assert.False(fight.Punch.gameObject.activeSelf);
        Meet(fight, complete);
        // After the hero reaches it, FinalComplete is both deactivated and retagged, so it cannot
        // count a second mission.
        Assert.False(complete.gameObject.activeSelf || complete.CompareTag("FinalComplete"));
        Assert.Equal(1, fight.Gm.MissionsCompleted);
        Meet(fight, police);
        Assert.False(police.GetComponent<CapsuleCollider>().enabled);
        Assert.True(Animates(police.transform.parent, "Talk"));
        // Touching a Bomb kills the hero outright.
        Meet(fight, Tagged("Bomb"));
        Assert.True(fight.GetComponent<playerhealth>().PlayerDied);
    }

    [Fact]
    public void PunchesAndKicksHitTheListedEnemyStruck()
    {
        EnemHealth second = null;
        Fight(() => second = Enemy(fight));
        Transform secondHit = second.GangsterCollider.transform;
        Meet(fight, enemy.GangsterCollider.transform);
        Meet(fight, secondHit);
        // Only the second enemy is hit, even though both are listed. A punch takes 0.05 (1 to
        // 0.95) and a kick a further 0.1 (down to 0.85). The first enemy's bar stays full.
        Meet(fight.Hands[0].transform, secondHit);
        Assert.True(Animates(second, "HitToBody"));
        Assert.Equal(0.95f, second.EnemyHealthIm.fillAmount, 5);
        Meet(fight.Legs[0].transform, secondHit);
        Assert.True(Animates(second, "HitHard"));
        Assert.Equal(0.85f, second.EnemyHealthIm.fillAmount, 5);
        Assert.Equal(1, enemy.EnemyHealthIm.fillAmount);
    }

    [Fact]
    public void EnemyDeathStopsItAndCountsItWithItsEventsAtAndPastTheTotals()
    {
        EnemHealth second = null;
        Fight(() => second = Enemy(fight));
        // Two level enemies, and NoKill of 1 on each. The first death therefore reaches NoKill but
        // not the total, and the second death reaches the total while already past NoKill.
        fight.Gm.LevelEnemies = 2;
        enemy.NoKill = second.NoKill = 1;
        Func<int> killed = Counted(enemy.ThisKilled), all = Counted(enemy.AllKilled), count = Counted(enemy.NoOfKilled);
        Func<int> all2 = Counted(second.AllKilled), count2 = Counted(second.NoOfKilled);
        // The enemy is listed first, so that its death can be seen clearing fight.Enemies.
        Meet(fight, enemy.GangsterCollider.transform);
        enemy.StartCoroutine(enemy.EnemyDamage(1));
        Assert.True(Animates(enemy, "Death"));
        Assert.False(enemy.EnemyHealthIm.enabled || Box(enemy.DeathNotify.transform).enabled || Box(enemy.GangsterCollider.transform).enabled);
        Assert.Empty(fight.Enemies);
        Assert.False(enemy.DeathNotify.GetComponent<AlisLvl3Script>().NotDead);
        // The kill is only counted after about 2 seconds. At 1.9 s nothing has fired; by 2.1 s,
        // EnemyDefeated is 1. AllKilled is still 0, because only 1 of the 2 level enemies is down.
        Host.Run(1.9f);
        Assert.Equal(0, killed());
        Host.Run(0.2f);
        Assert.Equal(1, fight.Gm.EnemyDefeated);
        Assert.Equal(new[] { 1, 0, 1 }, new[] { killed(), all(), count() });
        second.StartCoroutine(second.EnemyDamage(1));
        // The second kill brings the count to the total of 2, so AllKilled fires. NoOfKilled also
        // fires once more, even though NoKill was already reached.
        Host.Run(2.1f);
        Assert.Equal(new[] { 1, 1 }, new[] { all2(), count2() });
    }

    [Fact]
    public void PlayerHurtDropsTheBarFlashesTheHudAndDiesAtZero()
    {
        vHUDController hud = null;
        Fight(() => (hud = Make<vHUDController>()).damageImage = Make<Image>());
        // The damage image starts disabled, so that enabling it shows the HUD has flashed.
        hud.damageImage.enabled = false;
        Func<int> over = Counted(UI.GameOverMenu);
        Meet(fight, enemy.GangsterCollider.transform);
        playerhealth health = fight.GetComponent<playerhealth>();
        // Damage of 0.25 takes the bar from 1 to 0.75 without killing. The later damage of 1
        // empties it.
        health.StartCoroutine(health.Damage(0.25f));
        Assert.Equal(0.75f, health.Health.GetComponent<Image>().fillAmount);
        Assert.True(hud.damaged && hud.damageImage.enabled && !health.PlayerDied);
        health.StartCoroutine(health.Damage(1));
        // When the hero dies, the enemy the hero met goes back to Idle.
        Assert.True(health.PlayerDied && Animates(fight, "DeathPl") && Animates(enemy, "Idle"));
        // The game-over menu opens about 2 seconds after death: not at 1.9 s, but by 2.1 s.
        Host.Run(1.9f);
        Assert.Equal(0, over());
        Host.Run(0.2f);
        Assert.Equal(1, over());
    }

    [Fact]
    public void ChaserFollowsThePlayerUntilHeDiesAndABombKillsIt()
    {
        Fight();
        NavMeshAgent nav = enemy.GetComponent<NavMeshAgent>();
        // A stopping distance of 2 against a hero 10 units away makes the enemy chase. Moving the
        // hero to z = 1 brings it near enough that EnemyMove turns off.
        nav.stoppingDistance = 2;
        fight.transform.position = new Vector3(0, 0, 10);
        Meet(enemy.DeathNotify.transform, fight);
        Host.Frame();
        Assert.True(Animates(enemy, "Punch") && Animates(enemy, "EnemyMove"));
        Assert.Equal(fight.transform.position, nav.destination);
        fight.transform.position = new Vector3(0, 0, 1);
        Host.Frame();
        Assert.False(Animates(enemy, "EnemyMove"));
        fight.GetComponent<playerhealth>().PlayerDied = true;
        Host.Frame();
        // Once PlayerDied is set, the next frame stops the agent. Meeting the hero again
        // afterwards does not restart the chase.
        Assert.True(nav.isStopped);
        fight.transform.position = new Vector3(0, 0, 10);
        Meet(enemy.DeathNotify.transform, fight);
        Host.Frame();
        Assert.False(Animates(enemy, "EnemyMove"));
        // A Bomb kills the chaser even though it was never damaged.
        Meet(enemy.DeathNotify.transform, Tagged("Bomb"));
        Assert.True(Animates(enemy, "Death"));
    }

    [Fact]
    public void ShootingGuardChasesShootsOnceASecondAndStopsWhenThePlayerDies()
    {
        PoliceShooting guard = null;
        Fight(() =>
        {
            Add<BoxCollider>(guard = Filled<PoliceShooting>());
            (guard.Alis = enemy.gameObject).GetComponent<NavMeshAgent>().stoppingDistance = 2;
            guard.Lvl3MainChar = fight.transform;
            guard.transform.parent = enemy.transform;
        });
        enemy.tag = "En";
        NavMeshAgent nav = enemy.GetComponent<NavMeshAgent>();
        Image health = fight.GetComponent<playerhealth>().Health.GetComponent<Image>();
        fight.transform.position = new Vector3(0, 0, 10);
        Meet(guard, fight);
        Host.Frame();
        Assert.True(Animates(enemy, "EnemyMove"));
        // With the enemy at z = 11 and the hero at z = 10, the gap of 1 is inside the stopping
        // distance of 2, so the guard shoots. Its bullet flies along -z, toward the hero.
        enemy.transform.position = new Vector3(0, 0, 11);
        Host.Frame();
        Host.Run(1);
        Assert.True(Animates(enemy, "Shoot") && guard.BulletAudio.GetComponent<AudioSource>().isPlaying);
        Assert.True(Along(GameObject.Find("bullet(Clone)").GetComponent<Rigidbody>().velocity, new Vector3(0, 0, -1)));
        // Each shot takes 0.01 from the hero's bar. A second shot after another 1.1 s leaves 0.98,
        // which means one shot a second.
        Assert.Equal(0.99f, health.fillAmount, 5);
        Host.Run(1.1f);
        Assert.Equal(0.98f, health.fillAmount, 5);
        fight.GetComponent<playerhealth>().PlayerDied = true;
        Host.Frame();
        Assert.True(nav.isStopped);
        // A Car reaching the guard deactivates the guard's parent enemy.
        Meet(guard, Tagged("Car"));
        Assert.False(enemy.gameObject.activeSelf);
    }

    [Fact]
    public void PoliceChaserStopsAndFiresEveryTwoAndAHalfSecondsWhileItMayShoot()
    {
        Policescript police = null;
        Host.Load(() =>
        {
            Add<BoxCollider>(police = Filled<Policescript>());
            Add<AudioSource>(police);
            police.Police.AddComponent<NavMeshAgent>().stoppingDistance = 2;
            police.Police.AddComponent<policehealth>();
            police.Lvl3MainChar = Tagged("MainChar").transform;
        });
        NavMeshAgent nav = police.Police.GetComponent<NavMeshAgent>();
        Transform hero = police.Lvl3MainChar;
        hero.position = new Vector3(0, 0, 10);
        Host.Frame();
        Meet(police, hero);
        Host.Frame();
        Assert.True(Animates(police.Police.transform, "policemove"));
        hero.position = new Vector3(0, 0, 1);
        Host.Frame();
        Assert.True(nav.isStopped && Animates(police.Police.transform, "shoot2") && !Animates(police.Police.transform, "policemove"));
        Host.Run(0.5f);
        // The first bullet comes when the police stops. It is removed so that the next bullet
        // found is a new one.
        UnityEngine.Object.DestroyImmediate(GameObject.Find("bullet(Clone)"));
        // By 2.5 s after stopping there is still no new bullet, but by 3.1 s there is one. This
        // brackets the firing period.
        Host.Run(2);
        Assert.Null(GameObject.Find("bullet(Clone)"));
        Host.Run(0.6f);
        Assert.NotNull(GameObject.Find("bullet(Clone)"));
        UnityEngine.Object.DestroyImmediate(GameObject.Find("bullet(Clone)"));
        // Clearing policehealth.shot stops further firing: 5 seconds then pass without a bullet.
        police.Police.GetComponent<policehealth>().shot = false;
        Host.Run(5);
        Assert.Null(GameObject.Find("bullet(Clone)"));
    }

    [Fact]
    public void BulletGoesAfterHalfASecondOrOnHittingAnEnemy()
    {
        bulletscript stray = null, hit = null;
        Host.Load(() =>
        {
            stray = Make<bulletscript>();
            Add<BoxCollider>(hit = Make<bulletscript>());
        });
        Host.Frame();
        Meet(hit, Tagged("En"));
        // The hit bullet is gone one frame after touching an En collider, while the stray one
        // survives. Unity's object-to-bool test is false for a destroyed object.
        Host.Frame();
        Assert.True(!hit && stray);
        // With nothing hit, the stray bullet is gone after 0.5 s.
        Host.Run(0.5f);
        Assert.True(!stray);
    }

    [Fact]
    public void ClimbButtonShowsAtABuildingAndClimbingLastsASecond()
    {
        ClimbOverWall climb = null;
        Fight(() => Add<BoxCollider>(climb = Make<ClimbOverWall>()));
        climb.Climb = fight.Punch;
        Collider building = Tagged("Building");
        Meet(climb, building);
        Assert.True(climb.Climb.gameObject.activeSelf);
        // The climb button shows only while touching a Building and hides again on parting.
        Host.Part(Box(climb), building);
        Assert.False(climb.Climb.gameObject.activeSelf);
        fight.ClimbBuildings();
        Assert.True(Animates(fight, "ClimbOver"));
        // The ClimbOver flag is cleared again after 1 second.
        Host.Run(1);
        Assert.False(Animates(fight, "ClimbOver"));
    }
}
