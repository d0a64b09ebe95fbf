/*
 * Tests that play the example game's scenes through the static Host and check the results. start
 * resets Host, registers the scenes (optionally the warrior variant), loads one and usually runs a
 * first frame. Each test then sets input axes through CnInputManager and calls component methods
 * the way UI buttons would. It advances time with Host.Run or Host.RunFrame and asserts on objects
 * looked up by name. Statics such as ScoreManager.score, PlayerPrefs and Time.timeScale outlive a
 * scene load, so tests depend on start being called first.
 */
using System;
using System.IO;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in engine is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scenes and plays them with axes, clicks and frames.
public class GameTests
{
    /// <summary>
    /// Host.Reset comes before registering and loading so nothing from an earlier test leaks in.
    /// Passing firstFrame false lets a test change prefabs before any script has run, as the wave
    /// test does with the first zombie's speed.
    /// </summary>
    static void start(int scene, bool warrior = false, bool firstFrame = true)
    {
        Host.Reset();
        Scenes.register(warrior);
        SceneManager.LoadScene(scene);
        if (firstFrame)
            Host.RunFrame();
    }

    /// <summary>
    /// Unity's GameObject.Find returns null for names with no active object, so Assert.Null on find
    /// means hidden or destroyed.
    /// </summary>
    static GameObject find(string name) => GameObject.Find(name);
    /// <summary>
    /// Throws NullReferenceException if no object has the name, so a missing object fails the test
    /// here rather than at an assertion.
    /// </summary>
    static T get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void MenuZombieWalksToOnePointThenBack()
    {
        start(0);
        ControllerZombieMainMenu walk = get<ControllerZombieMainMenu>("MenuZombie");
        // After two seconds the zombie is expected to be heading for point 1, and one more second
        // should carry it more than a unit toward smaller x.
        Host.Run(2);
        Assert.Equal(1, walk.goToThePoint);
        float x = walk.transform.position.x;
        Host.Run(1);
        Assert.True(walk.transform.position.x < x - 1);
    }

    [Fact]
    public void MenuShowsSavedBestScoreOrKeepsDefault()
    {
        start(0);
        Assert.Equal("Your maxScore: none", get<Text>("MaxScoreText").text);
        PlayerPrefs.SetInt("maxScore", 70);
        // No Reset here, so the saved 70 survives the reload and the menu reads it on its first
        // frame.
        SceneManager.LoadScene(0);
        Host.RunFrame();
        Assert.Equal("Your maxScore: 70", get<Text>("MaxScoreText").text);
    }

    [Fact]
    public void PlayLoadsLevelWhileProgressFillsAndMenuButtonReturns()
    {
        start(0);
        Image progress = get<LoadLevel>("Menu").progressImage;
        get<LoadLevel>("Menu").loadMainLevel();
        // After 2/60 of a second the progress image should be partly filled, between 0.1 and 0.99,
        // with the level not yet loaded. Another 0.1 s brings in Player.
        Host.Run(2 / 60f);
        Assert.InRange(progress.fillAmount, 0.1f, 0.99f);
        Assert.Null(find("Player"));
        Host.Run(0.1f);
        Assert.NotNull(find("Player"));
        get<LoadLevel>("UI").loadMainMenu();
        Host.Run(0.1f);
        Assert.NotNull(find("MenuZombie"));
        Assert.Null(find("Player"));
    }

    [Fact]
    public void StoreButtonsOpenAddressesAndQuitStopsHost()
    {
        start(0);
        // Console.SetOut is process-wide, so the original writer is put back before any assertion
        // can throw and leave output redirected.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        get<GPfunctions>("Menu").showMoreGames();
        get<GPfunctions>("Menu").reviewApp();
        Console.SetOut(console);
        Assert.Contains("store/apps/developer?id=", output.ToString());
        Assert.Contains("store/apps/details?id=", output.ToString());
        get<SimpleQuit>("Menu").simpleQuit();
        Assert.True(Host.quit);
    }

