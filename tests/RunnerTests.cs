/*
 * Follows the runner enemy, Enmayrun, through its walk, its attacks and its death. SendRunner
 * places it at enamyMovePosition, turned −20° about y, with enamySceen at −1. Tests check the axe
 * hit, the hit on reaching the player, the pause and walk-on, a kill by contact, and death by
 * arrows.
 */
using UnityEngine;
using Xunit;

public class RunnerTests : GameTest
{
    /// <summary>The runner as ManagerEnamy sends it on every tenth spawn, with no archers about.</summary>
    static Enmayrun SendRunner()
    {
        StartPlaying();
        ManagerEnamy.instance.enamySceen = -1;
        GameObject runner = Object.Instantiate(ManagerEnamy.instance.enamyMove, ManagerEnamy.instance.enamyMovePosition.position, Quaternion.identity);
        runner.transform.eulerAngles = new Vector3(0f, -20f, 0f);
        return runner.GetComponent<Enmayrun>();
    }

    [Fact]
    public void RunnerWalksToThePlayerHurtsWithAxeAndBodyStandsAndWalksOn()
    {
        Enmayrun runner = SendRunner();
        RunUntil(() => Controil.instance.checkdie < 200);
        // The first hurt is the axe: 200 goes to 150, and the axe hangs two levels below the
        // runner.
        Assert.Equal(150, Controil.instance.checkdie);
        Assert.Same(runner.transform, runner.ax.transform.parent.parent);
        RunUntil(() => runner.transform.position.x <= Controil.instance.transform.position.x + 0.1f);
        // Reaching the player's x takes another 100, so 150 goes to 50.
        Assert.Equal(50, Controil.instance.checkdie);
        float stop = runner.transform.position.x;
        Run("wait 3.5");
        // The runner then stands still for 3.5 s, walks on to the left and is removed within 10 s.
        Assert.Equal(stop, runner.transform.position.x);
        Run("wait 1");
        Assert.True(runner.transform.position.x < stop);
        RunUntil(() => runner == null, 10);
    }

    [Fact]
    public void AKillByContactMovesTheSliderByTheRemainingHp()
    {
        Enmayrun runner = SendRunner();
        Controil.instance.checkdie = 100;
        RunUntil(() => Controil.instance.isdie);
        // From 100, the contact kill leaves −50, but the slider shows 100, the hp that was left,
        // not −50.
        Assert.Equal(-50, Controil.instance.checkdie);
        Run("wait 3");
        Assert.Equal(100, Uimanager.instance.sliderHp.value);
    }

    [Fact]
    public void ArrowsKillTheRunnerWhichScoresOnceDropsItsAxeAndGoes()
    {
        Enmayrun runner = SendRunner();
        Run("wait 1");
        Fire(runner.transform.Find("Head").position);
        // One head hit takes 100 from the runner's hp.
        Assert.Equal(100, runner.checkdie);
        Fire(runner.transform.Find("Head").position);
        Fire(runner.transform.Find("Body").position);
        Assert.Equal(1, Uimanager.score);
        // After the kill the score rises once, and the axe is released with its own Rigidbody2D
        // before the runner is removed within 2 s.
        Assert.Null(runner.ax.transform.parent);
        Assert.NotNull(runner.ax.GetComponent<Rigidbody2D>());
        Run("wait 2");
        Assert.True(runner == null);
    }
}
