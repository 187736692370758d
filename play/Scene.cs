// The host's part, as Unity would do it: builds in code the scene the game's scripts expect (only the
// objects, names, tags, references and numbers they use; no art) and loads it into the engine
// stand-in.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build runs inside Engine.LoadScene after the engine state is cleared, and Awake reaches the root
/// objects only once it returns, so every field set here is in place before any script's Awake.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Through Host.ToScreen, with the camera built below at 45 pixels per unit, this point maps to
    /// pixel (325, 247.5): x = 640 + (-3 - 4) * 45 and y = 360 + (0 - 2.5) * 45.
    /// </summary>
    public static readonly Vector3 PlayerPosition = new Vector3(-3, 0, 0);

    /// <summary>Replaces whatever ran before with a freshly built scene.</summary>
    public static void Load() => Engine.LoadScene(Build);

    static void Build()
    {
        // Physics2D is static and LoadScene does not reset gravity, so each build sets it again.
        Physics2D.gravity = new Vector2(0, -18);

        GameObject camera = Obj("Main Camera", null, 4, 2.5f, "MainCamera");
        // Obj leaves z at 0, so the camera is moved to z -10.
        camera.transform.localPosition = new Vector3(4, 2.5f, -10);
        // A size of 8 on the 1280 by 720 screen gives 720 / 16 = 45 pixels per unit, so the view
        // spans about x -10.2 to 18.2 and y -5.5 to 10.5.
        camera.AddComponent<Camera>().orthographicSize = 8;
        camera.AddComponent<AudioListener>();

        GameObject sound = Obj("SoundManager", null, 0, 0);
        foreach (string group in new[] { "Archy", "wall", "hit", "score" })
        {
            GameObject g = Obj(group, sound.transform, 0, 0);
            for (int i = 0; i < 3; i++) Obj(group + i, g.transform, 0, 0).AddComponent<AudioSource>();
        }
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.HP = Obj("HP", sound.transform, 0, 0).AddComponent<AudioSource>();
        soundManager.killAll = Obj("killAll", sound.transform, 0, 0).AddComponent<AudioSource>();
        soundManager.newBest = Obj("newBest", sound.transform, 0, 0).AddComponent<AudioSource>();

        // The player is built once and kept out of the scene as a prefab, so its own scripts never
        // run. Uimanager gets it as makeplayer, and the Instantiate at the end makes the live
        // copy.
        GameObject player = Engine.Prefab(Player());
        BuildUi(player);
        BuildItems();
        BuildEnemies();
        Object.Instantiate(player);
    }

    /// <summary>
    /// Uimanager needs an Animator beside it, because Host.Status reads that Animator's hpl bool to
    /// report the tutorial.
    /// </summary>
    static void BuildUi(GameObject player)
    {
        GameObject ui = Obj("Uimanager", null, 0, 0);
        ui.AddComponent<Animator>();
        Uimanager u = ui.AddComponent<Uimanager>();
        u.btnPlay = Obj("btnPlay", ui.transform, 0, 0);
        u.imgSlider = Obj("imgSlider", ui.transform, 0, 0).AddComponent<Image>();
        u.sliderHp = Obj("sliderHp", ui.transform, 0, 0).AddComponent<Slider>();
        // maxValue must be set before value, because the Slider clamps value to its range. With
        // the default maximum of 1, the value 200 would become 1.
        u.sliderHp.maxValue = 200;
        u.sliderHp.value = 200;
        u.txtScore = Obj("txtScore", ui.transform, 0, 0).AddComponent<Text>();
        for (int i = 0; i < 3; i++) Obj("pop" + i, u.txtScore.transform, 0, 0).SetActive(false);
        u.PaneLost = Obj("PaneLost", ui.transform, 0, 0);
        u.txtDelayScore = Obj("txtDelayScore", u.PaneLost.transform, 0, 0).AddComponent<Text>();
        Obj("counting", u.txtDelayScore.transform, 0, 0).SetActive(false);
        u.txtMaxScore = Obj("txtMaxScore", u.PaneLost.transform, 0, 0).AddComponent<Text>();
        // PaneLost is hidden only after its children are built. Host.Status reports the lost texts
        // only while PaneLost is active.
        u.PaneLost.SetActive(false);
        u.setSound = Obj("setSound", ui.transform, 0, 0);
        Obj("soundOn", u.setSound.transform, 0, 0);
        Obj("soundOff", u.setSound.transform, 0, 0);
        u.positionplayer = Obj("positionplayer", null, PlayerPosition.x, PlayerPosition.y).transform;
        u.makeplayer = player;
    }

    static GameObject Player()
    {
        GameObject root = Obj("Player", null, 0, 0);
        Controil c = root.AddComponent<Controil>();
        c.RoleType = RoleType.Play;
        c.AllBody = new List<GameObject>
        {
            Part("Body", root.transform, 0, 1, 0.6f, 1.2f, "playerbody", BodyType.Body, false),
            Part("Head", root.transform, 0, 1.9f, 0.5f, 0.5f, "playerbody", BodyType.Head, true),
            Part("Hand", root.transform, 0.4f, 1.2f, 0.3f, 0.3f, "playerbody", BodyType.Hand, true),
            Part("Foot", root.transform, 0, 0.2f, 0.5f, 0.4f, "playerbody", BodyType.Foot, true),
        };
        // The bow sits at (0.6, 1.3) from the player root, and taget sits 1 unit along the bow's
        // local x.
        c.parent = Obj("Bow", root.transform, 0.6f, 1.3f).transform;
        c.taget = Obj("taget", c.parent, 1, 0).transform;
        c.parenachy = Obj("parenachy", c.parent, 0, 0).transform;
        c.cung = Obj("cung", c.parent, 0, 0);
        c.cung.AddComponent<EdgeCollider2D>().enabled = false;
        c.ob = Obj("ob", c.parent, 0, 0).transform;
        GameObject gauge = Obj("powerful", root.transform, 0, 2.6f);
        // powerful is a private field of Controil, so it is set by reflection.
        Set(c, "powerful", gauge.transform);
        c.LiDuObj = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            GameObject segment = Obj("LiDu" + i, gauge.transform, i * 0.2f, 0);
            segment.AddComponent<SpriteRenderer>().color = Color.black;
            c.LiDuObj.Add(segment);
        }
        gauge.SetActive(false);
        c.PointCheck = Obj("PointCheck", root.transform, 0, 0).transform;
        c.arrchypreabfab = Engine.Prefab(Arrow("PlayerArrow", false));
        return root;
    }

    /// <summary>A flying arrow: ArrowCtrl and a Rigidbody2D at rest, with a trigger tip tagged "Arrow".</summary>
    static GameObject Arrow(string name, bool tipDisabled)
    {
        GameObject arrow = Obj(name, null, 0, 0);
        Rigidbody2D body = arrow.AddComponent<Rigidbody2D>();
        // A gravity scale of 0 keeps the arrow from falling on its own.
        body.gravityScale = 0;
        ArrowCtrl ctrl = arrow.AddComponent<ArrowCtrl>();
        // The tip is the arrow's only collider, a 0.3 by 0.3 box. tipDisabled is true only for the
        // enemy's arrow; the player's arrow and the rain arrows keep the tip enabled.
        GameObject tip = Obj("Tip", arrow.transform, 0, 0, "Arrow");
        tip.transform.localPosition = new Vector3(0, 0, 0.5f);
        BoxCollider2D box = tip.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.3f, 0.3f);
        box.isTrigger = true;
        box.enabled = !tipDisabled;
        GameObject effect = Obj("Effect", arrow.transform, 0, 0);
        effect.SetActive(false);
        Set(ctrl, "Rigidbody2D", body);
        Set(ctrl, "EffectList", new List<GameObject> { effect });
        return arrow;
    }

    /// <summary>
    /// Each part gets its tag, an OnRoleCollider with the given BodyType and a kinematic
    /// Rigidbody2D. It also gets a w by h box that is a trigger exactly when hinge is set, and in
    /// that case a disabled HingeJoint2D.
    /// </summary>
    static GameObject Part(string name, Transform parent, float x, float y, float w, float h, string tag, BodyType type, bool hinge)
    {
        GameObject part = Obj(name, parent, x, y, tag);
        part.AddComponent<OnRoleCollider>().BodyType = type;
        part.AddComponent<Rigidbody2D>().isKinematic = true;
        BoxCollider2D box = part.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = hinge;
        if (hinge) part.AddComponent<HingeJoint2D>().enabled = false;
        return part;
    }

    static void BuildEnemies()
    {
        GameObject manager = Obj("ManagerEnamy", null, 0, 0);
        ManagerEnamy m = manager.AddComponent<ManagerEnamy>();
        // The manager sits at the origin, so these local points are also world points. All six are
        // in view; for example, (15.5, 3.5) maps to pixel x 640 + 11.5 * 45 = 1157.5.
        float[,] points = { { 7, 3 }, { 9.5f, 5 }, { 12, 2.5f }, { 14, 6 }, { 8, 6.5f }, { 15.5f, 3.5f } };
        for (int i = 0; i < points.GetLength(0); i++) Obj("Spawn" + i, manager.transform, points[i, 0], points[i, 1]);
        m.enamy = Engine.Prefab(Enemy());
        m.enamyMove = Engine.Prefab(Runner());
        m.enamyMovePosition = Obj("enamyMovePosition", null, 16, 0).transform;
    }

    static GameObject Enemy()
    {
        // Host.Status searches for this destroid tag. An Enemy counts as present while its
        // EnamyShoot has isdie false.
        GameObject root = Obj("Enemy", null, 0, 0, "destroid");
        root.AddComponent<Animator>().enabled = false;
        EnamyShoot e = root.AddComponent<EnamyShoot>();
        e.RoleType = RoleType.Enemy;
        e.recoveryRate = 120;
        e.AllBody = new List<GameObject>
        {
            Part("Body", root.transform, 0, 0.8f, 0.6f, 1.2f, "enamybody", BodyType.Body, false),
            Part("H", root.transform, 0, 1.7f, 0.5f, 0.5f, "enamybody", BodyType.Head, true),
            Part("Hand", root.transform, -0.4f, 1.1f, 0.3f, 0.3f, "enamybody", BodyType.Hand, true),
            Part("Foot", root.transform, 0, 0.1f, 0.5f, 0.3f, "enamybody", BodyType.Foot, true),
        };
        GameObject arm = Obj("Arm", root.transform, -0.3f, 1.2f);
        e.parent = arm;
        e.archy = Obj("ArrowPoint", arm.transform, 0, 0);
        e.archy.SetActive(false);
        e.cung = Obj("cung", arm.transform, 0, 0);
        e.cung.AddComponent<EdgeCollider2D>().enabled = false;
        GameObject top = Obj("Top", e.cung.transform, 0, 0.6f), bottom = Obj("Bottom", e.cung.transform, 0, -0.6f);
        e.tagetkeocung = Obj("tagetkeocung", arm.transform, 0.235f, 0.026f).transform;
        e.groud = Obj("groud", root.transform, 0, -0.2f);
        e.showarchy = Obj("showarchy", root.transform, 0, 0);
        // Canhcung gets its LineRenderer and three points: Top as tagetdich, tagetkeocung as taget
        // and Bottom as taget2. Top and Bottom sit 0.6 above and below cung.
        Canhcung line = e.showarchy.AddComponent<Canhcung>();
        line.lineRenderer = e.showarchy.AddComponent<LineRenderer>();
        line.tagetdich = top;
        line.taget = e.tagetkeocung.gameObject;
        line.taget2 = bottom;
        Obj("Canvas", root.transform, 0, 2.3f);
        // BallLauncher is added before the arrow becomes a prefab, so every copy carries it,
        // driving that copy's own Rigidbody2D.
        GameObject arrow = Arrow("EnemyArrow", true);
        arrow.AddComponent<BallLauncher>().ball = arrow.GetComponent<Rigidbody2D>();
        e.preab = Engine.Prefab(arrow);
        return root;
    }

    static GameObject Runner()
    {
        GameObject root = Obj("EnemyRun", null, 0, 0, "destroid");
        Enmayrun r = root.AddComponent<Enmayrun>();
        r.RoleType = RoleType.Enemy;
        r.speed = -2;
        r.amin = root.AddComponent<Animator>();
        root.AddComponent<EnamyrunAcyack>().instanceefct = Engine.Prefab(Obj("HitEffect", null, 0, 0));
        // With the 0.8 offset, the solid root box spans y 0 to 1.6. The body and head boxes are
        // triggers.
        root.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 1.6f);
        root.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.8f);
        Part("Body", root.transform, 0, 0.8f, 0.6f, 1.2f, "enamurun", BodyType.Body, true);
        Part("Head", root.transform, 0, 1.8f, 0.5f, 0.5f, "enamurun", BodyType.Head, true);
        // Axe shares the Arrow tag with the arrow tips and has a 0.3 by 0.3 trigger box.
        GameObject axe = Obj("Arrow", root.transform, -0.6f, 1.2f);
        Set(axe.AddComponent<ArrowCtrl>(), "EffectList", new List<GameObject>());
        r.ax = Obj("Axe", axe.transform, 0, 0, "Arrow");
        BoxCollider2D edge = r.ax.AddComponent<BoxCollider2D>();
        edge.size = new Vector2(0.3f, 0.3f);
        edge.isTrigger = true;
        return root;
    }

    static void BuildItems()
    {
        GameObject manager = Obj("Manageritem", null, 0, 0);
        Manageritem m = manager.AddComponent<Manageritem>();
        GameObject heal = Obj("PaticalHp", null, 0, 0);
        // The heal effect becomes a prefab only after Hp exists, and Hp's FlyflowSin holds it.
        heal.AddComponent<PaticalHp>().speed = 6;
        heal.AddComponent<ParticleSystem>();
        Obj("Burst", heal.transform, 0, 0).SetActive(false);
        // Hp stays in the scene rather than becoming a prefab. It starts at (16, 5), which maps to
        // pixel x 640 + 12 * 45 = 1180, near the right edge of the view.
        m.Hp = Prop("Hp", "hp", PropType.HP, 16, 5);
        m.Hp.GetComponent<FlyflowSin>().hpPaticcal = Engine.Prefab(heal);
        m.killall = Prop("killall", "dieall", PropType.ArrowRain, 0, 0);
        Obj("Icon", m.killall.transform, 0, 0);
        Obj("Glow", m.killall.transform, 0, 0);
        GameObject burst = Obj("Paticcalldieall", m.killall.transform, 0, 0);
        burst.AddComponent<Paticcalldieall>();
        burst.SetActive(false);
        m.killall.SetActive(false);
        // p1 and p2 sit at y 12, above the view: pixel y is 360 + 9.5 * 45 = 787.5, past the
        // 720-pixel screen.
        m.p1 = Obj("p1", null, 3, 12).transform;
        m.p2 = Obj("p2", null, 14, 12).transform;
        m.archy = Engine.Prefab(Arrow("RainArrow", false));
        m.achybow = Engine.Prefab(Obj("achybow", null, 0, 0));
    }

    /// <summary>
    /// A pickup has its tag, a FlyflowSin with MoveSpeed -3, an OnPropCollider of the given type
    /// and a 0.8 by 0.8 trigger box.
    /// </summary>
    static GameObject Prop(string name, string tag, PropType type, float x, float y)
    {
        GameObject prop = Obj(name, null, x, y, tag);
        FlyflowSin fly = prop.AddComponent<FlyflowSin>();
        fly.MoveSpeed = -3;
        prop.AddComponent<OnPropCollider>().BodyType = type;
        BoxCollider2D box = prop.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.8f, 0.8f);
        box.isTrigger = true;
        return prop;
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are offsets from the parent, or world
    /// points for a root. z is always 0.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x, float y, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>Sets a [SerializeField] private field, as Unity's scene loading does.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
