/*
 * These xUnit tests start the game through the Play harness and check startup and saving. A fresh
 * Play must load the game scene, copy the device id into the user, activate the launch panel and
 * show a fuel icon. The save tests write the user, then build a second Play on the first one's
 * data folder so that the next start reads that file. Play.User and CGameData.instance are shared
 * static state, so each test reads them only after constructing its Play.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartAndSaveTests
{
    [Fact]
    public void J1_LoaderPicksTheGameAndItsObjectsWakeInOrder()
    {
        Play play = new Play();
        Assert.Equal(Scenes.Game, Application.loadedLevel);
        Assert.Equal(Android.deviceId, Play.User.deviceID);
        Assert.True(Play.Active("UI/Panels/Launch"));
        Assert.Contains("UI/Top/Fuel/Icon4", play.Do("frames 30\nshow UI/Top"));
    }

    [Fact]
    public void J2_SaveIsReadBackOnTheNextStart()
    {
        Play first = new Play();
        Play.User.coin_Gold = 1234;
        Play.User.AddItemCount(0, 3);
        Play.User.cultivateData.pets[1].lv = 2;
        CGameData.instance.SaveUser();
        Assert.True(File.Exists(first.data + "/user.xml"));

        // Passing the first run's data folder makes this start read the user.xml written above.
        Play second = new Play(first.data);
        Assert.Contains("UI/Top/Gold text=\"1234\"", second.Do("frames 60\nshow UI/Top"));
        Assert.Equal(3, Play.User.GetItemCount(0));
        Assert.Equal(2, Play.User.cultivateData.pets[1].lv);
        // The loaded user carries a ten-entry ranking list.
        Assert.Equal(10, Play.User.rankingList.Length);
    }

    [Fact]
    public void SaveOfAnotherDeviceGivesANewPlayer()
    {
        Play first = new Play();
        Play.User.coin_Gold = 999;
        Play.User.deviceID = "another-device";
        CGameData.instance.SaveUser();

        // The saved device id differs from this device's, so the loaded user has default gold and
        // the harness device id.
        new Play(first.data);
        Assert.Equal(0, Play.User.coin_Gold);
        Assert.Equal("device-0001", Play.User.deviceID);
    }

    [Fact]
    public void FuelRefillsWithTheTimeSinceTheSavedRecord()
    {
        Play first = new Play();
        Play.User.fuel = 1;
        Play.User.SetRecordTime(DateTime.Now.AddMinutes(-16).Ticks);
        // Writes the user straight to the save file with the game's encryption key, so the next
        // start reads the back-dated record time.
        CPlugTool.SaveBinaryFile(first.data + "/user.xml", Play.User, CGameData.instance.encryptionKey);

        Play second = new Play(first.data);
        second.host.Frames(1);
        // Fuel goes from 1 to about 3 for the 16 minutes since the record.
        Assert.InRange(Play.User.fuel, 2.9f, 3.1f);
    }

    [Fact]
    public void OwnedPetsGrowHungryAndGainExperience()
    {
        Play play = new Play();
        CGameData.instance.UnLockBuddie(EBuddiesType.BT_DUMBY);
        CCultivateData.CCPet pet = Play.User.cultivateData.pets[(int)EBuddiesType.BT_DUMBY];
        float exp = pet.exp;
        play.host.Frames(300);
        Assert.True(pet.hunger < 120);
        Assert.True(pet.exp > exp);
        // Slot 0 is a different pet from the one unlocked above, and its experience stays at zero.
        Assert.Equal(0, Play.User.cultivateData.pets[0].exp);
    }
}
