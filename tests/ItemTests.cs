/*
 * Exercises the pickups and a few side effects of play. The Hp prop flies past while the player is
 * hurt and heals on a hit. The kill-all prop bursts into an arrow rain. Pickups wrap around the
 * screen, sound groups take turns, and the enemy bowstring follows its targets. Items are hit with
 * Fire, which shoots an arrow from two units to their left. Setting enamySceen to −1 keeps enemy
 * archers from getting in the way.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    static GameObject Hp => Manageritem.instance.Hp;

    [Fact]
    public void AfterAHurtTheHpPropFliesByEveryTenSecondsAndAShotHealsFifty()
    {
        StartPlaying();
        ManagerEnamy.instance.enamySceen = -1;
        // An enemy-side 50-point hit on the player is what brings out the Hp prop.
        Fire(Controil.instance.AllBody[0].transform.position, RoleType.Enemy);
        Assert.True(Hp.activeSelf);
        Vector3 spawn = Hp.GetComponent<FlyflowSin>().ptvate;
        Run("wait 4");
        // After 4 s the prop is 11 to 13 units left of its spawn point and within half a unit of
        // its height.
        Assert.InRange(Hp.transform.position.x, spawn.x - 13, spawn.x - 11);
        Assert.InRange(Hp.transform.position.y, spawn.y - 0.5f, spawn.y + 0.5f);
        Run("wait 6.1");
        // At 10.1 s it is back within one unit of the spawn point, which marks the start of the
        // next ten-second pass.
        Assert.InRange(Hp.transform.position.x, spawn.x - 1, spawn.x);
        Run("wait 1.5");
        Fire(Hp.transform.position);
        Assert.False(Hp.activeSelf);
        Assert.Equal(1, SoundManager.Instance.HP.playCount);
        Run("wait 5");
        // 200 − 50 from the hurt, plus a 50-point heal, gives the full 200 again; the slider and
        // its green colour follow within 5 s.
        Assert.Equal(200, Controil.instance.checkdie);
        Assert.Equal(200, Uimanager.instance.sliderHp.value);
        Assert.Equal(Color.green, Uimanager.instance.imgSlider.color);
    }

    [Fact]
    public void HpCycleStartsOnlyWhileHurtAndOnlyOnce()
    {
        StartPlaying();
        ManagerEnamy.instance.enamySceen = -1;
        // At full hp CheckHp does nothing, so the prop stays hidden.
        Manageritem.instance.CheckHp(Vector2.zero);
        Run("wait 0.1");
        Assert.False(Hp.activeSelf);
        Controil.instance.checkdie = 180;
        Manageritem.instance.CheckHp(Vector2.zero);
        Assert.True(Hp.activeSelf);
        Hp.SetActive(false);
        // A second CheckHp while a cycle is already running starts no new one; the prop comes back
        // only between 9.9 s and 10.1 s.
        Manageritem.instance.CheckHp(Vector2.zero);
        Run("wait 9.9");
        Assert.False(Hp.activeSelf);
        Run("wait 0.2");
        Assert.True(Hp.activeSelf);
        Fire(Hp.transform.position);
        Run("wait 8");
        // 180 plus a 50-point heal ends at 200, not 230.
        Assert.Equal(200, Controil.instance.checkdie);
    }

    [Fact]
    public void KillAllItemBurstsOnceAndRainsArrowsOnTheEnemies()
    {
        StartPlaying();
        RunUntil(() => Enemies().Length > 2);
        EnamyShoot carrier = Enemies()[0];
        // With haveitem set, OnDie drops the kill-all prop where the carrier stood and hides the
        // carrier's Canvas.
        carrier.haveitem = true;
        carrier.OnDie();
        Assert.False(carrier.transform.Find("Canvas").gameObject.activeSelf);
        GameObject prop = GameObject.FindGameObjectsWithTag("dieall").Single();
        Assert.Equal(carrier.transform.position, prop.transform.position);
        Run("wait 0.02");
        Fire(prop.transform.position);
        Assert.False(prop.activeSelf);
        // The burst is the single object with Paticcalldieall on it, and it has no parent.
        GameObject burst = GameObject.FindGameObjectsWithTag("Untagged").Single(o => o.GetComponent<Paticcalldieall>());
        Assert.Null(burst.transform.parent);
        Assert.Equal(1, SoundManager.Instance.killAll.playCount);
        // A second shot at the same spot must not start another rain; there are still exactly ten
        // rain arrows.
        Fire(prop.transform.position);
        Run("wait 1.1");
        Assert.Equal(10, GameObject.FindGameObjectsWithTag("Arrow").Count(t => t.transform.parent.name == "RainArrow(Clone)"));
        // The targets are taken before the rain lands, so at least one of them must be hurt below
        // 100.
        EnamyShoot[] targets = Enemies().Where(e => !e.isdie).ToArray();
        Run("wait 3");
        Assert.Contains(targets, e => e.checkdie < 100);
    }

    [Fact]
    public void APickupThatLeavesOnTheLeftComesBackFromTheRight()
    {
        StartPlaying();
        ManagerEnamy.instance.enamySceen = -1;
        Manageritem.instance.ShowItemKillAll(new Vector2(8, 8));
        GameObject prop = GameObject.FindGameObjectsWithTag("dieall").Single();
        Run("wait 16");
        // After 16 s the prop has left on the left and come back in from the right, so its x is
        // between −5 and 25.
        Assert.InRange(prop.transform.position.x, -5, 25);
    }

    [Fact]
    public void SoundGroupsPlayTheirSourcesInTurn()
    {
        StartPlaying();
        for (int i = 0; i < 4; i++) Run("down 640 360", "move 200 300", "up", "wait 0.55");
        // Four shots over three Archy sources play them 2, 1, 1 times, which shows the sources are
        // used in turn.
        Assert.Equal(new[] { 2, 1, 1 }, SoundManager.Instance.transform.Find("Archy").Cast<Transform>().Select(t => t.GetComponent<AudioSource>().playCount));
        RunUntil(() => Enemies().Length > 0);
        Fire(Enemies()[0].transform.Find("Body").position);
        Assert.Equal(1, Plays("hit"));
    }

    [Fact]
    public void BowstringFollowsItsThreeTargets()
    {
        EnamyShoot enemy = FirstEnemy();
        Run("wait 2.5");
        Canhcung line = enemy.showarchy.GetComponent<Canhcung>();
        Assert.Equal(new[] { line.tagetdich.transform.position, line.taget.transform.position, line.taget2.transform.position }, line.lineRenderer.points);
        // The middle point is not a fixed offset on the parent, so it must come from taget.
        Assert.NotEqual(enemy.parent.transform.TransformPoint(new Vector3(0.235f, 0.026f, 0)), line.lineRenderer.points[1]);
    }
}