    [Fact]
    public void LoadingSceneAfterPauseRestoresTime()
    {
        start(1);
        get<PauseManager>("UI").Pause();
        Assert.Equal(0, Time.timeScale);
        // Loading the menu after pausing must put timeScale back to 1 on the next frame.
        SceneManager.LoadScene(0);
        Host.RunFrame();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StickMovesAndTurnsPlayerCameraFollowsAimLineReachesAhead()
    {
        start(1);
        Transform player = find("Player").transform;
        CnInputManager.SetAxis("Horizontal", 1);
        Host.Run(1);
        // A full Horizontal axis for one second should move about 5 units in x (checked to one
        // decimal), so the walk speed is about 5 per second.
        Assert.Equal(5, player.position.x, 1);
        Assert.Equal(1, get<Animator>("Player").GetFloat("Speed_f"));
        CnInputManager.SetAxis("Horizontal", 0);
        // MouseTouchX alone turns the player toward +x over 0.3 s without moving it, so Speed_f
        // drops to 0.
        CnInputManager.SetAxis("MouseTouchX", 1);
        Host.Run(0.3f);
        Assert.Equal(0, get<Animator>("Player").GetFloat("Speed_f"));
        Assert.True(Vector3.Distance(player.forward, new Vector3(1, 0, 0)) < 1e-3f);
        // The camera keeps an exact offset of 8 up and 3 back from the player.
        Assert.Equal(new Vector3(player.position.x, 8, player.position.z - 3), find("Main Camera").transform.position);
        // The aim line's end point sits 3 units ahead along the facing direction.
        Assert.True(Vector3.Distance(get<LineRenderer>("AimLine").GetPosition(1), player.position + new Vector3(3, 0, 0)) < 1e-3f);
    }

    [Fact]
    public void HitsTakeArmourFirstThenHPAndBarsStopAtDeath()
    {
        start(1);
        PlayerStats stats = get<PlayerStats>("Player");
        // Armor starts at 50: 30 damage leaves 20. The next 30 empties armor, and the 10 left over
        // does not reach HP, which stays 100.
        stats.setDamage(30);
        Assert.Equal(20, stats.currArmor);
        stats.setDamage(30);
        Host.RunFrame();
        Assert.Equal(0, stats.currArmor);
        Assert.Equal(100, stats.currHP);
        stats.setDamage(30);
        Host.RunFrame();
        // The third hit goes to HP: 100 - 30 = 70, and the bar shows 70 / 100 = 0.7.
        Assert.Equal(0.7f, get<Image>("HPBar").fillAmount, 3);
        // addHP returns true when it heals and false at full HP. 70 + 50 is capped at 100.
        Assert.True(stats.addHP(50));
        Assert.False(stats.addHP(1));
        Assert.True(stats.addArmor(10));
        Host.RunFrame();
        Assert.Equal(100, stats.currHP);
        // 10 armor out of a maximum of 50 gives a bar of 0.2.
        Assert.Equal(0.2f, get<Image>("ArmorBar").fillAmount, 3);
        stats.setDamage(10);
        // 10 damage uses up the armor, then 200 takes HP to 0 rather than below. Healing after
        // death leaves the HP bar at 0.
        stats.setDamage(200);
        Host.RunFrame();
        Assert.Equal(0, stats.currHP);
        stats.addHP(50);
        Host.RunFrame();
        Assert.Equal(0, get<Image>("HPBar").fillAmount);
    }

    [Fact]
    public void ScoreTextFollowsScoreAndPauseSavesBest()
    {
        start(1);
        ScoreManager.score = 40;
        Host.RunFrame();
        Assert.Equal("Score: 40", get<Text>("ScoreText").text);
        // The best score is written only when the game is paused, not while the score changes.
        Assert.False(PlayerPrefs.HasKey("maxScore"));
        get<PauseManager>("UI").Pause();
        Host.RunFrame();
        Assert.Equal(40, PlayerPrefs.GetInt("maxScore"));
        Assert.Equal("Score: 40", get<Text>("PauseScore").text);
    }

    [Fact]
    public void WavesSpawnAtPointsAndClearStartsDaytime()
    {
        start(1, firstFrame: false);
        SystemsRespawn respawn = get<SystemsRespawn>("SystemsCore");
        // A zero-speed prefab keeps the first zombie in place. It is set before the first frame,
        // so every spawned copy inherits it.
        respawn.listOfZombie[0].GetComponent<NavMeshAgent>().speed = 0;
        Host.Run(0.5f);
        respawn.listOfInstatiatedZombie[0].setDamage(100);
        // At 5 s it is still night, and four zombies stand exactly on the two respawn points.
        Host.Run(4.5f);
        Assert.Null(find("SkyDay"));
        Assert.Equal(4, respawn.listOfInstatiatedZombie.Count);
        Vector3[] points = { respawn.respawnPoint1.transform.position, respawn.respawnPoint2.transform.position };
        Assert.All(respawn.listOfInstatiatedZombie, z => Assert.Contains(z.transform.position, points));
        // With no gold the kill is refused and the list stays at 4. With 300 gold it clears the
        // list and leaves 50, so it costs 250.
        respawn.killAllZombies();
        Assert.Equal(4, respawn.listOfInstatiatedZombie.Count);
        get<PlayerStats>("Player").goldValue = 300;
        respawn.killAllZombies();
        Assert.Empty(respawn.listOfInstatiatedZombie);
        Assert.Equal(50, get<PlayerStats>("Player").goldValue);
        // Two frames after the wave is cleared, day begins: timer shown, day sky on, night sky and
        // zombies gone.
        Host.Run(2 / 60f);
        Assert.NotNull(find("TimerText"));
        Assert.NotNull(find("SkyDay"));
        Assert.Null(find("SkyNight"));
        Assert.Null(find("Zombie(Clone)"));
        // Ten seconds of day bring back night and the wave-2 text. Fifteen seconds of wave 2 are
        // expected to spawn 15 zombies.
        Host.Run(10);
        Assert.NotNull(find("SkyNight"));
        Assert.Equal("Волна 2", get<Text>("WaveText").text);
        Host.Run(15);
        Assert.Equal(15, respawn.listOfInstatiatedZombie.Count);
    }

    [Fact]
    public void RandomSpawnKeepsEachAxisInItsBounds()
    {
        start(1);
        SystemsRespawn respawn = get<SystemsRespawn>("SystemsCore");
        // One call is expected to spawn 6 zombies, each inside the min and max box on every axis.
        respawn.respawnCreepsInRandoomCoor();
        Assert.Equal(6, respawn.listOfInstatiatedZombie.Count);
        Assert.All(respawn.listOfInstatiatedZombie, z =>
        {
            Assert.InRange(z.transform.position.x, respawn.minX, respawn.maxX);
            Assert.InRange(z.transform.position.y, respawn.minY, respawn.maxY);
            Assert.InRange(z.transform.position.z, respawn.minZ, respawn.maxZ);
        });
    }

    [Fact]
    public void ExtraSpawnersSwitchOnPastScores()
    {
        start(1);
        EnemyManagerController extra = get<EnemyManagerController>("SystemsCore");
        // totalScore 250 leaves _em2 off. 501 switches on _em2 and _em3 but not _em4, which needs
        // 1001.
        ScoreManager.totalScore = 250;
        Host.RunFrame();
        Assert.False(extra._em2.enabled);
        ScoreManager.totalScore = 501;
        Host.RunFrame();
        Assert.True(extra._em2.enabled && extra._em3.enabled);
        Assert.False(extra._em4.enabled);
        ScoreManager.totalScore = 1001;
        Host.RunFrame();
        Assert.True(extra._em4.enabled);
    }

    [Fact]
    public void ShopOpensAndClosesOverPausedGame()
    {
        start(1);
        // The first Pause shows PauseCanvas and hides GamePlayCanvas. The shop is then opened
        // after a second Pause call.
        get<PauseManager>("UI").Pause();
        Assert.NotNull(find("PauseCanvas"));
        Assert.Null(find("GamePlayCanvas"));
        get<PauseManager>("UI").Pause();
        get<ShopCore>("UI").openShop();
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(find("ShopCanvas"));
        Assert.Null(find("PauseCanvas"));
        Assert.Null(find("GamePlayCanvas"));
        get<ShopCore>("UI").closeShop();
        Assert.Equal(1, Time.timeScale);
        Assert.Null(find("ShopCanvas"));
        Assert.Null(find("PauseCanvas"));
        Assert.NotNull(find("GamePlayCanvas"));
    }

    [Fact]
    public void BuyingNeedsScoreRechargesAndEmptyWeaponIsBlocked()
    {
        start(1);
        get<ShopCore>("UI").openShop();
        SlotCover slot = get<SlotCover>("SlotAK47");
        // With no score the buy fails, shows NoMoneyPanel and leaves the slot blocked. With 60 it
        // succeeds and leaves 10, so the AK47 costs 50.
        slot.tryBuyItem();
        Assert.NotNull(find("NoMoneyPanel"));
        Assert.True(slot.isBlock);
        ScoreManager.score = 60;
        slot.tryBuyItem();
        Assert.Equal(10, ScoreManager.score);
        Assert.False(slot.isBlock);
        Assert.NotNull(find("UseAK47"));
        Assert.Null(find("BuyAK47"));
        // Index 2 equips the AK47 bought above.
        get<SimpleEquip>("Player").equipWeapon(2);
        get<ShopCore>("UI").closeShop();
        PlayerShooting shooting = get<PlayerShooting>("AK47");
        // An empty magazine is refilled to 30 on the next frame.
        shooting.currAmmo = 0;
        Host.RunFrame();
        Assert.Equal(30, shooting.currAmmo);
        Assert.False(shooting.needRecharge);
        shooting.currAmmo = 1;
        // With one round left, 0.2 s of firing empties the weapon. Reopening the shop then blocks
        // the slot again and offers it for sale.
        CnInputManager.SetAxis("Fire1", 1);
        Host.Run(0.2f);
        Assert.True(shooting.isNoAmmo);
        get<ShopCore>("UI").openShop();
        Assert.True(slot.isBlock);
        Assert.Null(find("AK47"));
        Assert.NotNull(find("BuyAK47"));
    }

    [Fact]
    public void EquippingShowsOnlyChosenWeapon()
    {
        start(1);
        // The game starts unarmed: WeaponType_int is 0 and the aim line is off.
        Assert.Equal(0, get<Animator>("Player").GetInteger("WeaponType_int"));
        Assert.False(get<LineRenderer>("AimLine").enabled);
        get<SimpleEquip>("Player").equipWeapon(1);
        // Index 7 is expected to leave weapon 1 equipped and shown.
        get<SimpleEquip>("Player").equipWeapon(7);
        Assert.NotNull(find("shortAutoGun"));
        Assert.Null(find("Glok"));
        Assert.Equal(1, get<Animator>("Player").GetInteger("WeaponType_int"));
        Assert.True(get<LineRenderer>("AimLine").enabled);
    }

    [Fact]
    public void FireKillsZombieForRewardsAndZombieHurtsPlayer()
    {
        start(1);
        SystemsRespawn respawn = get<SystemsRespawn>("SystemsCore");
        PlayerStats stats = get<PlayerStats>("Player");
        // The player turns toward +x for 0.3 s and stops turning before firing.
        CnInputManager.SetAxis("MouseTouchX", 1);
        Host.Run(0.3f);
        CnInputManager.SetAxis("MouseTouchX", 0);
        get<SimpleEquip>("Player").equipWeapon(1);
        CnInputManager.SetAxis("Fire1", 1);
        // One kill in 1.5 s should give 10 score, 10 total score, 10 gold and 1 experience,
        // leaving a single zombie.
        Host.Run(1.5f);
        Assert.Equal(10, ScoreManager.score);
        Assert.Equal(10, ScoreManager.totalScore);
        Assert.Equal(10, stats.goldValue);
        Assert.Equal(1, stats.expValue);
        Assert.Single(respawn.listOfInstatiatedZombie);
        CnInputManager.SetAxis("Fire1", 0);
        // Six seconds unarmed near the zombie should cost armor only, leaving HP at 100.
        Host.Run(6);
        Assert.True(stats.currArmor < stats.maxArmor);
        Assert.Equal(100, stats.currHP);
    }

    [Fact]
    public void WarriorMovesOnFirstFrameOfStickAndStopsWhenReleased()
    {
        start(1, warrior: true);
        Transform player = find("Player").transform;
        CnInputManager.SetAxis("Vertical", 1);
        // The warrior moves on the very first frame of input and stops on the first frame after
        // release, with no carry-over.
        Host.RunFrame();
        Assert.True(player.position.z > 0);
        CnInputManager.SetAxis("Vertical", 0);
        float z = player.position.z;
        Host.RunFrame();
        Assert.Equal(z, player.position.z);
    }
}
