using System.Linq;
using UnityEngine;
using Xunit;
public class ScratchRun
{
    [Fact]
    public void Explore()
    {
        Play play = new Play();
        CGameData.instance.UpdateProfile(EProfile.PF_ACC_LaunchingCount, 1);
        play.Do("click UI/Panels/Launch/Start\nframes 90");
        var M = CSceneObjManage.instance;
        string log = "skill=" + string.Join(",", CGameManage.instance.skillTime) + " ";
        GameObject go = Object.Instantiate(M.mSceneItemTemplate[SceneItemType.SIT_SKILL_Slow]) as GameObject;
        go.transform.position = M.mRole.transform.position;
        go.GetComponent<CSceneItem>().triggerEvent = M.SceneItemTiggerEvent;
        for (int i = 0; i < 5; i++) { play.host.Frames(1); log += i + ": scale=" + M.mRole.mVelocityScale + " comps=" + string.Join(",", M.mRole.GetComponents<CSSkill>().Select(c => c.GetType().Name)) + " inv=" + M.mRole.mIsInvincible + "\n"; }
        System.IO.File.WriteAllText("/tmp/scratch/log.txt", log);
    }
}
