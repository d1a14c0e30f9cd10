using System.IO;
using UnityEngine;
using Xunit;

public class MissionTests : World
{
    [Fact]
    public void Mission0IsOfferedAcceptedFinishedAndHandedIn()
    {
        var console = Body("console", "console");
        var next = console.AddComponent<Mission001Display>();
        next.missionText = Slots(9);
        next.enabled = false;
        var enemy = Body("enemy", "Enemy");
        var cutCamera = Obj("cutCamera", "CutSceneCamera");
        var meteors = Obj("meteors", "MeteorSpawn");
        var fires = Obj("fires", "CityFireSubGrupo");
        foreach (var group in new[] { cutCamera, meteors, fires }) Obj("child", parent: group.transform, active: false);
        Body("fire", "Fire");
        var giver = Body("giver");
        var mission = giver.AddComponent<MissionDisplay>();
        var texts = mission.missionText = Slots(9);
        var player = Body("player", "Player");
        gc.activatedCount = 3;
        Engine.Frame(0.1f);

        Enter(giver, player);
        Assert.True(texts[0].activeSelf);
        mission.acceptedMission();
        Assert.True(texts[1].activeSelf);
        Object.Destroy(enemy);
        Engine.Frame(0.1f);
        Assert.True(texts[2].activeSelf);
        Assert.True(mission.isMissionFinished);

        Enter(giver, player);
        Engine.Run(1.9f);
        Assert.Equal(0, GameController.missionQtd);
        Engine.Run(0.2f);
        Assert.Equal(1, GameController.missionQtd);
        Assert.Equal(10, gc.cash);
        Assert.True(console.GetComponent<Collider>().isTrigger);
        Assert.True(next.enabled);
        Assert.True(File.Exists(SaveFile));
        Assert.True(meteors.transform.GetChild(0).gameObject.activeSelf);
        Engine.Run(5.2f);
        Assert.True(fires.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(cutCamera.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, gc.activatedCount);
        Assert.False(gc.missionFinished);
        Assert.Null(giver.GetComponent<MissionDisplay>());
    }
}
