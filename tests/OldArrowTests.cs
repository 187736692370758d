/*
 * Drives the older arrow scripts by adding them to spawned objects: Arrow, AchyCollision,
 * AcheyControillEnamy, EnamyHandCheck and Player. PlayerArrow and EnemyArrow put an arrow two
 * units left of a target and add the collision script to its tip (child 0). Launch then puts a
 * "Spark" child under the tip and hides the tip's first child. It gives the arrow 30 units/s to
 * the right and waits 0.2 s, enough to cover the two units. StopsAtAWall places a collider tagged
 * "tuong" and checks that the arrow stops there.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The older arrow scripts, put on play/'s arrows the way their code expects.</summary>
public class OldArrowTests : GameTest
{
    /// <summary>A player arrow carrying Arrow (in flight), with AchyCollision and an effect on its tip.</summary>
    static GameObject PlayerArrow(Vector3 target)
    {
        GameObject arrow = Object.Instantiate(Controil.instance.arrchypreabfab, target - new Vector3(2, 0, 0), Quaternion.identity);
        arrow.AddComponent<Arrow>().inshot = true;
        return Launch(arrow, arrow.transform.GetChild(0).gameObject.AddComponent<AchyCollision>());
    }

    /// <summary>An enemy arrow with its BallLauncher on, AcheyControillEnamy and an effect on its tip.</summary>
    static GameObject EnemyArrow(Vector3 target)
    {
        GameObject arrow = Object.Instantiate(ManagerEnamy.instance.enamy.GetComponent<EnamyShoot>().preab, target - new Vector3(2, 0, 0), Quaternion.identity);
        // The tip's BoxCollider2D is switched on here so that the tip registers contacts.
        arrow.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        return Launch(arrow, arrow.transform.GetChild(0).gameObject.AddComponent<AcheyControillEnamy>());
    }

    static GameObject Launch(GameObject arrow, Component script)
    {
        new GameObject("Spark").transform.SetParent(script.transform);
        script.transform.GetChild(0).gameObject.SetActive(false);
        // At 30 units/s the two-unit gap is covered in about 0.07 s, well inside the 0.2 s wait.
        arrow.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 0);
        Run("wait 0.2");
        return arrow;
    }

    /// <summary>A wall ("tuong") stops the arrow, which loses its Rigidbody2D, with the wall sound.</summary>
    static GameObject StopsAtAWall(System.Func<Vector3, GameObject> shoot)
    {
        var wall = new GameObject("Wall") { tag = "tuong" };
        wall.transform.position = new Vector3(0, -2, 0);
        wall.AddComponent<BoxCollider2D>();
        GameObject arrow = shoot(wall.transform.position);
        // Stopping at the wall removes the arrow's Rigidbody2D, and the first source of the "wall"
        // sound group plays once.
        Assert.Null(arrow.GetComponent<Rigidbody2D>());
        Assert.Equal(1, SoundManager.Instance.transform.Find("wall").GetChild(0).GetComponent<AudioSource>().playCount);
        return arrow;
    }

    static Vector3 Part(EnamyShoot enemy, string name) => enemy.transform.Find(name).position;

    [Fact]
    public void ArrowFacesItsFlight()
    {
        StartPlaying();
        GameObject arrow = Object.Instantiate(Controil.instance.arrchypreabfab);
        arrow.AddComponent<Arrow>().inshot = true;
        arrow.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 4);
        Run("wait 0.04");
        // Velocity (3, 4) has length 5, so the arrow's forward axis should point along (0.6, 0.8).
        Vector3 facing = arrow.transform.rotation * Vector3.forward;
        Assert.Equal(0.6f, facing.x, 3);
        Assert.Equal(0.8f, facing.y, 3);
    }

    [Fact]
    public void AchyCollisionHurtsEnemiesSticksKillsAndIgnoresTheDead()
    {
        EnamyShoot enemy = FirstEnemy();
        GameObject arrow = PlayerArrow(Part(enemy, "Body"));
        // One body hit leaves 50, and the arrow sticks to Body without a Rigidbody2D.
        Assert.Equal(50, enemy.checkdie);
        Assert.Same(enemy.transform.Find("Body"), arrow.transform.parent);
        Assert.Null(arrow.GetComponent<Rigidbody2D>());
        PlayerArrow(Part(enemy, "H"));
        // A head hit from 50 gives −50, so the head took 100; the enemy dies and its H hinge is
        // switched off.
        Assert.Equal(-50, enemy.checkdie);
        Assert.True(enemy.isdie);
        Assert.False(enemy.transform.Find("H").GetComponent<HingeJoint2D>().enabled);
        // An arrow that hits the dead enemy is stopped (inshot false), takes no hp and adds no
        // score, so the score stays at 1.
        GameObject late = PlayerArrow(Part(enemy, "Body"));
        Assert.False(late.GetComponent<Arrow>().inshot);
        Assert.Equal(-50, enemy.checkdie);
        Assert.Equal(1, Uimanager.score);
        Run("wait 3");
        // The stuck arrow is removed within 3 s.
        Assert.True(arrow == null);
    }

    [Fact]
    public void AchyCollisionStopsAtALaunchedEnemyArrowAndAtAWall()
    {
        StartPlaying();
        GameObject enemyArrow = Object.Instantiate(ManagerEnamy.instance.enamy.GetComponent<EnamyShoot>().preab, new Vector3(0, 5, 0), Quaternion.identity);
        GameObject ch = new GameObject("CH");
        ch.transform.SetParent(enemyArrow.transform);
        ch.transform.localPosition = Vector3.zero;
        // CH is a trigger child on the enemy arrow, and the player arrow has to meet it after the
        // BallLauncher has launched.
        ch.AddComponent<BoxCollider2D>().isTrigger = true;
        Run("wait 0.04");
        enemyArrow.GetComponent<BallLauncher>().target = new Vector2(-3, 0);
        enemyArrow.GetComponent<BallLauncher>().Launch();
        GameObject arrow = PlayerArrow(ch.transform.position);
        // Meeting the launched enemy arrow stops the player arrow dead and ends its flight.
        Assert.Equal(Vector2.zero, arrow.GetComponent<Rigidbody2D>().velocity);
        Assert.False(arrow.GetComponent<Arrow>().inshot);
        GameObject second = StopsAtAWall(PlayerArrow);
        Run("wait 3");
        Assert.True(arrow == null && second == null);
    }

    [Fact]
    public void AchyCollisionHurtsTheRunnerOnceAndKillsItAtZero()
    {
        StartPlaying();
        GameObject runner = Object.Instantiate(ManagerEnamy.instance.enamyMove, new Vector3(12, 0, 0), Quaternion.identity);
        Enmayrun run = runner.GetComponent<Enmayrun>();
        run.checkdie = 100;
        PlayerArrow(runner.transform.Find("Body").position);
        // On the runner both body and head take 50: 100 goes to 50 and then to 0, which scores
        // once.
        Assert.Equal(50, run.checkdie);
        PlayerArrow(runner.transform.Find("Head").position);
        Assert.Equal(0, run.checkdie);
        Assert.Equal(1, Uimanager.score);
    }

    [Fact]
    public void AchyCollisionHealsFromTheHpPropAndBurstsTheKillAllProp()
    {
        StartPlaying();
        Controil.instance.checkdie = 100;
        // At 100 hp CheckHp brings out the Hp prop, and a hit hides it.
        Manageritem.instance.CheckHp(Vector2.zero);
        PlayerArrow(Manageritem.instance.Hp.transform.position);
        Assert.False(Manageritem.instance.Hp.activeSelf);
        Manageritem.instance.ShowItemKillAll(new Vector2(8, 8));
        GameObject prop = GameObject.FindGameObjectsWithTag("dieall").Single();
        PlayerArrow(prop.transform.position);
        Run("wait 1.5");
        // The hit kill-all prop is destroyed within 1.5 s, and rain arrows are in the scene.
        Assert.True(prop == null);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Arrow"), t => t.transform.parent.name == "RainArrow(Clone)");
        Run("wait 6");
        // The heal comes in over time: 100 + 50 = 150 after the 6 s wait.
        Assert.Equal(150, Controil.instance.checkdie);
    }

    [Fact]
    public void AcheyControillEnamyHurtsThePlayerOnceAnArrowKillsAtZeroAndHidesLater()
    {
        StartPlaying();
        Controil player = Controil.instance;
        GameObject arrow = EnemyArrow(player.AllBody[0].transform.position);
        // The first enemy arrow takes 50 from 200, shows the Hp prop and sticks to AllBody[0] with
        // its effect child active.
        Assert.Equal(150, player.checkdie);
        Assert.True(Manageritem.instance.Hp.activeSelf);
        Assert.Same(player.AllBody[0].transform, arrow.transform.parent);
        Assert.True(arrow.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
        // The same arrow is moved onto another part with its collider on again and does no more
        // damage, so each arrow hurts only once.
        arrow.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        arrow.transform.position = player.AllBody[2].transform.position;
        Run("wait 0.1");
        Assert.Equal(150, player.checkdie);
        EnemyArrow(player.AllBody[1].transform.position);
        // The second arrow takes 100 here, so 150 goes to 50.
        Assert.Equal(50, player.checkdie);
        Run("wait 2");
        Assert.Equal(50, Uimanager.instance.sliderHp.value);
        Run("wait 3");
        // About 5 s after the hit the stuck arrow's tip is hidden.
        Assert.False(arrow.transform.GetChild(0).gameObject.activeSelf);
        EnemyArrow(player.AllBody[3].transform.position);
        // The third arrow, from 50 hp, kills the player.
        Assert.True(player.isdie);
    }

    [Fact]
    public void AcheyControillEnamyStopsAtMuitenAndAtAWall()
    {
        StartPlaying();
        // The obstacle has only its name set, no tag; the enemy arrow stops on it with zero
        // velocity and its BallLauncher turned off.
        var muiten = new GameObject("muiten");
        muiten.transform.position = new Vector3(0, 5, 0);
        muiten.AddComponent<BoxCollider2D>();
        GameObject arrow = EnemyArrow(muiten.transform.position);
        Assert.Equal(Vector2.zero, arrow.GetComponent<Rigidbody2D>().velocity);
        Assert.False(arrow.GetComponent<BallLauncher>().enabled);
        StopsAtAWall(EnemyArrow);
    }

    [Fact]
    public void EnamyHandCheckTurnsTheHandSolidOnceTheBodyLeavesIt()
    {
        EnamyShoot enemy = FirstEnemy();
        GameObject hand = enemy.transform.Find("Hand").gameObject;
        hand.AddComponent<EnamyHandCheck>();
        Run("wait 0.04");
        // While the hand overlaps the body its collider stays a trigger; once it is moved 2 units
        // away it becomes solid.
        Assert.True(hand.GetComponent<Collider2D>().isTrigger);
        hand.transform.position += new Vector3(-2, 0, 0);
        Run("wait 0.04");
        Assert.False(hand.GetComponent<Collider2D>().isTrigger);
    }

    [Fact]
    public void PlayerShotDropsTheObjectUnderGravity()
    {
        StartPlaying();
        var thing = new GameObject("Thing");
        Player player = thing.AddComponent<Player>();
        player.Shot();
        // Shot leaves the object at rest, so it simply falls: from y = 0, 9 × 0.5² = 2.25 gives
        // −2.25, inside the band.
        Assert.Equal(Vector2.zero, thing.GetComponent<Rigidbody2D>().velocity);
        Run("wait 0.5");
        Assert.InRange(thing.transform.position.y, -2.4f, -2.1f);
    }
}
