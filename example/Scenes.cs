/*
 * Builds the menu and the level in code and registers them with Host as scenes 0 and 1, so a load
 * of either index calls menu or level. Each builder makes GameObjects through make, adds
 * components, and wires their reference fields straight to other objects made in the same call.
 * The warrior flag picks WarriorAnimationDemoFREE over SimplePlayerController as the level's
 * player script. Objects switched off here (the weapons, the zombie template, the pause and shop
 * canvases and the NoMoneyPanel) keep their behaviours asleep until something activates them.
 */
using System.Collections.Generic;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

// The two scenes, built in code as the scene files would hold them.
public static class Scenes
{
    public static void register(bool warrior)
    {
        Host.scenes[0] = menu;
        // The lambda captures warrior, so every later load of scene 1 builds the level with the
        // flag given at start-up.
        Host.scenes[1] = () => level(warrior);
    }

    static GameObject make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        // The parent is set before the position, so x, y, z are taken as a world position and
        // turned into a local one under the parent; a null parent leaves the object at the root.
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static Text text(string name, GameObject parent, string value)
    {
        Text t = make(name, parent).AddComponent<Text>();
        t.text = value;
        return t;
    }

    static Image image(string name, GameObject parent, float fill)
    {
        Image i = make(name, parent).AddComponent<Image>();
        i.fillAmount = fill;
        return i;
    }

    static void loadLevel(GameObject on)
    {
        LoadLevel load = on.AddComponent<LoadLevel>();
        // Each call makes its own LoadingCanvas and ProgressBar at the root, so the menu and the
        // level each get a separate pair, not children of the object given.
        load.loadingCanvas = make("LoadingCanvas");
        load.progressImage = image("ProgressBar", null, 0);
    }

    static void menu()
    {
        make("TimeControl").AddComponent<SimpleTimeControl>();
        GameObject zombie = make("MenuZombie");
        zombie.AddComponent<NavMeshAgent>().speed = 2;
        ControllerZombieMainMenu walk = zombie.AddComponent<ControllerZombieMainMenu>();
        walk.point1 = make("Point1", null, -5);
        walk.point2 = make("Point2", null, 5);
        text("MaxScoreText", null, "Your maxScore: none").gameObject.AddComponent<ShowMaxScore>();
        // The menu's button handlers share the object named Menu, which the host's click command
        // looks up by name among active objects.
        GameObject buttons = make("Menu");
        loadLevel(buttons);
        buttons.AddComponent<GPfunctions>();
        buttons.AddComponent<SimpleQuit>();
    }

    static GameObject weapon(string name, GameObject player, float damage, float timeBetweenBullets, int ammo)
    {
        // As a child of the player, the weapon moves and turns with it, so PlayerShooting's
        // raycast starts at the player and follows its forward.
        GameObject w = make(name, player);
        PlayerShooting shooting = w.AddComponent<PlayerShooting>();
        shooting.damagePerShot = damage;
        shooting.timeBetweenBullets = timeBetweenBullets;
        shooting.maxAmmo = ammo;
        // Starting inactive means PlayerShooting's Awake, which fills currAmmo from maxAmmo, runs
        // only on the first activation, after the values set above.
        w.SetActive(false);
        return w;
    }

    static void slot(GameObject shop, GameObject noMoney, string name, GameObject weapon, int id, int price)
    {
        SlotCover slot = make("Slot" + name, shop).AddComponent<SlotCover>();
        slot.weapon = weapon;
        slot.id = id;
        slot.price = price;
        // Only a free slot starts unblocked, so of the five slots below only the Glok does; all
        // slots share the one NoMoneyPanel passed in.
        slot.isBlock = price > 0;
        slot.buyButton = make("Buy" + name, slot.gameObject);
        slot.useButton = make("Use" + name, slot.gameObject);
        slot.noMoneyPanel = noMoney;
    }

    static EnemyManager spawner(GameObject on)
    {
        EnemyManager em = on.AddComponent<EnemyManager>();
        // A disabled spawner is still woken on the next frame but gets no Start or Update until
        // something sets enabled to true.
        em.enabled = false;
        return em;
    }

