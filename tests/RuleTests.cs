/*
 * Checks single game rules at their edges: ammo caps, heal limits and death, partial reloads of
 * the test gun, door conditions, the bolt gun's hint sequence, and how zombies notice the player,
 * lose it and take damage. Where a case is hard to reach by play, the tests set fields or call
 * methods directly. The expected numbers trace back to the values Scenes assigns.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void AmmoPoolCaps()
    {
        Game.Load("1");
        var pi = Get<playerInventory>("Player");
        // The 50 bullets are capped at maxBullets 35; a pull then takes a full magSize of 7,
        // leaving 28.
        pi.dropBullets(50);
        Assert.Equal(35, pi.currBullets);
        Assert.Equal(7, pi.pullBullets());
        Assert.Equal(28, pi.currBullets);
        pi.currBullets = 3;
        // With fewer than 7 left, a pull hands over what remains and empties the pool.
        Assert.Equal(3, pi.pullBullets());
        Assert.Equal(0, pi.currBullets);
    }

    [Fact]
    public void HealNeedsAnItemAndAHurtPlayer_DeathLoadsScene2()
    {
        Game.Load("0");
        Lines("click StartGame");
        var hc = Get<healthController>("Player");
        At(12);
        // At full health c does not use the heal item, so one heal is still held.
        Lines("mouse0", "c", "");
        Assert.Equal(1, Get<playerInventory>("Player").currHeals);
        hc.hurt(1);
        Lines("c", "");
        // 2 plus healVal 2 is capped at 3.
        Assert.Equal(3, hc.currhealth);
        hc.hurt(1);
        Lines("c", "");
        // With the item spent, c leaves health at 2.
        Assert.Equal(2, hc.currhealth);
        hc.hurt(2);
        Lines("");
        Assert.StartsWith("You died", Hud("MainPanel"));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void TestGunReloadsWhatTheReserveHolds()
    {
        Game.Load("testgun");
        var gc = Get<gunController>("Gun");
        gc.curMag = 5;
        gc.ammo = 3;
        // The reload takes only the 2 missing rounds from a reserve of 3, leaving 7 and 1.
        Lines("r", "");
        Assert.Equal(7, gc.curMag);
        Assert.Equal(1, gc.ammo);
        gc.curMag = 2;
        // With 1 left in reserve, 2 + 1 = 3 and the reserve empties.
        Lines("r");
        Assert.Equal(3, gc.curMag);
        Assert.Equal(0, gc.ammo);
        gc.curMag = 0;
        // An empty magazine fires nothing and ejects no casing.
        Lines("mouse0");
        Assert.Null(Obj("Casing"));
    }

    [Fact]
    public void LockedDoorNeedsItsKey_SwingDoorIsNotOpenWhileMoving()
    {
        Game.Load("1");
        At(6);
        // From z 6 without the Red Key, the locked door stays.
        Lines("mouse0", "");
        Assert.NotNull(Obj("Locked Door"));
        At(8);
        // The swing door reads as not open and shows no hint while moving; after 20 more frames it
        // reads as open.
        Lines("mouse0", "3");
        Assert.False(Get<doorSwingController>("Swing Door").checkOpen());
        Assert.Equal("", Hud("ItemText"));
        Lines("20");
        Assert.True(Get<doorSwingController>("Swing Door").checkOpen());
    }

    [Fact]
    public void BoltGunHintsChambersAndFiring()
    {
        Game.Load("1");
        At(17);
        Lines("mouse0", "", "mouse0", "1 3");
        var bc = Get<barrelController>("Barrel");
        var bang = Get<SphereCollider>("Bang");
        Assert.Equal("F to break open", Hud("actionText"));
        Lines("f");
        Assert.Equal("Q to grab bolt", Hud("actionText"));
        Lines("q");
        Assert.Equal("R to load bolt", Hud("actionText"));
        Lines("r");
        // Bolts are loaded from the 4 held: after one, 1 is loaded and 3 remain; after both slots,
        // 2 and 2.
        Assert.Equal("Q to grab bolt", Hud("actionText"));
        Assert.Equal("Bolts: 1/3", Hud("Canvas"));
        Lines("q", "r");
        Assert.Equal("F to close", Hud("actionText"));
        Assert.Equal("Bolts: 2/2", Hud("Canvas"));
        // The unaimed click spends no bolt, since the first aimed shot only brings 2/2 down to
        // 1/2.
        Lines("f", "mouse0");
        Assert.Equal("", Hud("actionText"));
        Assert.True(bc.chambered2);
        Lines("mouse1", "mouse0");
        Assert.Equal("Bolts: 1/2", Hud("Canvas"));
        Assert.True(bang.enabled);
        Lines("", "mouse0");
        Assert.Equal("Bolts: 0/2", Hud("Canvas"));
        // With both bolts spent, a third pull leaves the Bang trigger off.
        Lines("", "mouse0");
        Assert.False(bang.enabled);
    }

    [Fact]
    public void ZombieLosesThePlayer_HearsTheBang()
    {
        Game.Load("1");
        Pistol();
        Lines("mouse1");
        var body = Zombie();
        Assert.True(body.walk);
        // Far beyond sense 12, the zombie still walks for 55 frames and has stopped by 65, in line
        // with loseTime 3 at 0.05 per frame.
        At(-20);
        Lines("55");
        Assert.True(body.walk);
        Lines("10");
        Assert.False(body.walk);
        // At 15 units, beyond sense 12, the zombie stays still until an upward shot enables the
        // Bang trigger of radius 30.
        Obj("Player").transform.position = body.transform.position + new Vector3(15, 0, 0);
        Lines("");
        Assert.False(body.walk);
        Lines("my=30", "mouse0", "my=-30");
        Assert.True(body.walk);
    }

    [Fact]
    public void ZombieHeadAndLegShots()
    {
        Game.Load("1");
        Pistol();
        Lines("mouse1");
        var body = Zombie();
        At(28);
        var head = body.headobj.GetComponent<zombieHead>();
        // With Play's random seed of 1, the first head hit takes health from 2 to 1 and the second
        // stuns the body rather than killing it.
        Lines("mouse0");
        Assert.Equal(1, head.actHealth);
        Lines("5", "mouse0");
        Assert.True(body.stunned);
        Assert.False(body.walk);
        float ahead = body.transform.position.z - Obj("Camera").transform.position.z;
        // The camera at 1.6 over legs at 0.35 drops 1.25; with 5 ahead that is atan(1.25 / 5),
        // about 14 degrees down.
        float down = MathF.Atan2(1.6f - 0.35f, ahead) * Mathf.Rad2Deg;
        Lines($"my={-down}", "5", "mouse0", "5", "mouse0");
        // Two leg hits use up the legs' health of 2: the legController is removed and the body
        // crawls at crawlSpeed 0.3.
        Assert.Equal(0.3f, body.speed);
        Assert.Empty(Engine.components.OfType<legController>());
    }
}
