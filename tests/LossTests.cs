/*
 * Covers losing and starting again. Tests check damage to the player, the ragdoll on death and the
 * lost panel's count-up. They also check the best-score record and replay's reset of player,
 * enemies and spawn points. Part finds a part of the current player by its name in AllBody.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LossTests : GameTest
{
    static Vector3 Part(string name) => Controil.instance.AllBody.Single(o => o.name == name).transform.position;

    [Fact]
    public void HurtMovesTheSliderAndDeathOpensTheLostPanelWithANewBest()
    {
        StartPlaying();
        Controil player = Controil.instance;
        Fire(Part("Head"), RoleType.Enemy);
        // A 50-damage arrow to the head takes 100 from 200.
        Assert.Equal(100, player.checkdie);
        Assert.True(Manageritem.instance.Hp.activeSelf);
        Run("wait 2.2");
        // The slider catches up after a delay, and at 100 hp it turns red.
        Assert.Equal(100, Uimanager.instance.sliderHp.value);
        Assert.Equal(Color.red, Uimanager.instance.imgSlider.color);
        Uimanager.score = 3;
        GameObject loaded = player.parenachy.GetChild(0).gameObject;
        Fire(Part("Body"), RoleType.Enemy);
        Fire(Part("Foot"), RoleType.Enemy);
        // Body and foot hits of 50 each bring 100 to 0, which kills the player.
        Assert.True(player.isdie);
        // On death AllBody[1] becomes dynamic, is hinged and is unparented, the bow's
        // EdgeCollider2D comes on, and the loaded arrow is released.
        Assert.False(player.AllBody[1].GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(player.AllBody[1].GetComponent<HingeJoint2D>().enabled);
        Assert.Null(player.AllBody[1].transform.parent);
        Assert.True(player.cung.GetComponent<EdgeCollider2D>().enabled);
        Assert.Null(loaded.transform.parent);
        Assert.False(Manageritem.instance.Hp.activeSelf);
        Assert.False(Uimanager.instance.txtScore.gameObject.activeSelf);
        // The panel and count-up come only after a delay; by 2.5 s the score has counted to 3 and
        // beaten the old best of 0.
        Assert.False(Uimanager.instance.PaneLost.activeSelf);
        Run("wait 2.5");
        Assert.Equal("3 kill", Uimanager.instance.txtDelayScore.text);
        Assert.Equal("3 New Best", Uimanager.instance.txtMaxScore.text);
        Assert.Equal(3, PlayerPrefs.GetInt("scoreMax"));
        Assert.Equal(1, SoundManager.Instance.newBest.playCount);
        Assert.True(Uimanager.instance.GetComponent<Animator>().GetBool("newBest"));
    }

    [Fact]
    public void RecordIsKeptOnlyWhenBeatenAndASecondLethalHitDoesNothingMore()
    {
        PlayerPrefs.SetInt("scoreMax", 5);
        StartPlaying();
        Uimanager.score = 4;
        // From 50 hp one body hit kills, and the second arrow does not collide, so checkdie stays
        // at 0 instead of −100.
        Controil.instance.checkdie = 50;
        Fire(Part("Body"), RoleType.Enemy);
        ArrowCtrl second = Fire(Part("Head"), RoleType.Enemy);
        Assert.Equal(0, Controil.instance.checkdie);
        Assert.False(second.IsCollision);
        Run("wait 3");
        Assert.Equal("4 kill", Uimanager.instance.txtDelayScore.text);
        // 4 does not beat 5, so the stored best and its text stay, and the new-best sound does not
        // play.
        Assert.Equal("5 Best", Uimanager.instance.txtMaxScore.text);
        Assert.Equal(5, PlayerPrefs.GetInt("scoreMax"));
        Assert.Equal(0, SoundManager.Instance.newBest.playCount);
    }

    [Fact]
    public void CountUpTakesOneStepAKillBelowFifteenAndFifteenStepsFromThere()
    {
        StartPlaying();
        Uimanager.score = 40;
        Controil.instance.OnDie();
        Run("wait 2.75");
        // The count goes up one per kill to 14, then reaches 40 from there.
        Assert.Equal("14 kill", Uimanager.instance.txtDelayScore.text);
        Run("wait 1");
        Assert.Equal("40 kill", Uimanager.instance.txtDelayScore.text);
        // The count to 40 plays the score sound 15 times.
        Assert.Equal(15, Plays("score"));
        Run("replay");
        Uimanager.score = 3;
        Controil.instance.OnDie();
        Run("wait 3.5");
        Assert.Equal("3 kill", Uimanager.instance.txtDelayScore.text);
        // The play counts add up across the replay: 15 from the first count and 3 more for a count
        // to 3.
        Assert.Equal(18, Plays("score"));
    }

    [Fact]
    public void ReplayBringsANewPlayerClearsEnemiesAndResumesPlay()
    {
        StartPlaying();
        RunUntil(() => Enemies().Length > 1);
        Controil old = Controil.instance;
        Vector3 at = old.transform.position;
        old.OnDie();
        Run("wait 4", "replay");
        Assert.False(Uimanager.instance.PaneLost.activeSelf);
        Assert.Equal(0, Uimanager.score);
        Run("wait 0.1");
        // Unity's == null check shows that the old player was destroyed by the next frame.
        Assert.True(old == null);
        Assert.Empty(GameObject.FindGameObjectsWithTag("destroid"));
        // Every spawn point under ManagerEnamy is back in tranformEnamy, and none is listed as on
        // screen.
        Assert.Equal(ManagerEnamy.instance.transform.childCount, ManagerEnamy.instance.tranformEnamy.Count);
        Assert.Empty(ManagerEnamy.instance.enamyOnSceen);
        Assert.NotSame(old, Controil.instance);
        Assert.Equal(at, Controil.instance.transform.position);
        // The new player starts where the old one stood, with one loaded arrow.
        Assert.Equal(1, Controil.instance.parenachy.childCount);
        // After 4.5 s play has resumed with full hp and a green slider, and enemies are spawning
        // again.
        Run("wait 4.5");
        Assert.True(Uimanager.instance.isPlay);
        Assert.Equal(200, Uimanager.instance.sliderHp.value);
        Assert.Equal(Color.green, Uimanager.instance.imgSlider.color);
        Assert.NotEmpty(Enemies());
    }
}