    static void level(bool warrior)
    {
        make("TimeControl").AddComponent<SimpleTimeControl>();
        GameObject gamePlay = make("GamePlayCanvas");

        GameObject player = make("Player");
        // The tag is how simpleMobController finds the player, both to chase and hit it and to pay
        // gold and exp on a kill.
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        player.AddComponent<Animator>();
        if (warrior)
            player.AddComponent<WarriorAnimationDemoFREE>();
        else
            player.AddComponent<SimplePlayerController>();
        PlayerStats stats = player.AddComponent<PlayerStats>();
        stats.maxHP = 100;
        stats.maxArmor = 50;
        stats.goldValueText = text("GoldText", gamePlay, "");
        stats.expValueText = text("ExpText", gamePlay, "");
        stats.hpFillImage = image("HPBar", gamePlay, 1);
        stats.armorFillImage = image("ArmorBar", gamePlay, 1);
        SimpleEquip equip = player.AddComponent<SimpleEquip>();
        // Against a zombie's default 100 hp the Glok needs 4 hits of 25, at least 0.25 s apart, so
        // 0.75 s from first to last shot; the AK47 needs 3 hits of 34 and the shotgun one of 100.
        equip.Glok = weapon("Glok", player, 25, 0.25f, 20);
        equip.AK47 = weapon("AK47", player, 34, 0.1f, 30);
        equip.M16 = weapon("M16", player, 34, 0.12f, 30);
        equip.shotGun = weapon("shotGun", player, 100, 0.8f, 8);
        equip.shortAutoGun = weapon("shortAutoGun", player, 20, 0.08f, 40);
        GameObject line = make("AimLine", player);
        equip._lr = line.AddComponent<LineRenderer>();
        line.AddComponent<ShowLine>();

        GameObject camera = make("Main Camera", null, 0, 8, -3);
        camera.tag = "MainCamera";
        // Turned 60 degrees about x, the camera's forward is (0, -0.87, 0.5), so from a height of
        // 8 its view centre meets the ground after about 9.24 units, near z 1.6.
        camera.transform.rotation = Quaternion.Euler(60, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<SimpleCamera>().player = player;

        GameObject zombie = make("Zombie");
        zombie.AddComponent<NavMeshAgent>().speed = 2;
        zombie.AddComponent<simpleMobController>();
        // The sphere of radius 1 is the body PlayerShooting's raycast has to meet for a shot to
        // land.
        zombie.AddComponent<SphereCollider>().radius = 1;
        // Left inactive, this template neither chases nor can be hit, since raycasts and
        // FindGameObjectWithTag skip inactive objects.
        zombie.SetActive(false);

        GameObject core = make("SystemsCore");
        SystemsRespawn respawn = core.AddComponent<SystemsRespawn>();
        respawn.timerText = text("TimerText", gamePlay, "").gameObject;
        respawn.waveNmberText = text("WaveText", gamePlay, "");
        respawn.listOfZombie = new[] { zombie };
        respawn.listOfInstatiatedZombie = new List<simpleMobController>();
        respawn.needRespawnOnOnePoint = 5;
        respawn.delay = 1;
        respawn.delayWave = 10;
        respawn.minX = 10;
        respawn.maxX = 14;
        respawn.minZ = -2;
        respawn.maxZ = 2;
        // Both respawn points sit at x 12 and z ±0.5, inside the box set by minX 10 to maxX 14 and
        // minZ -2 to maxZ 2.
        respawn.respawnPoint1 = make("RespawnPoint1", null, 12, 0, -0.5f);
        respawn.respawnPoint2 = make("RespawnPoint2", null, 12, 0, 0.5f);
        // The same SimpleChangeSky is both a component of the core and the one SystemsRespawn
        // holds as _scs.
        SimpleChangeSky sky = respawn._scs = core.AddComponent<SimpleChangeSky>();
        sky.skyNight = make("SkyNight");
        sky.skyDay = make("SkyDay");
        sky._dl = make("Light").AddComponent<Light>();
        core.AddComponent<ScoreManager>().text = text("ScoreText", gamePlay, "");
        EnemyManagerController extra = core.AddComponent<EnemyManagerController>();
        // The three extra spawners are separate, disabled EnemyManager components on the same core
        // object.
        extra._em2 = spawner(core);
        extra._em3 = spawner(core);
        extra._em4 = spawner(core);

        GameObject pause = make("PauseCanvas");
        text("PauseScore", pause, "").gameObject.AddComponent<ShowScore>();
        // Deactivated after ShowScore is added, so that behaviour sleeps until the pause canvas is
        // first shown.
        pause.SetActive(false);
        GameObject shop = make("ShopCanvas");
        GameObject noMoney = make("NoMoneyPanel", shop);
        noMoney.SetActive(false);
        slot(shop, noMoney, "Glok", equip.Glok, 1, 0);
        slot(shop, noMoney, "AK47", equip.AK47, 2, 50);
        slot(shop, noMoney, "M16", equip.M16, 3, 100);
        slot(shop, noMoney, "shotGun", equip.shotGun, 4, 150);
        slot(shop, noMoney, "shortAutoGun", equip.shortAutoGun, 7, 200);
        // The shop is switched off only after its slots are attached, which leaves every SlotCover
        // asleep until the shop canvas is activated.
        shop.SetActive(false);

        GameObject ui = make("UI");
        ui.AddComponent<ShopCore>().shopCanvas = shop;
        // The host reaches these handlers with, for example, click UI PauseManager.Pause, which
        // finds the active object named UI and calls Pause on that component.
        PauseManager pm = ui.AddComponent<PauseManager>();
        pm.pauseCanvas = pause;
        pm.gamePlayCanvas = gamePlay;
        loadLevel(ui);
        ui.AddComponent<SimpleQuit>();
    }
}
