/*
 * Plays the combat through the GameTest helpers and checks the results: a drag draws the player's
 * bow and the release shoots, enemy archers take spawn points, aim and fire, and arrows hit, score
 * on and take apart enemies. Each test drives the game with Run commands or RunUntil conditions,
 * then asserts on the state of the game objects and on the static score and spawn manager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
    [Fact]
    public void DragDrawsTheBowAndReleaseShootsTowardTaget()
    {
        StartPlaying();
        Controil player = Controil.instance;
        GameObject arrow = player.parenachy.GetChild(0).gameObject;
        Run("down 300 300", "move 100 200");
        // After the drag, the first two of the five markers must be red and the other three not.
        Assert.Equal("RRbbb", string.Concat(player.LiDuObj.Select(o => o.GetComponent<SpriteRenderer>().color == Color.red ? 'R' : 'b')));
        // The drag runs from (300,300) to (100,200), a run of 200 and a rise of 100, and 26.57
        // degrees is the angle whose tangent is 100/200, checked to one decimal place.
        Assert.Equal(26.57f, player.parent.localEulerAngles.z, 1);
        Run("up");
        // The drag is sqrt(200² + 100²) ≈ 223.6 long, so the expected speed is 223.6 / 45 / 10 *
        // 50 ≈ 24.8, pointed from the bow's pivot toward the target.
        Vector2 expected = (Vector2)(player.taget.position - player.parent.position).normalized * (Vector2.Distance(new Vector2(300, 300), new Vector2(100, 200)) / 45f / 10 * 50);
        Assert.Equal(expected.x, arrow.GetComponent<Rigidbody2D>().velocity.x, 1);
        Assert.Equal(expected.y, arrow.GetComponent<Rigidbody2D>().velocity.y, 1);
        Assert.True(arrow.GetComponent<ArrowCtrl>().IsShot);
        Run("down 300 300");
        Assert.False(player.transform.Find("powerful").gameObject.activeSelf);
        Run("up", "down 300 300", "move 100 200", "up", "wait 0.6");
        Assert.Equal(1, player.parenachy.childCount);
    }

    [Fact]
    public void ReleaseWithNoDrawFiresNothingAndFreesTheBow()
    {
        StartPlaying();
        GameObject arrow = Controil.instance.parenachy.GetChild(0).gameObject;
        // The move goes right of the press point, the opposite way from the drag that draws the
        // bow in the first test.
        Run("down 300 300", "move 400 300", "up");
        Assert.False(arrow.GetComponent<ArrowCtrl>().IsShot);
        Run("down 300 300");
        Assert.True(Controil.instance.transform.Find("powerful").gameObject.activeSelf);
    }

    [Fact]
    public void EnemiesTakeFreeSpawnPointsAimAndFireArcsNearThePlayer()
    {
        EnamyShoot enemy = FirstEnemy();
        Run("wait 2.5");
        Assert.True(enemy.GetShot);
        Assert.NotEqual(0, enemy.parent.transform.localEulerAngles.z);
        // The enemy's aim point must have moved beyond 0.235 on its local x by the time it has
        // shot.
        Assert.True(enemy.tagetkeocung.localPosition.x > 0.235f);
        GameObject arrow = enemy.archy;
        Run("wait 1");
        Assert.True(arrow.GetComponent<ArrowCtrl>().IsShot);
        Assert.Null(arrow.transform.parent);
        Assert.True(arrow.GetComponent<Rigidbody2D>().velocity.x < 0);
        // The arrow's target must land between x = -7 and x = 2.5.
        Assert.InRange(arrow.GetComponent<BallLauncher>().target.x, -7, 2.5f);
        Assert.NotSame(arrow, enemy.archy);
        Run("wait 20");
        var spawns = ManagerEnamy.instance.transform.Cast<Transform>().Select(t => t.position).ToList();
        // After the long wait there are between 2 and enamySceen + 1 enemies.
        Assert.InRange(Enemies().Length, 2, ManagerEnamy.instance.enamySceen + 1);
        Assert.All(Enemies(), e => Assert.Contains(e.transform.position, spawns));
        // Each spawn point is either held by exactly one enemy or back in the free list, so
        // distinct enemy positions plus free points equal the number of points.
        Assert.Equal(spawns.Count, Enemies().Select(e => e.transform.position).Distinct().Count() + ManagerEnamy.instance.tranformEnamy.Count);
    }

    [Fact]
    public void EveryTenthSpawnAlsoSendsTheRunner()
    {
        StartPlaying();
        for (int spawn = 1; spawn <= 10; spawn++)
        {
            // Checked before each spawn, so none of the first nine spawns may bring the runner,
            // and the assertion after the loop expects exactly one after the tenth.
            Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("destroid"), o => o.GetComponent<Enmayrun>());
            RunUntil(() => Enemies().Any(e => !e.isdie));
            Enemies().First(e => !e.isdie).OnDie();
        }
        Assert.Single(GameObject.FindGameObjectsWithTag("destroid"), o => o.GetComponent<Enmayrun>());
    }

    [Fact]
    public void EveryArcherKilledByAShotIsRemovedEvenWhenItsPartsGoWithItsRoot()
    {
        StartPlaying();
        var killed = new System.Collections.Generic.List<EnamyShoot>();
        for (int kill = 0; kill < 12; kill++)
        {
            RunUntil(() => Enemies().Any(e => !e.isdie));
            killed.Add(Enemies().First(e => !e.isdie));
            Fire(killed[kill].transform.Find("H").position);
        }
        Run("wait 14");
        Assert.All(killed, e => Assert.True(e == null));
    }

    [Fact]
    public void SpawnIntervalNeverFallsUnderOneSecond()
    {
        StartPlaying();
        // Even with a high score, only two enemies may exist by 4.5 seconds.
        Uimanager.score = 100;
        RunUntil(() => Time.time >= 4.5f);
        Assert.Equal(2, Enemies().Length);
    }

    [Fact]
    public void AimedShotsKillAnEnemyWhichScoresFallsApartAndFreesItsSpawnPoint()
    {
        EnamyShoot enemy = FirstEnemy();
        Transform body = enemy.transform.Find("Body");
        AimAndShoot(body.position);
        Assert.Equal(50, enemy.checkdie);
        ArrowCtrl stuck = body.GetComponentsInChildren<ArrowCtrl>().Single();
        Assert.True(stuck.IsCollision);
        Assert.True(stuck.transform.Find("Effect").gameObject.activeSelf);
        int free = ManagerEnamy.instance.tranformEnamy.Count;
        AimAndShoot(body.position);
        Assert.True(enemy.isdie);
        Assert.Equal(1, Uimanager.score);
        Assert.Contains(Uimanager.instance.txtScore.transform.Cast<Transform>(), t => t.gameObject.activeSelf);
        Assert.False(body.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(free + 1, ManagerEnamy.instance.tranformEnamy.Count);
        Assert.DoesNotContain(enemy.gameObject, ManagerEnamy.instance.enamyOnSceen);
        Run("wait 11");
        Assert.True(enemy == null);
    }

    [Fact]
    public void HeadCountsDoubleSameSidePassesAndTheDeadTakeNoHits()
    {
        EnamyShoot enemy = FirstEnemy();
        // An arrow fired with the Enemy role passes through an enemy without sticking or doing
        // damage.
        ArrowCtrl own = Fire(enemy.transform.Find("Body").position, RoleType.Enemy);
        Assert.False(own.IsCollision);
        Assert.Equal(100, enemy.checkdie);
        Fire(enemy.transform.Find("H").position);
        Assert.True(enemy.isdie);
        ArrowCtrl late = Fire(enemy.transform.Find("Body").position);
        Assert.False(late.IsCollision);
        Assert.Equal(1, Uimanager.score);
        // At 6.5 seconds the enemy itself still exists while its Body part is already gone; the
        // other test finds the whole enemy gone at 11 seconds.
        Run("wait 6.5");
        Assert.False(enemy == null);
        Assert.True(enemy.transform.Find("Body") == null);
    }
}
