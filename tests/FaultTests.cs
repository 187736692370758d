/*
 * Checks three numeric behaviours with hand-computed values: how the loaded arrow falls after the
 * player dies, the damage an AchyCollision head hit does, and the height at which BallLauncher's
 * arc reaches the target's x.
 */
using UnityEngine;
using Xunit;

public class FaultTests : GameTest
{
    [Fact]
    public void AfterDeathTheLoadedArrowFallsAsOneBody()
    {
        StartPlaying();
        GameObject arrow = Controil.instance.parenachy.GetChild(0).gameObject;
        Controil.instance.OnDie();
        Vector2 start = arrow.transform.position, velocity = arrow.GetComponent<Rigidbody2D>().velocity;
        Run("wait 0.5");
        // The fall follows y0 + vy·t − 9·t²; with t = 0.5 the gravity term is 9 × 0.25 = 2.25, and
        // the ±0.2 band allows for frame stepping.
        float expected = start.y + velocity.y * 0.5f - 9 * 0.25f;
        Assert.InRange(arrow.transform.position.y, expected - 0.2f, expected + 0.2f);
    }

    [Fact]
    public void AchyCollisionHeadHitTakesDouble()
    {
        StartPlaying();
        Run("wait 4");
        EnamyShoot enemy = Enemies()[0];
        // A head hit that takes 100 brings 150 down to 50, so the enemy survives.
        enemy.checkdie = 150;
        GameObject arrow = Object.Instantiate(Controil.instance.arrchypreabfab, enemy.transform.Find("H").position, Quaternion.identity);
        arrow.AddComponent<Arrow>().inshot = true;
        arrow.transform.GetChild(0).gameObject.AddComponent<AchyCollision>();
        Run("wait 0.1");
        Assert.Equal(50, enemy.checkdie);
        Assert.False(enemy.isdie);
    }

    [Fact]
    public void LaunchArcComesDownHalfAUnitBelowTheTarget()
    {
        StartPlaying();
        Run("wait 6");
        BallLauncher launcher = Enemies()[0].archy.GetComponent<BallLauncher>();
        launcher.target = new Vector2(-3, 0);
        launcher.h = 2;
        Vector2 from = launcher.ball.position, velocity = launcher.GetTargetVec();
        // x velocity is constant, so t is the time to cover the horizontal gap; the expected
        // height at the target's x is −0.5.
        float t = (launcher.target.x - from.x) / velocity.x;
        Assert.Equal(-0.5f, from.y + velocity.y * t - 9 * t * t, 2);
    }
}
