/*
 * Checks each game feature end to end. Every test loads a scene with Game.Load, drives it with
 * typed lines through Lines from the Play base class, then reads objects, HUD texts and component
 * fields by object name. Going by the movement figures, a leading number in a line counts frames
 * at 0.05 seconds each. The At and Zombie helpers place the player on the corridor and trigger the
 * encounter. The base constructor resets the shared screen, input, random and quit state before
 * each test, and the assembly disables parallel runs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : Play
{
    [Fact]
    public void J1_MainMenu()
    {
        Game.Load("0");
        // GameObject.Find skips inactive objects, so null means the tips panel is hidden, not
        // destroyed.
        Assert.Null(Obj("TipsPanel"));
        Lines("click showTips");
        Assert.Null(Obj("MainPanel"));
        Lines("click showMain");
        Assert.Null(Obj("TipsPanel"));
        Lines("click StartGame");
        Assert.False(Cursor.visible);
        Assert.NotNull(Obj("Player"));
        Game.Load("2");
        Lines("click returntomain");
        Assert.StartsWith("MelmeTia", Hud("MainPanel"));
        // Play is expected to return false once QuitGame is clicked.
        Assert.False(Game.Play("click QuitGame"));
    }

    [Fact]
    public void J2_Walk()
    {
        Game.Load("1");
        var player = Obj("Player").transform;
        // Takes the pistol at z 1.5, equips it and aims; five aimed frames at aimSpeed 2 move 0.5.
        Lines("mouse0", "1 2", "mouse1", "5 w");
        Assert.Equal(0.5f, player.position.z, 3);
        // The second mouse1 ends aiming, so five frames of a at moveSpeed 4 move 1 to the left.
        Lines("mouse1", "5 a");
        Assert.Equal(-1f, player.position.x, 3);
        // While grabbed the player does not move: z stays at 0.5.
        Get<PlayerMovement>("Player").grabbed();
        Lines("5 w");
        Assert.Equal(0.5f, player.position.z, 3);
        Lines("escape");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.NotNull(Obj("Menu"));
    }

    [Fact]
    public void J3_HeadBobAndSteps()
    {
        Game.Load("1");
        var cam = Obj("Camera");
        // Walking bobs the camera and plays the step clip; 40 idle frames bring it back to 0.
        Lines("8 w");
        Assert.NotEqual(0f, cam.transform.localPosition.y);
        Assert.Equal("step", cam.GetComponent<AudioSource>().clip.name);
        Assert.True(cam.GetComponent<AudioSource>().isPlaying);
        Lines("40");
        Assert.Equal(0f, cam.transform.localPosition.y, 3);
    }

    [Fact]
    public void J4_MouseLook()
    {
        Game.Load("1");
        // A 30 degree yaw gives forward.x = sin 30 = 0.5, and a 20 degree pitch gives forward.y =
        // sin 20.
        Lines("mx=30 my=20");
        Assert.Equal(0.5f, Obj("Player").transform.forward.x, 3);
        Assert.Equal(MathF.Sin(20 * Mathf.Deg2Rad), Obj("Camera").transform.forward.y, 3);
        Lines("my=200");
        // Another 200 would pass vertical; the pitch stops at straight up, forward.y 1.
        Assert.Equal(1f, Obj("Camera").transform.forward.y, 3);
    }

    [Fact]
    public void J5_Flashlight()
    {
        Game.Load("1");
        var lite = Get<flashlightController>("Flashlight").lite;
        Assert.True(lite.enabled);
        Lines("f");
        Assert.False(lite.enabled);
        Assert.Equal("click", Get<AudioSource>("Flashlight").clip.name);
        Lines("", "f", "mouse0");
        Assert.True(Get<playerInventory>("Player").gotPistol);
        var body = Zombie();
        // Stands 1.4 short of the populate point at 34, where a click is expected to use up the
        // light and slow the zombie below stunSpeed 0.2.
        At(32.6f);
        Lines("mouse0");
        Assert.False(lite.enabled);
        Assert.True(body.actSpeed < 0.2f);
    }

    [Fact]
    public void J6_PickUpsAndInventoryHud()
    {
        Game.Load("1");
        var pi = Get<playerInventory>("Player");
        Lines("mouse0", "10 w", "mouse0", "10 w", "mouse0");
        Assert.True(pi.gotPistol);
        // One box of bullets adds caseSize 14.
        Assert.Equal(14, pi.currBullets);
        Assert.Equal("Keys:\nRed Key\n", Hud("KeysText"));
        At(12);
        // The four pickups from 13.5 to 19.5 lie 2 apart, one ten-frame walk each.
        Lines("", "mouse0", "10 w", "mouse0", "10 w", "mouse0", "10 w", "mouse0");
        Assert.Equal("Heals: 1", Hud("HealsText"));
        Assert.Equal("EMPs: 1", Hud("EMPText"));
        Assert.True(pi.gotBoltGun);
        Assert.Equal(4, pi.currBolts);
        Assert.Equal("Press 3 to equip", Hud("ObjectiveText"));
        // 60 frames at 0.05 each match objLasts 3.
        Lines("60");
        Assert.Equal("", Hud("ObjectiveText"));
    }

    [Fact]
    public void J7_WeaponSwitch()
    {
        Game.Load("1");
        var pistol = Get<MeshRenderer>("Slide");
        var boltGun = Get<MeshRenderer>("Barrel");
        var light = Get<flashlightController>("Flashlight").lite;
        // Without the pistol, pressing 2 changes nothing.
        Lines("1 2");
        Assert.False(pistol.enabled);
        Lines("mouse0", "1 2");
        Assert.True(pistol.enabled);
        Assert.False(light.enabled);
        At(16);
        Lines("1 3");
        Assert.False(boltGun.enabled);
        Lines("mouse0", "1 3");
        Assert.True(boltGun.enabled);
        Assert.False(pistol.enabled);
        Lines("1 1");
        Assert.True(light.enabled);
        Assert.False(boltGun.enabled);
    }

    [Fact]
    public void J8_Pistol()
    {
        Game.Load("1");
        Pistol();
        // Ten aimed frames bring the field of view to aimFOV 40.
        Lines("mouse1", "10");
        Assert.Equal(40f, Get<Camera>("Camera").fieldOfView, 1);
        At(10);
        Lines("mouse0");
        Assert.True(Get<slideController>("Slide").muzzleFlash.enabled);
        Assert.Equal(10f, Get<recoilController>("Recoil").leanVal);
        Assert.True(Get<SphereCollider>("Bang").enabled);
        Assert.NotNull(Obj("Casing"));
        // The first shot broke one of the tutorial door's two hinges; the second shot removes the
        // door.
        Assert.Single(Engine.components.OfType<hingeController>());
        Lines("5", "mouse0");
        Assert.Null(Obj("tutDoor"));
        Assert.Equal("Ammo: 5+1/7", Hud("Canvas"));
        // 25 frames outlast the casing's limit of 1 at 0.05 per frame.
        Lines("25");
        Assert.Null(Obj("Casing"));
    }

    [Fact]
    public void J9_PistolMagazine()
    {
        Game.Load("1");
        // Fires with no magazine loaded, so all 14 bullets are still in the reserve.
        Lines("mouse0", "10 w", "mouse0", "1 2", "mouse1", "mouse0");
        Assert.Equal("Ammo: 0/14", Hud("Canvas"));
        Assert.Equal("R to drop mag", Hud("actionText"));
        Lines("5", "mouse0");
        Assert.Equal("dry fire", Get<AudioSource>("Handgun Barrel").clip.name);
        Lines("r");
        Assert.Equal("Q to grab mag", Hud("actionText"));
        Lines("q");
        Assert.Equal("R to load mag", Hud("actionText"));
        Lines("r", "");
        Assert.Equal("F to chamber", Hud("actionText"));
        Assert.Equal("Ammo: 7/7", Hud("Canvas"));
        Lines("f", "");
        // Chambering moves one round from the magazine into the barrel, which the HUD shows as
        // 6+1.
        Assert.Equal("Ammo: 6+1/7", Hud("Canvas"));
        Assert.Equal("", Hud("actionText"));
        Lines("x");
        Assert.False(Get<slideController>("Slide").lite.enabled);
    }

    [Fact]
    public void J10_BoltGun()
    {
        Game.Load("1");
        var body = Zombie();
        At(17);
        // Takes the bolt gun and bolts, equips it, breaks it open, loads one bolt and closes it: 1
        // loaded and 3 of the 4 left.
        Lines("mouse0", "", "mouse0", "1 3", "f", "q", "r", "f");
        Assert.Equal("Bolts: 1/3", Hud("Canvas"));
        At(30);
        Lines("mouse1", "mouse0");
        // An aimed bolt at z 30 destroys the head object; 60 frames later the body is removed too.
        Assert.False(body.head);
        Assert.Null(Obj("Head"));
        Lines("60");
        Assert.Empty(Engine.components.OfType<zombieBody>());
    }

    [Fact]
    public void J11_LookAtHud()
    {
        Game.Load("1");
        Assert.Equal("Pistol", Hud("ItemText"));
        At(-1);
        Lines("");
        Assert.Equal("", Hud("ItemText"));
        At(6);
        Lines("");
        Assert.Equal("Locked: Requires Red Key", Hud("ItemText"));
        At(8.5f);
        Lines("");
        Assert.Equal("Unlocked", Hud("ItemText"));
    }

    [Fact]
    public void J12_Doors()
    {
        Game.Load("1");
        At(4);
        // From z 4, takes the key at 5.5, walks 2 to z 6 and opens the locked door at 7.5, which
        // is removed.
        Lines("mouse0", "10 w", "mouse0");
        Assert.Null(Obj("Locked Door"));
        var light = Get<Light>("Door Light");
        Lines("10 w", "mouse0", "5");
        Assert.True(Get<AudioSource>("Swing Door").isPlaying);
        Assert.Equal(Color.white, light.color);
        Lines("6");
        Assert.Equal(Color.red, light.color);
        Assert.False(Get<doorSwingController>("Swing Door").checkOpen());
        Lines("10");
        Assert.Equal(Color.red, light.color);
        // Swung 90 degrees about its hinge at x -1, the leaf moves from x 0 to -1.
        Assert.Equal(-1f, Obj("Swing Door").transform.position.x, 3);
    }

    [Fact]
    public void J13_Health()
    {
        Game.Load("1");
        Assert.Equal("Health: 3", Hud("HealthText"));
        Get<healthController>("Player").hurt(1);
        Lines("");
        Assert.Equal("Health: 2", Hud("HealthText"));
        Assert.True(Get<PlayerMovement>("Player").freed);
        Assert.Equal("hurt", Get<AudioSource>("Player").clip.name);
        At(12);
        // From z 12 the health pickup at 13.5 is taken and used: 2 plus healVal 2 is capped at
        // maxhealth 3.
        Lines("mouse0", "c", "");
        Assert.Equal("Health: 3", Hud("HealthText"));
        Assert.Equal("Heals: 0", Hud("HealsText"));
    }

    [Fact]
    public void J14_Zombie()
    {
        Game.Load("1");
        At(14);
        // From z 14 this click takes the EMP Charge at 15.5.
        Lines("mouse0");
        var body = Zombie();
        float z = body.transform.position.z;
        Lines("20");
        Assert.True(body.walk);
        Assert.True(body.transform.position.z < z);
        // Standing 1.5 in front of the zombie, inside grabDist 2.5, gets the player grabbed; e
        // spends the only EMP to break free.
        At(body.transform.position.z - 1.5f);
        Lines("25");
        var pm = Get<PlayerMovement>("Player");
        Assert.True(pm.grab);
        Assert.Equal("E to stun!", Hud("GrabText"));
        Lines("e");
        Assert.False(pm.grab);
        Assert.Equal(0, Get<playerInventory>("Player").currFlashes);
        // Within 80 more frames the zombie hurts the player once.
        Lines("80");
        Assert.Equal("Health: 2", Hud("HealthText"));
    }

    [Fact]
    public void J15_EncounterAndSpawns()
    {
        Game.Load("1");
        var door = Engine.objects.Find(g => g.name == "Encounter Door");
        Assert.False(door.activeInHierarchy);
        // Zombie() walks into the encounter trigger, which shows the encounter door and sounds the
        // alarm.
        Zombie();
        Assert.True(door.activeInHierarchy);
        Assert.True(Get<AudioSource>("EncTrigger").isPlaying);
        At(0);
        // After 200 frames with the player at z 0, the spawner has moved from 70 toward the player
        // and added a second zombie.
        Lines("200");
        Assert.Equal(2, Engine.components.OfType<zombieBody>().Count());
        Assert.Equal(64.9f, Obj("Zombie Spawner").transform.position.z, 1);
    }

    [Fact]
    public void J16_Exit()
    {
        Game.Load("0");
        Lines("click StartGame");
        At(99);
        Lines("");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Assert.StartsWith("You escaped", Hud("MainPanel"));
    }

    [Fact]
    public void J17_TestGun()
    {
        Game.Load("testgun");
        var gc = Get<gunController>("Gun");
        Lines("mouse0");
        // One shot leaves 6 of magSize 7; the reload tops the magazine up from the reserve of 14,
        // leaving 13.
        Assert.Equal(6, gc.curMag);
        Assert.NotNull(Obj("Casing"));
        Lines("r");
        Assert.Equal(7, gc.curMag);
        Assert.Equal(13, gc.ammo);
        Lines("leftalt");
        Assert.False(Get<MeshRenderer>("Arm").enabled);
        Assert.Equal(0.73f, Obj("Gun").transform.position.z, 3);
        Lines("", "leftalt");
        Assert.True(Get<MeshRenderer>("Arm").enabled);
    }

    [Fact]
    public void J18_Camera()
    {
        Screen.width = 1920;
        Screen.height = 1080;
        Game.Load("1");
        var cam = Get<Camera>("Camera");
        // A 4:3 view on 1920 by 1080 is 1440 wide, so its width is 0.75 of the screen and it
        // starts at (1 - 0.75) / 2 = 0.125.
        Assert.Equal(0.75f, cam.rect.width, 3);
        Assert.Equal(0.125f, cam.rect.x, 3);
        Assert.Same(Get<pixelCamEffect>("Camera").effectMaterial, Graphics.lastMaterial);
        Screen.width = 800;
        Screen.height = 800;
        // A square screen gets bars above and below instead: 800 * 3 / 4 = 600, a height of 0.75.
        Game.Load("1");
        Assert.Equal(0.75f, Get<Camera>("Camera").rect.height, 3);
    }
}
