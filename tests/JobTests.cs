/*
 * Each job of the game played from the example's scenes with the input a player gives, then the
 * rules the jobs rest on. Seeds are fixed where the terrain or the drops depend on them: seed 12
 * lays grass up to x 7, seed 1 a river at x 2, seed 290 a road at x 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The attribute above runs these tests one at a time, since every test loads scenes into the same
/// static Unity state and reads globals such as Time.timeScale and GameObject.Find, so two tests
/// running at once would see each other's objects.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Passes the arguments on to Host.Start in a different order (scene, swipe, seed). Each call
    /// starts the game over, so a test can call it again midway to begin a fresh run.
    /// </summary>
    private static void Play(string scene, int seed = 12, bool swipe = false)
    {
        Host.Start(scene, swipe, seed);
    }

    /// <summary>
    /// Returns the text that Host.Run gives back for a command, which the tests search for messages
    /// such as quit or analytics output.
    /// </summary>
    private static string Do(string command)
    {
        return Host.Run(command);
    }

    private static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    /// <summary>
    /// FindObjectOfType returns null once the player is destroyed, so the tests use Hopper == null
    /// to detect a death.
    /// </summary>
    private static Player Hopper
    {
        get { return UnityEngine.Object.FindObjectOfType<Player>(); }
    }

    private static Vector3 At(string name)
    {
        return Find(name).transform.position;
    }

    /// <summary>
    /// Matches on the exact object name, so instantiated copies must be looked up with Unity's
    /// "(Clone)" suffix, for example "Bullet(Clone)".
    /// </summary>
    private static List<T> All<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.name == name).ToList();
    }

    private static List<Transform> Blocks()
    {
        // Returns the terrain blocks as the children of the "Terrains" object, in the order they
        // are parented.
        Transform holder = Find("Terrains").transform;
        return Enumerable.Range(0, holder.childCount).Select(holder.GetChild).ToList();
    }

    // Runs frames until the condition holds, as a player waits for something to happen.
    private static void Until(Func<bool> done, float seconds = 20)
    {
        // The frame limit is seconds divided by the fixed step: with a 0.02 step, 20 seconds
        // allows up to 1000 frames. The condition runs again in the assert below, so a timeout
        // fails the test, and a condition with side effects runs one extra time.
        for (int i = 0; i < seconds / Time.fixedDeltaTime && !done(); i++) Engine.Frame();
        Assert.True(done());
    }

    [Fact]
    public void MainMenu_PlaysMusic_PlayAndStartLoadTheNextScene_QuitEnds()
    {
        Play("Main Menu");
        Assert.NotNull(Find("music"));
        Do("click play");
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
        // Finding "music" again after the load shows the menu's music object carries over into
        // Level 1.
        Assert.NotNull(Find("music"));
        Play("Main Menu");
        Do("click start");
        // "start" is checked by build index while "play" is checked by scene name, so both must
        // lead to index 1, "Level 1".
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Play("Main Menu");
        Assert.Contains("The game has quit.", Do("click quit"));
    }

    [Fact]
    public void Terrain_SpawnAreaBehind_RunsAhead_GrowsAndTrims_DashesOnlyBetweenRoads()
    {
        Play("Level 1", 3);
        List<Transform> start = Blocks();
        // With seed 3 the terrain begins at x -16, is all grass below x 2, and reaches at least x
        // 19.
        Assert.Equal(-16, start.Min(b => b.position.x));
        Assert.All(start.Where(b => b.position.x < 2), b => Assert.Equal("Grass(Clone)", b.name));
        Assert.True(start.Max(b => b.position.x) >= 19);
        // Invincibility keeps traffic from ending the run during the 14 hops.
        Hopper.invincible = true;
        Do("up 14");
        List<Transform> now = Blocks();
        // An equal count with a higher minimum and maximum x means that each block added ahead is
        // matched by one removed behind.
        Assert.Equal(start.Count, now.Count);
        Assert.True(now.Min(b => b.position.x) > -16);
        Assert.True(now.Max(b => b.position.x) > start.Max(b => b.position.x));
        foreach (Transform road in now.Where(b => b.CompareTag("Road")))
        {
            // A block with nothing one unit behind it is skipped. Otherwise a road's "tirets"
            // child is active exactly when the block behind it is also a road.
            Transform before = now.FirstOrDefault(b => b.position.x == road.position.x - 1);
            if (before != null) Assert.Equal(before.CompareTag("Road"), road.Find("tirets").gameObject.activeSelf);
        }
    }

    [Fact]
    public void Hopping_WithArrowsOrZqsd_TurnsSnapsScoresFurthestX_AndIsBlockedByObstacles()
    {
        Play("Level 1");
        // "z" acts like "up" and hops one unit along +x, from (0, 1, 0) to (1, 1, 0).
        Do("z");
        Assert.Equal(new Vector3(1, 1, 0), At("Player"));
        Do("up");
        // After two forward hops the score is the furthest x reached, 2.
        Assert.Equal("Score: 2", Find("Score").GetComponent<Text>().text);
        // "left" hops along +z, so (2, 1, 0) becomes (2, 1, 1) and the player turns to face +z.
        Do("left");
        Assert.Equal(new Vector3(2, 1, 1), At("Player"));
        Assert.True(Hopper.transform.forward == Vector3.forward);
        Do("d");
        Assert.True(Hopper.transform.forward == -Vector3.forward);
        // "d" brings z back to 0, then "s" and "down" take x from 2 to 0. The score stays 2
        // because it only follows the furthest x.
        Do("s");
        Do("down");
        Assert.Equal(new Vector3(0, 1, 0), At("Player"));
        Assert.True(Hopper.transform.forward == new Vector3(-1, 0, 0));
        Assert.Equal("Score: 2", Find("Score").GetComponent<Text>().text);
        // From the origin a "right" hop is blocked, so the position does not change.
        Do("right");
        Assert.Equal(new Vector3(0, 1, 0), At("Player"));
        Do("q");
        Assert.Equal(new Vector3(0, 1, 1), At("Player"));
    }

    [Fact]
    public void Hopping_BySwipeAndTheGoUpButton_InTouchMode()
    {
        Play("Level 1", 12, true);
        // In touch mode the "up" key does not move the player. Only swipes and the go-up button
        // do.
        Do("up");
        Assert.Equal(new Vector3(0, 1, 0), At("Player"));
        Do("swipe up");
        Do("swipe left");
        Assert.Equal(new Vector3(1, 1, 1), At("Player"));
        Do("swipe right");
        Do("swipe down");
        Assert.Equal(new Vector3(0, 1, 0), At("Player"));
        Do("click goup");
        Assert.Equal(new Vector3(1, 1, 0), At("Player"));
    }

    [Fact]
    public void Vehicles_DriveTheirLanesAtTheirSpeed_LeaveOffTheEnd_TrainSoundsNearZ0()
    {
        Play("Level 1", 3);
        // Waiting 3 seconds with seed 3 gives a car time to spawn.
        Do("wait 3");
        Vehicle car = All<Vehicle>("Car(Clone)").First();
        Assert.InRange(car.GetSpeed(), 3, 5);
        float z = car.transform.position.z;
        Do("wait 0.5");
        // Cars move toward -z at their speed per second: in 0.5 s z drops by speed times 0.5,
        // checked to 2 decimals.
        Assert.Equal(z - car.GetSpeed() * 0.5f, car.transform.position.z, 2);
        // Unity's == reports a destroyed object as null, which is how the car's removal past the
        // end of its lane is detected.
        Until(() => car == null);
        Vehicle train = null;
        // A train first seen beyond z 30 must be silent. Once it passes below z 29 its sound and
        // gravity must both be on.
        Until(() => (train = All<Vehicle>("train(Clone)").FirstOrDefault(t => t.transform.position.z > 30)) != null);
        Assert.False(train.GetComponent<AudioSource>().enabled);
        Until(() => train.transform.position.z < 29);
        Assert.True(train.GetComponent<AudioSource>().enabled);
        Assert.True(train.GetComponent<Rigidbody>().useGravity);
        Until(() => train == null);
    }

    [Fact]
    public void Logs_CarryThePlayerAtTheirSpeed_AndGetPlayerOn()
    {
        Play("Level 1", 1);
        Do("up");
        Vehicle log = null;
        // With seed 1 the river is at x 2. The test waits for a log in that lane within 0.3 of z 0
        // so the next hop lands on it.
        Until(() => (log = All<Vehicle>("Log(Clone)").FirstOrDefault(l => l.transform.position.x == 2 && Mathf.Abs(l.transform.position.z) < 0.3f)) != null);
        Do("up");
        float z = At("Player").z;
        Do("wait 1");
        Assert.Equal(2, At("Player").x);
        // Riding for 1 second moves the player along z by the log's speed, to 1 decimal, while x
        // stays in the river lane.
        Assert.Equal(z + log.GetSpeed(), At("Player").z, 1);
        Assert.Contains("PlayerOn", log.GetComponent<Animator>().triggers);
    }

    [Fact]
    public void Dying_InTheWater_ShowsGameOver_HidesButtons_PlaysItsMusic_SendsEvents()
    {
        Play("Level 1", 1);
        // Two hops with seed 1 land in the river at x 2 with no log waiting. The hop output and
        // the later report are joined so both can be searched for the death event and best score.
        string seen = Do("up 2");
        Until(() => Hopper == null);
        seen += Host.Report();
        Assert.NotEmpty(All<LifeTime>("Death Effect(Clone)"));
        Assert.NotNull(Find("Game Over"));
        Assert.NotNull(Find("Game Over Music"));
        Assert.Null(Find("Level Music"));
        Assert.Null(Find("Fire Button"));
        Assert.Null(Find("Go Up Button"));
        Assert.Contains("Analytics: Player died", seen);
        Assert.Contains("Best score=2", seen);
    }

    [Fact]
    public void Cars_KillUnlessInvincible_AndAFallKillsEvenTheInvincible()
    {
        Play("Level 1", 290);
        // With seed 290 two hops put the player on the road at x 2, where a car kills a player who
        // is not invincible.
        Do("up 2");
        Until(() => Hopper == null);
        Play("Level 1", 290);
        Hopper.invincible = true;
        Do("up 2");
        Do("wait 10");
        Assert.NotNull(Hopper);
        // Nineteen hops back from x 2 lead off the terrain, and the fall ends the game even with
        // invincibility on.
        Do("down 19");
        Until(() => Hopper == null);
    }

    [Fact]
    public void GoingPastZ10_EndsTheGame()
    {
        Play("Level 1");
        Do("up");
        // Ten left hops reach z 10 and the player survives. The eleventh, past z 10, destroys the
        // player and shows Game Over.
        Do("left 10");
        Assert.NotNull(Hopper);
        Do("left");
        Assert.Null(Hopper);
        Assert.NotNull(Find("Game Over"));
    }

    [Fact]
    public void Shooting_FiresForwardWithASound_BreaksBreakables_AndBulletsExpire()
    {
        Play("Level 1");
        // As the hopping test shows, "right" is blocked at the origin, so this turns the player
        // toward the crate without moving, and the shot hits it.
        Do("right");
        Do("f");
        Assert.Null(Find("Crate"));
        Assert.NotNull(Find("Impact Effect(Clone)"));
        Assert.Equal(1, Hopper.GetComponent<AudioSource>().shots);
        Do("up");
        Do("space");
        Bullet bullet = All<Bullet>("Bullet(Clone)").Single();
        float x = bullet.transform.position.x;
        Do("wait 0.5");
        // A bullet moves 4 units along x in 0.5 s, that is 8 per second.
        Assert.Equal(x + 4, bullet.transform.position.x, 1);
        Do("wait 2");
        // Two more seconds are enough for the bullet and the impact effect to be removed.
        Assert.Empty(All<Bullet>("Bullet(Clone)"));
        Assert.Null(Find("Impact Effect(Clone)"));
        // A plain click fires in keyboard mode. Touch mode fires through the "fire" button
        // instead.
        Do("click");
        Assert.Single(All<Bullet>("Bullet(Clone)"));
        Play("Level 1", 12, true);
        Do("click fire");
        Assert.Single(All<Bullet>("Bullet(Clone)"));
    }

    [Fact]
    public void PowerUp_GivesTimedInvincibility_WithCyclingColoursAndItsMusic()
    {
        Play("Level 1");
        // The shared material is kept so the test can later check that this same instance is put
        // back.
        Material plain = Hopper.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial;
        // From the origin with seed 12, a hop down reaches a power-up, which swaps the music and
        // the material.
        Do("down");
        Assert.True(Hopper.invincible);
        Assert.NotNull(Find("Invincible Music"));
        Assert.Null(Find("Level Music"));
        Material shiny = Hopper.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial;
        Color first = shiny.color;
        Do("wait 0.4");
        // The colour is read again from the same material object, so the cycling changes that
        // material in place.
        Assert.NotEqual(first, shiny.color);
        Do("wait 3");
        // By 3.4 s after pickup the effect is over, the original material is back, and the level
        // music returns.
        Assert.False(Hopper.invincible);
        Assert.Same(plain, Hopper.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial);
        Assert.NotNull(Find("Level Music"));
        Assert.Null(Find("PowerUp"));
    }

    [Fact]
    public void ASecondPowerUp_TakesOverTheTimer()
    {
        Play("Level 1");
        Do("left");
        Do("f");
        Do("f");
        Do("left 2");
        Assert.True(Hopper.invincible);
        // About 1.5 s after the first pickup, "down" and three "right" hops reach a second
        // power-up.
        Do("wait 1.5");
        Do("down");
        Do("right 3");
        Do("wait 1.5");
        // This check comes about 3 s after the first pickup, later than the first test ever stays
        // invincible, so the second pickup restarted the timer. Two seconds more end it.
        Assert.True(Hopper.invincible);
        Do("wait 2");
        Assert.False(Hopper.invincible);
    }

    [Fact]
    public void Enemy_LosesHealthToShots_ShowsItsBar_DiesWithAnEffectAndDrops()
    {
        Play("Level 1", 1);
        Do("left");
        // The health bar only appears once the enemy has been hit.
        Assert.Null(Find("Health Bar"));
        Do("f");
        Do("wait 0.1");
        // One shot leaves half health, so the second shot kills the enemy.
        Assert.Equal(0.5f, Find("Health Bar").GetComponent<Slider>().value);
        Do("f");
        Do("wait 0.1");
        Assert.Null(Find("Enemy"));
        Assert.NotEmpty(All<LifeTime>("Death Effect(Clone)"));
        // With seed 1 the enemy drops a gem and no power-up.
        Assert.NotNull(Find("Gem(Clone)"));
        Assert.Null(Find("PowerUp(Clone)"));
    }

    [Fact]
    public void Pause_StopsTime_ResumeRestartAndMenuFollowWithTheMusic()
    {
        Play("Level 1", 3);
        // Waiting 4 seconds with seed 3 lets a car appear, so the test can check that it stops
        // moving while paused.
        Do("wait 4");
        Do("escape");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("Pause Menu"));
        Assert.Null(Find("Level Music"));
        Vehicle car = All<Vehicle>("Car(Clone)").First();
        Vector3 parked = car.transform.position;
        // Time.timeScale is 0 here, so neither the hop nor the one-second wait changes any
        // position.
        Do("up");
        Do("wait 1");
        Assert.Equal(parked, car.transform.position);
        Assert.Equal(new Vector3(0, 1, 0), At("Player"));
        Do("click resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("Pause Menu"));
        Assert.NotNull(Find("Level Music"));
        Do("click pause");
        Do("click restart");
        Assert.Equal(1, Time.timeScale);
        // Restart reloads the level, which destroys the old car and resets the player to the
        // origin, so the next hop reaches (1, 1, 0).
        Assert.True(car == null);
        Do("up");
        Assert.Equal(new Vector3(1, 1, 0), At("Player"));
        Do("escape");
        Do("click menu");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        // Time.timeScale persists across scene loads, so leaving for the menu while paused must
        // set it back to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Level1_ReachingLevelEndPos_BuildsTheEnd_StopsGrowing_NextLoadsLevel2()
    {
        Play("Level 1", 290);
        Hopper.invincible = true;
        // Fifty invincible hops with seed 290 reach the level's end position.
        Do("up 50");
        Assert.NotNull(Find("Level Complete"));
        Transform end = Blocks().Single(b => b.name == "End(Clone)");
        Assert.True(end.position.x >= 50);
        // Exactly 18 filler blocks lie beyond the single End block.
        Assert.Equal(18, Blocks().Count(b => b.name == "Filler(Clone)" && b.position.x > end.position.x));
        float last = Blocks().Max(b => b.position.x);
        Do("up 3");
        // Three more hops add no blocks, so the terrain no longer grows after the end is built.
        Assert.Equal(last, Blocks().Max(b => b.position.x));
        Do("click next");
        Assert.Equal("Level 2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Runner_PushesForward_Steers_Jumps_AndScoresZ()
    {
        Play("Level 2");
        Do("wait 2");
        Assert.True(At("Player").z > 2);
        // The score text is the player's z rounded to a whole number.
        Assert.Equal(At("Player").z.ToString("0"), Find("Score").GetComponent<Text>().text);
        Do("hold d 0.3");
        Assert.True(At("Player").x > 0.1f);
        Do("hold q 0.3");
        Do("space");
        Assert.True(At("Player").y > 0.8f);
        // In bullet time most frames run no physics step; a jump pressed on one still counts.
        Play("Level 2");
        // The jump below is pressed while bullet time is active.
        Until(() => Time.timeScale < 1);
        Do("space");
        Assert.True(At("Player").y > 0.6f);
    }

    [Fact]
    public void Runner_TriggerHitsCostLife_AndZeroLifeEndsTheGame()
    {
        Play("Level 2");
        Do("hold q 0.5");
        Do("hold d 0.5");
        // Steering left then right makes the player hit a trigger that costs life. The test then
        // waits for the remaining life to run out.
        Until(() => Find("Life Bar").GetComponent<Slider>().value < 1);
        Until(() => Find("Player") == null);
        Assert.Equal(0, Find("Life Bar").GetComponent<Slider>().value);
        Assert.NotNull(Find("Game Over"));
        // More hits in one frame than lives left still end the game.
        Play("Level 2");
        GameObject laser = Find("Laser");
        // Five copies plus the original give six overlapping lasers, and the player is placed on
        // all of them at once.
        for (int i = 0; i < 5; i++) UnityEngine.Object.Instantiate(laser, laser.transform.position, laser.transform.rotation);
        Find("Player").transform.position = laser.transform.position;
        Until(() => Find("Game Over") != null, 1);
    }

    [Fact]
    public void Runner_AnObstacleRestartsTheLevel_FallingOffEndsTheGame()
    {
        Play("Level 2");
        GameObject first = Find("Player");
        Do("hold d 0.5");
        Do("hold q 0.5");
        // The first player object is destroyed when the level restarts. The scene is still Level
        // 2, and a new player is back near the start, below z 1.
        Until(() => first == null);
        Assert.Equal("Level 2", SceneManager.GetActiveScene().name);
        Assert.True(At("Player").z < 1);
        Do("hold q 1");
        Until(() => Find("Game Over") != null);
        Assert.Null(Find("Level Music"));
    }

    [Fact]
    public void Bridge_SwitchesCamerasAndMusic_FallsInBulletTime_JailClosesOnce_FinishCostsNoLife()
    {
        Play("Level 2");
        // Past z 41 the bridge camera and bridge music take over, and past z 45 the FPS camera
        // does.
        Until(() => At("Player").z > 41);
        Assert.True(Find("Bridge Camera").GetComponent<Camera>().enabled);
        Assert.False(Find("Main Camera").GetComponent<Camera>().enabled);
        Assert.NotNull(Find("Bridge Music"));
        Assert.Null(Find("Level Music"));
        Until(() => At("Player").z > 45);
        Assert.True(Find("FPS Camera").GetComponent<Camera>().enabled);
        Assert.False(Find("Bridge Camera").GetComponent<Camera>().enabled);
        Until(() => At("Player").z > 62);
        // Past z 62 bullet time slows time to 0.4 and the main camera returns.
        Assert.Equal(0.4f, Time.timeScale);
        Assert.NotNull(Find("Bullet Time"));
        Assert.True(Find("Main Camera").GetComponent<Camera>().enabled);
        Until(() => At("Bridge").y < -1);
        Until(() => At("Player").z > 72);
        Animator jail = Find("Jail").GetComponent<Animator>();
        // At z 72 the jail animator has received exactly one "Jail" trigger.
        Assert.Equal(new[] { "Jail" }, jail.triggers);
        float life = Find("Life Bar").GetComponent<Slider>().value;
        Until(() => Find("Level Complete") != null);
        Do("wait 0.1");
        // A tenth of a second after Level Complete, time is back to full speed and the finish has
        // taken no life.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(life, Find("Life Bar").GetComponent<Slider>().value);
        // Placing the player at z 70 again and letting it run past 72 must not add a second jail
        // trigger.
        Find("Player").transform.position = new Vector3(0, 0.5f, 70);
        Do("wait 0.1");
        Assert.Single(jail.triggers);
    }

    [Fact]
    public void Cameras_FollowThePlayer_SmoothedOrAtAFixedOffset()
    {
        Play("Level 1");
        Transform cam = Find("Main Camera").transform;
        var offset = new Vector3(-3, 6, -2);
        Input.Press("up");
        Engine.Frame();
        // One frame after the hop starts, the camera has only moved part of the way, so Level 1's
        // camera is smoothed.
        Assert.True(cam.position.x > offset.x && cam.position.x < 1 + offset.x);
        Do("wait 1");
        Assert.Equal(At("Player").x + offset.x, cam.position.x, 1);
        Play("Level 2");
        Do("wait 1");
        // In Level 2 the camera stays exactly at the player plus (0, 3, -6).
        Assert.Equal(At("Player") + new Vector3(0, 3, -6), At("Main Camera"));
    }

    [Fact]
    public void Boss_KeepsItsDistance_ShootsBack_AChaserWalksUp_RateLimitedShotsBringItDown()
    {
        Play("Level 3");
        Do("wait 1");
        // The boss stays 7.5 to 8.5 units ahead of the player in z.
        Assert.InRange(At("Boss").z - At("Player").z, 7.5f, 8.5f);
        Assert.NotEmpty(All<projectile>("Projectile(Clone)"));
        Assert.True(At("Chaser").z > -15);
        Do("f");
        Do("f");
        // Two shots in a row produce only one bullet, because firing is rate-limited.
        Assert.Single(All<Bullet>("Bullet(Clone)"));
        Until(() =>
        {
            // The condition fires a shot each time it is checked, so it keeps shooting every frame
            // until the boss is gone.
            Host.Run("f");
            return Find("Boss") == null;
        });
        Assert.NotNull(Find("Level Complete"));
        Do("click next");
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Boss_StaysWithin285_AndProjectilesVanishPastTheirTarget()
    {
        Play("Level 3");
        // Holding right for 0.15 s takes the player past x 2.85, which the boss must not follow
        // beyond.
        Do("hold right 0.15");
        for (int i = 0; i < 250; i++)
        {
            Engine.Frame();
            // A super attack may pass the bound by one step before it turns back.
            Assert.InRange(At("Boss").x, -2.93f, 2.93f);
            // Every projectile on screen must still be at z -10.2 or above.
            Assert.All(All<projectile>("Projectile(Clone)"), p => Assert.True(p.transform.position.z >= -10.2f));
        }
        Assert.True(At("Player").x > 2.85f);
        // At the end the boss rests at x 2.85, to 2 decimals, while the player is further out.
        Assert.Equal(2.85f, At("Boss").x, 2);
    }

    [Fact]
    public void Credits_MenuReturnsToScene0WithoutTheCarriedMusic_QuitEnds()
    {
        Play("Main Menu");
        Do("click play");
        GameObject carried = Find("music");
        // Build index 4 is loaded directly, with the music object carried over from the menu.
        SceneManager.LoadScene(4);
        Engine.Frame();
        Do("click menu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // The carried music object is destroyed on returning to index 0, and the scene's own
        // "music" object is found instead.
        Assert.True(carried == null);
        Assert.NotNull(Find("music"));
        Assert.Contains("The game has quit.", Do("click quit"));
    }
}
