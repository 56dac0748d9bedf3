/*
 * Builds each scene of the game as a tree of GameObjects, chosen by the name passed to Build, with
 * components attached and their fields filled in by hand. Obj creates and places every object,
 * With attaches a component, and small helpers make named clips, HUD texts, sphere colliders and
 * renderers. Level builds the casing and zombie templates first so the ejector, the populate point
 * and the spawner can hold them. It then lays out the player with its camera, pistol, bolt gun and
 * HUD, and places pickups, doors and zombie sources along the corridor. Tests later find these
 * objects by name, so the names given here matter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The game's scenes, built as Unity would load them from scene files. Art is blank: named clips, materials
// and renderers.
public static class Scenes
{
    public static void Build(string scene)
    {
        // A name that matches no case falls through the switch and builds nothing.
        switch (scene)
        {
            case "0": Menu(true, "MelmeTia: StartGame / showTips / QuitGame"); break;
            case "1": Level(); break;
            // Scenes 2 and 3 reuse the menu with mainon false and their own title; the
            // slash-separated words are the names the tests click, such as returntomain and
            // QuitGame.
            case "2": Menu(false, "You died: returntomain / QuitGame"); break;
            case "3": Menu(false, "You escaped: returntomain / QuitGame"); break;
            case "testgun": TestGun(); break;
        }
    }

    /// <summary>
    /// The parent is set before the local position, so x, y and z are offsets from the parent, and
    /// with no parent they are world coordinates. For example, a Head built at y 1.6 under the
    /// zombie sits 1.6 above wherever the zombie root ends up.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// An extension method, allowed because Scenes is a static class; it forwards to AddComponent
    /// and returns the new component so its fields can be set right away.
    /// </summary>
    static T With<T>(this GameObject g) where T : Component, new() => g.AddComponent<T>();

    /// <summary>
    /// Clips carry a name and nothing else; the tests identify played sounds by clip name, such as
    /// step, click or dry fire.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.5f };

    /// <summary>
    /// Each HUD text is its own root object, and the tests read its text through that object's
    /// name.
    /// </summary>
    static Text Hud(string name, string text = "")
    {
        var t = Obj(name).With<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// trigger defaults to false, so only the three callers passing true get a trigger sphere: the
    /// player's Bang, the encounter trigger and the exit.
    /// </summary>
    static SphereCollider Sphere(GameObject g, float radius, bool trigger = false)
    {
        var s = g.With<SphereCollider>();
        s.radius = radius;
        s.isTrigger = trigger;
        return s;
    }

    static MeshRenderer Mesh(GameObject g) => g.With<MeshRenderer>();

    static void Menu(bool mainon, string main)
    {
        var m = Obj("Menu").With<menuController>();
        m.mainon = mainon;
        m.mainpanel = Hud("MainPanel", main).gameObject;
        m.htppanel = Hud("TipsPanel", "How to play: w/a/s/d walk, the mouse looks, mouse0 uses and fires, mouse1 aims, " +
            "1/2/3 flashlight/pistol/bolt gun, f light, slide or barrel, q and r magazine or bolt, x pistol light, " +
            "c heal, e stun / showMain").gameObject;
        // The tips panel is set active here only when mainon is true, which only scene 0 passes.
        m.htppanel.SetActive(mainon);
    }

    /// <summary>
    /// Called once per scene that needs it; the resulting Rigidbody goes to an ejector, the
    /// pistol's in Level and the test gun's in TestGun. The tests expect an ejected casing to be
    /// gone 25 frames after a shot, which fits limit 1 at 0.05 per frame.
    /// </summary>
    static Rigidbody Casing()
    {
        var casing = Obj("Casing");
        casing.With<casingController>().limit = 1;
        Engine.Prefab(casing);
        return casing.With<Rigidbody>();
    }

    /// <summary>
    /// The template that both the populate point and the spawner receive. The head at 1.6 and the
    /// legs at 0.35 carry separate colliders with their own health of 2 each, so head and leg hits
    /// are told apart. RuleTests aims at the legs using exactly these two heights.
    /// </summary>
    static GameObject Zombie()
    {
        var zombie = Obj("Zombie");
        var body = zombie.With<zombieBody>();
        // stunSpeed 0.2 is the bound the flashlight test checks the body's actSpeed against.
        body.speed = 1; body.recover = 1; body.limit = 3; body.stuntime = 2; body.stunSpeed = 0.2f; body.headSpeed = 0.1f;
        var cc = zombie.With<CapsuleCollider>();
        cc.center = new Vector3(0, 0.9f, 0); cc.radius = 0.2f; cc.height = 1;
        zombie.With<AudioSource>();
        var head = Obj("Head", zombie.transform, 0, 1.6f, 0);
        body.headobj = head;
        var zh = head.With<zombieHead>();
        zh.bod = zombie; zh.torso = Obj("Torso", zombie.transform, 0, 1, 0);
        Mesh(zh.torso);
        // The tests rely on sense 12 and grabDist 2.5: a player 15 units away goes unnoticed until
        // a shot, while one placed 1.5 in front gets grabbed.
        zh.health = 2; zh.sense = 12; zh.grabDist = 2.5f; zh.grabTime = 1; zh.hurtTime = 2; zh.loseTime = 3; zh.deathChance = 50;
        zh.react = Clip("growl"); zh.see = Clip("moan"); zh.headexp = Clip("splat");
        Sphere(head, 0.25f);
        Mesh(head);
        head.With<AudioSource>().clip = Clip("crack");
        var legs = Obj("Legs", zombie.transform, 0, 0.35f, 0);
        var lc = legs.With<legController>();
        // Once both leg hits land, the tests expect the body's speed to become this crawlSpeed of
        // 0.3.
        lc.health = 2; lc.crawlSpeed = 0.3f;
        Sphere(legs, 0.35f);
        Engine.Prefab(zombie);
        return zombie;
    }

    /// <summary>
    /// Pickups sit at y 1.6, the same height as the waist the camera rides on, so a player looking
    /// straight along the corridor faces them. keyController gets the object's own name, and the
    /// KeysText HUD later lists names like Red Key.
    /// </summary>
    static void Pickup(string name, float z)
    {
        var g = Obj(name, null, 0, 1.6f, z);
        g.With<keyController>().objname = name;
        Sphere(g, 0.3f);
    }

    // Scene 1: a straight corridor along +z, the player at its start.
    static void Level()
    {
        var casing = Casing();
        var zombie = Zombie();

        var player = Obj("Player");
        player.tag = "Player";
        // The Bang trigger has radius 30 and starts disabled. The tests expect a shot to enable
        // it, and a zombie 15 units away to start walking then.
        Sphere(Obj("Bang", player.transform), 30, true).enabled = false;
        // The camera hangs under a waist at y 1.6, level with every pickup and door; headMouseLook
        // later gets both the player and this waist.
        var waist = Obj("Waist", player.transform, 0, 1.6f, 0);
        var camObj = Obj("Camera", waist.transform);
        camObj.With<Camera>();
        var camAudio = camObj.With<AudioSource>();
        var bob = camObj.With<HeadBob>();
        var look = camObj.With<headMouseLook>();
        // The tests expect a centred 4:3 view. On 1920 by 1080 that is 1440 wide, a rect width of
        // 0.75 starting at (1 - 0.75) / 2 = 0.125; on 800 by 800 the height becomes 0.75 instead.
        camObj.With<ratioForcer>();
        camObj.With<pixelCamEffect>().effectMaterial = new Material { name = "Pixelate" };
        var cam = camObj.transform;

        // The text named Canvas shows the weapon count, for example Ammo: 5+1/7 or Bolts: 1/3.
        var ammo = Hud("Canvas");
        ammo.gameObject.With<Canvas>();
        Hud("ItemText");
        Hud("actionText");

        var fl = Obj("Flashlight", cam, 0.3f, -0.3f, 0.4f);
        var fc = fl.With<flashlightController>();
        fc.grabDist = 3; fc.doorsfx = Clip("door"); fc.pickfx = Clip("pick"); fc.switchsfx = Clip("click");
        Mesh(fl);
        fl.With<AudioSource>();
        fc.lite = Obj("Flashlight Light", fl.transform).With<Light>();

        // The pistol: the recoil turns the gun, the gun turns between resting and ready.
        var resting = Obj("Resting Pos", cam).transform;
        // Resting Pos is tilted 30 degrees about x and Ready Pos is not; the slide controller
        // receives both as the gun's two poses.
        resting.localRotation = Quaternion.AngleAxis(30, Vector3.right);
        var ready = Obj("Ready Pos", cam).transform;
        var recoil = Obj("Recoil", cam).With<recoilController>();
        // recoilMax 10 is the leanVal the pistol test reads right after one shot.
        recoil.recoilMax = 10; recoil.leanInt = 40;
        var gun = Obj("Handgun", recoil.transform);
        var pm = gun.With<pistolMaster>();
        var slide = Obj("Slide", gun.transform, 0, 0.05f, 0.2f);
        var sc = slide.With<slideController>();
        var mag = Obj("Magazine", gun.transform, 0, -0.1f, 0.15f);
        var mc = mag.With<magController>();
        // magSize 7 matches what pullBullets hands over from the ammo pool when it holds at least
        // 7.
        mc.magSize = 7; mc.magup = Clip("mag up"); mc.magdown = Clip("mag down"); mc.ammograb = Clip("grab"); mc.flSFX = Clip("click");
        mag.With<AudioSource>();
        // The hand magazine hangs from the camera on the left, not from the gun, so it stays in
        // view apart from the weapon.
        mc.handMag = Obj("Hand Magazine", cam, -0.3f, -0.3f, 0.4f);
        var barrel = Obj("Handgun Barrel", gun.transform, 0, 0, 0.3f);
        barrel.transform.localRotation = Quaternion.AngleAxis(90, Vector3.right);
        barrel.With<AudioSource>();
        var eject = Obj("Ejector", gun.transform, 0.05f, 0.05f, 0.15f);
        var ce = eject.With<casingEject>();
        ce.casing = casing; ce.speed = 2;
        var flash = Obj("Pistol Flash", gun.transform, 0, -0.05f, 0.3f);
        var lite = Obj("Pistol Flash Light", flash.transform).With<Light>();
        var recv = Obj("Receiver", gun.transform);
        sc.magObj = mag; sc.barrel = barrel; sc.eject = eject; sc.restingPos = resting; sc.readyPos = ready; sc.gunAct = gun;
        sc.recoilObj = recoil.gameObject; sc.flash = flash; sc.lite = lite; sc.muzzleFlash = Obj("Muzzle Flash", gun.transform, 0, 0, 0.35f).With<Light>();
        // aimFOV 40 is the field of view the pistol test reads after ten aimed frames.
        sc.slideDist = 0.05f; sc.waitTime = 0.2f; sc.grabDist = 3; sc.aimFOV = 40; sc.restFOV = 60; sc.aimTran = 0.5f;
        sc.firegun = Clip("bang"); sc.slideback = Clip("slide back"); sc.slideforward = Clip("slide forward"); sc.pickupsfx = Clip("pick");
        sc.doorsfx = Clip("door"); sc.dryfire = Clip("dry fire"); sc.aimsfx = Clip("aim");
        // The weapon tests check these renderers when switching weapons; the Slide's renderer, for
        // example, marks the pistol as shown.
        pm.sc = sc; pm.mc = mc; pm.slide = Mesh(slide); pm.mag = Mesh(mag); pm.barrel = Mesh(barrel); pm.addMag = Mesh(mc.handMag);
        pm.flash = Mesh(flash); pm.recv = Mesh(recv); pm.lr = recv.With<LineRenderer>(); pm.light = lite;

        // The bolt gun: its barrel breaks open on a hinge, and a bolt leaves it where the camera looks.
        var shotgun = Obj("Shotgun", cam, 0.3f, -0.3f, 0.4f);
        var bgm = shotgun.With<boltGunMaster>();
        var barrelObj = Obj("Barrel", shotgun.transform);
        var bc = barrelObj.With<barrelController>();
        barrelObj.With<AudioSource>();
        bc.closedPos = Obj("Closed Pos", cam).transform;
        bc.brokenPos = Obj("Broken Pos", cam).transform;
        // The broken-open pose differs from the closed one only by a 40 degree tilt about x.
        bc.brokenPos.localRotation = Quaternion.AngleAxis(40, Vector3.right);
        bc.aimPos = Obj("Aim Pos", cam, 0, 0, 0.2f).transform;
        bc.holdPos = Obj("Hold Pos", cam, 0.3f, -0.3f, 0.4f).transform;
        bc.exitPos = Obj("Exit Pos", barrelObj.transform).transform;
        // Two bolt slots: with both loaded the HUD reads Bolts: 2/2.
        bc.bolt1 = Obj("Bolt 1", barrelObj.transform);
        bc.bolt2 = Obj("Bolt 2", barrelObj.transform);
        bc.addBolt = Obj("Hand Bolt", shotgun.transform, -0.2f, 0, 0);
        bc.boltAct = shotgun;
        bc.aimFOV = 40; bc.restFOV = 60; bc.grabDist = 3; bc.slideDist = 0.1f; bc.aimTran = 0.5f;
        bc.firesfx = Clip("thunk"); bc.grabboltsfx = Clip("grab"); bc.reloadsfx = Clip("load"); bc.breaksfx = Clip("break");
        bc.doorsfx = Clip("door"); bc.aimsfx = Clip("aim"); bc.picksfx = Clip("pick");
        var stock = Obj("Stock", shotgun.transform);
        bgm.bc = bc; bgm.barrel = Mesh(barrelObj); bgm.stock = Mesh(stock); bgm.addBolt = Mesh(bc.addBolt);
        bgm.bolt1 = Mesh(bc.bolt1); bgm.bolt2 = Mesh(bc.bolt2); bgm.lr = stock.With<LineRenderer>();
        bgm.light = Obj("Shotgun Light", shotgun.transform).With<Light>();

        // The player's own parts start after those of what it holds.
        var move = player.With<PlayerMovement>();
        move.t = Hud("GrabText"); move.barrel = barrelObj;
        // At 0.05 per frame, the numbers the tests use work out as follows: five aimed frames at
        // aimSpeed 2 move 0.5, and ten walking frames at moveSpeed 4 move 2.
        move.moveSpeed = 4; move.runSpeed = 6; move.aimSpeed = 2; move.limit = 2;
        var pi = player.With<playerInventory>();
        pi.inventory = new List<string>(); pi.pisMas = pm; pi.bgMas = bgm; pi.fc = fc;
        pi.t = Hud("HealsText"); pi.t2 = Hud("KeysText"); pi.t3 = Hud("EMPText"); pi.t4 = Hud("ObjectiveText");
        // maxBullets 35 caps the pool, and one Bullets pickup adds caseSize 14. The tests see the
        // bolt gun's objective hint cleared after 60 frames, which is objLasts 3 at 0.05 per
        // frame.
        pi.maxBullets = 35; pi.caseSize = 14; pi.boltSize = 4; pi.objLasts = 3;
        pi.swapweapom = Clip("swap"); pi.healsfx = Clip("heal"); pi.hurtsfx = Clip("hurt"); pi.empsfx = Clip("emp");
        var hc = player.With<healthController>();
        // With healVal 2 and maxhealth 3, a heal at 2 health gives 3, not 4.
        hc.t = Hud("HealthText"); hc.maxhealth = 3; hc.healVal = 2;
        var capsule = player.With<CapsuleCollider>();
        capsule.center = new Vector3(0, 1, 0); capsule.radius = 0.4f;
        player.With<AudioSource>();
        bob.pm = move; bob.source = camAudio; bob.step = Clip("step");
        look.toLook = player; look.waist = waist; look.lookSens = 1; look.smoothVal = 1;
        // The HUD reads the guns after they have moved in the frame.
        var read = camObj.With<readController>();
        read.mag = mc; read.sc = sc; read.bc = bc; read.pi = pi;

        // Along the corridor, nearest first.
        Pickup("Pistol", 1.5f);
        Pickup("Bullets", 3.5f);
        Pickup("Red Key", 5.5f);
        var door = Obj("Locked Door", null, 0, 1.6f, 7.5f);
        // objName must equal the key pickup's name, Red Key, which the HUD repeats as Locked:
        // Requires Red Key.
        door.With<doorController>().objName = "Red Key";
        Sphere(door, 0.5f);
        Mesh(door);
        // The hinge at x -1 with the leaf 1 to its right puts the leaf on the corridor at x 0;
        // after the 90 degree swing of leanInt the tests find it at x -1.
        var hinge = Obj("Swing Hinge", null, -1, 1.6f, 9.5f);
        var leaf = Obj("Swing Door", hinge.transform, 1, 0, 0);
        var ds = leaf.With<doorSwingController>();
        ds.par = hinge; ds.up = true; ds.leanInt = 90;
        ds.audio = leaf.With<AudioSource>();
        ds.audio.clip = Clip("swing");
        ds.lite = Obj("Door Light", hinge.transform, 1, 1, 0).With<Light>();
        Sphere(leaf, 0.5f);
        Mesh(leaf);
        // The tutorial door has two hinges 0.3 apart; the tests expect one pistol shot per hinge,
        // with the door gone after the second.
        var tut = Obj("tutDoor", null, 0, 0, 11.5f);
        tut.With<tutDoorController>();
        Mesh(tut);
        foreach (float z in new[] { 0f, 0.3f })
        {
            var h = Obj("Hinge", tut.transform, 0, 1.6f, z);
            h.With<hingeController>();
            Mesh(h);
            Sphere(h, 0.1f);
        }
        Pickup("Health", 13.5f);
        Pickup("EMP Charge", 15.5f);
        Pickup("BoltGun", 17.5f);
        Pickup("Bolts", 19.5f);
        // The tests find this door inactive at the start and active once the player stands at z 24
        // inside the trigger at 25.
        var encDoor = Obj("Encounter Door", null, 0, 1.6f, 22);
        Sphere(encDoor, 0.5f);
        Mesh(encDoor);
        var enc = Obj("EncTrigger", null, 0, 1, 25);
        enc.With<enterEncounter>().door = encDoor;
        enc.With<AudioSource>().clip = Clip("alarm");
        Sphere(enc, 1.5f, true);
        // The populate point at 34 and the spawner at 70 both receive the zombie template built
        // above.
        Obj("Populate Point", null, 0, 0, 34).With<populateController>().zom = zombie;
        var spawner = Obj("Zombie Spawner", null, 0, 0, 70).With<zombieSpawner>();
        spawner.limit = 10; spawner.speed = 0.5f; spawner.zombie = zombie;
        // A trigger one unit past the player's test position of 99; reaching it brings up the You
        // escaped menu.
        var exit = Obj("Exit", null, 0, 1, 100);
        exit.With<exitController>();
        Sphere(exit, 1.5f, true);
    }

    // The test gun's range: a head, a hand at rest and the gun.
    static void TestGun()
    {
        // The hand, rest, arm and gun are root objects with the gun starting at the rest position;
        // the tests expect leftalt to hide the arm and move the gun to z 0.73.
        var hand = Obj("Hand").With<handController>();
        hand.head = Obj("Head", null, 0, 1.6f, 0);
        hand.rest = Obj("Rest", null, 0.3f, 1.2f, 0.4f);
        hand.arm = Obj("Arm", null, 0.3f, 1.1f, 0.2f);
        Mesh(hand.arm);
        hand.gun = Obj("Gun", null, 0.3f, 1.2f, 0.4f);
        var gc = hand.gun.With<gunController>();
        // Seven rounds in the magazine plus 14 in reserve: one shot leaves 6, and a reload leaves
        // 7 and 13.
        gc.magSize = 7; gc.ammo = 14;
        gc.eject = Obj("Ejector", hand.gun.transform, 0.05f, 0.05f, 0);
        gc.eject.With<casingEject>().casing = Casing();
    }
}
