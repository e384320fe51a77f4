/*
 * Builds the race scene in code before the first frame. Load creates the objects the scripts look
 * up, adds their components and wires the fields between them, using small helpers that each
 * return their object so calls can nest. Fill uses reflection to give still-empty public fields of
 * one type a placeholder named after the field. Segment builds the road pieces that Fill hands to
 * RoadManager.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The race scene, built in code as a Unity scene file would hold it: the objects the scripts look
/// up by name, path or tag, their components, and the fields the inspector would set. There is no
/// art: every model, texture and sound is a blank placeholder.
/// </summary>
public static class GameScene
{
    // One road segment of a group.
    static readonly float SegmentLength = RoadManager.RoadOffset / RoadManager.ROAD_SINGLE_NUM;

    /// <summary>
    /// Components are added as the object is created. With a parent, the object is attached through
    /// transform.parent; otherwise it stays at the scene root.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    /// <summary>
    /// For a root object the local position is also its world position.
    /// </summary>
    static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The center is raised by half the height so the box stands on the object's origin. For
    /// example, Box(player, 1.06f, 1, 2.2f) gives a center of (0, 0.5, 0), spanning y 0 to 1.
    /// </summary>
    static BoxCollider Box(GameObject go, float x, float y, float z)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.center = new Vector3(0, y / 2, 0);
        return box;
    }

    /// <summary>
    /// Gives each public field of type T that is still empty a new placeholder, as the inspector would.
    /// </summary>
    static void Fill<T>(object owner, Func<string, T> make)
    {
        // Only fields whose declared type is exactly T match, so an array such as AudioClip[] or a
        // field of a subclass type is skipped. A field that is already set keeps its value.
        foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.FieldType == typeof(T) && f.GetValue(owner) == null)
            {
                f.SetValue(owner, make(f.Name));
            }
        }
    }

    /// <summary>
    /// Used by Fill as the maker for RoadManager's GameObject fields, so each empty field gets its
    /// own segment named after it.
    /// </summary>
    static GameObject Segment(string name)
    {
        GameObject road = Host.Prefab(Make(name, null, typeof(SmoothMove)));
        // RoadManager turns each segment 180 degrees, so "end" lands one segment ahead in z.
        At(Make("end", road), 0, 0, -SegmentLength);
        return road;
    }

    /// <summary>
    /// References are wired in the same pass, so each object is made before the fields that point
    /// to it, such as the camera for ParkedCar and Log.
    /// </summary>
    public static void Load()
    {
        GameObject player = Make("Player", null, typeof(Player), typeof(Controller), typeof(CarEffects));
        player.tag = "Player";
        Box(player, 1.06f, 1, 2.2f);
        Make("shade", player);
        Make("car", player);
        GameObject carE = Make("carE", player);
        foreach (string line in new[] { "line01", "line02", "line03" })
        {
            Make(line, carE, typeof(Renderer), typeof(TextureMove)).GetComponent<TextureMove>().isFix = true;
        }

        GameObject playCars = Make("PlayCars");
        for (int i = 1; i <= 3; i++)
        {
            GameObject car = Make("car", Make("car" + i, playCars));
            foreach (string part in new[] { "Surface", "line01", "line02", "line03" })
            {
                Make(part, car, typeof(Renderer));
            }
        }

        GameObject camera = At(Make("Main Camera", null, typeof(Camera), typeof(ReadyCameraFollow), typeof(ObjectFollow)), 0, 4, -8);
        ReadyCameraFollow ready = camera.GetComponent<ReadyCameraFollow>();
        ready.fadeTexture = new Texture2D();
        // Poses come in start and target pairs, and GameReadyPanel picks show Random.Range(1, 4 /
        // 2 + 1), that is 1 or 2. Both targets equal the camera's starting position (0, 4, -8).
        ready.showPoses = new Transform[]
        {
            At(Make("show1_start"), 6, 2, 12).transform, At(Make("show1_target"), 0, 4, -8).transform,
            At(Make("show2_start"), -6, 8, -20).transform, At(Make("show2_target"), 0, 4, -8).transform,
        };
        for (int i = 1; i <= 4; i++)
        {
            Make("Plane0" + i, camera);
        }

        RoadManager roads = Make("RoadManager", null, typeof(RoadManager)).GetComponent<RoadManager>();
        // These are set before Fill so they keep their own objects; Fill gives segments only to
        // the fields still null.
        roads.A_Road1 = Make("A_Road1");
        roads.A_Road4 = Make("A_Road4");
        Fill(roads, Segment);

        GameObject sparks = Host.Prefab(Make("sparks", null, typeof(ParticleSystem)));
        Transform tire = Host.Prefab(Make("tire", null, typeof(TireTransform))).transform;
        GameObject enemy = Make("Enemy", null, typeof(EnemyManager));
        EnemyManager traffic = enemy.GetComponent<EnemyManager>();
        string[,] cars = { { "che1", "saiche1" }, { "che2", "pika1" }, { "che3", "paoche1" }, { "che4", "kache1" }, { "che5", "chanche1" }, { "che6", "paoche2" } };
        int[] ids = { 1, 2, 5, 3, 4, 6 };
        // ids maps che1..che6 to IDs 1, 2, 5, 3, 4, 6. None is 100, so EnemyManager recycles all
        // six, and only che6 is the AI car. The start z is firstDis + spacing * i, which with the
        // defaults 250 and 45 runs from 250 to 475.
        for (int i = 0; i < ids.Length; i++)
        {
            // Ahead of the player on the road, clear of its car, until EnemyManager.Reset places it.
            GameObject car = At(Make(cars[i, 0], enemy, typeof(TriggerCheck), typeof(EnemyAI), typeof(Move)), 0, 0, traffic.firstDis + traffic.spacing * i);
            car.tag = "Enemy";
            Box(car, 1.2f, 1, 2.6f);
            Make(cars[i, 1], car, typeof(Animation));
            car.GetComponent<TriggerCheck>().triggerSparks = sparks;
            car.GetComponent<TriggerCheck>().Tire1 = tire;
            car.GetComponent<EnemyAI>().ID = ids[i];
            car.GetComponent<EnemyAI>().isAI = i == ids.Length - 1;
        }

        // The plane starts 100 units behind the origin and 10 up, with the player as its target.
        // Its effect children start hidden.
        GameObject plane = At(Make("Plane", null, typeof(PlaneMove), typeof(AudioSource), typeof(SplineController)), 0, 10, -100);
        Box(plane, 6, 3, 6);
        PlaneMove planeMove = plane.GetComponent<PlaneMove>();
        planeMove.target = player;
        planeMove.group1 = Hidden(Make("group1", plane, typeof(Animation)));
        planeMove.smoke = Hidden(Make("smoke", plane));
        planeMove.explosion15 = Hidden(Make("explosion15", plane));
        planeMove.planebombsmoke = Hidden(Make("planebombsmoke", plane));
        planeMove.coinPlane = Host.Prefab(Make("coinPlane", null, typeof(PowerupMegnet)));
        planeMove.coinPlane2 = Host.Prefab(Make("coinPlane2", null, typeof(PowerupMegnet)));
        GameObject spline = Make("Spline");
        // Nodes are made from node3 down to node0, but SplineController sorts the children before
        // use, so creation order does not set the path. They zigzag: node0 (-3, 6, 20), node1 (3,
        // 6, 30), node2 (-3, 6, 40), node3 (3, 6, 50).
        for (int i = 3; i >= 0; i--)
        {
            At(Make("node" + i, spline), i % 2 == 0 ? -3 : 3, 6, 20 + 10 * i);
        }
        plane.GetComponent<SplineController>().SplineRoot = spline;
        Make("Warning", null, typeof(SpriteRenderer), typeof(PlaneWarning));

        SoundsManager sounds = Make("SoundsManager", null, typeof(AudioSource), typeof(SoundsManager)).GetComponent<SoundsManager>();
        // Each empty AudioClip field gets a clip named after it. haha is an array, which Fill
        // skips, so its six clips, haha0 to haha5, are made below.
        Fill(sounds, name => new AudioClip { name = name });
        sounds.haha = new AudioClip[6];
        for (int i = 0; i < sounds.haha.Length; i++)
        {
            sounds.haha[i] = new AudioClip { name = "haha" + i };
        }

        MainGameUI ui = Make("MainGameUI", null, typeof(MainGameUI)).GetComponent<MainGameUI>();
        // GamePanel starts hidden; MainGameUI.GameStart switches it off and on so
        // GamePanel.OnEnable runs.
        ui.gamePanel = Hidden(Make("GamePanel", ui.gameObject, typeof(GamePanel)));
        GamePanel panel = ui.gamePanel.GetComponent<GamePanel>();
        // Each empty UILabel field becomes a child label named after the field. oil is a
        // UIFilledSprite, a different type, so it is set on its own.
        Fill(panel, name => Make(name, ui.gamePanel, typeof(UILabel)).GetComponent<UILabel>());
        panel.oil = Make("oil", ui.gamePanel, typeof(UIFilledSprite)).GetComponent<UIFilledSprite>();
        ui.buyLifePanel = Hidden(Make("BuyLifePanel", ui.gameObject));
        player.GetComponent<Player>().readyPanel = Make("GameReadyPanel", null, typeof(GameReadyPanel)).GetComponent<GameReadyPanel>();

        GameObject item = Host.Prefab(Make("powerup", null, typeof(PowerUpMove)));
        Box(item, 1, 1, 1);
        // With one item, ItemManager's Random.Range(0, items.Length) always yields 0, so ItemId
        // becomes 1.
        Make("ItemManager", null, typeof(ItemManager)).GetComponent<ItemManager>().items = new[] { item };

        CoinInit coins = Make("CoinInit", null, typeof(CoinInit)).GetComponent<CoinInit>();
        coins.rows = new GameObject[3];
        // Three rows of five coins 3 units apart, at local z 0 to 12. CoinInit.ResetPosition(row)
        // reads rows[row - 1], so row numbers run from 1 to 3.
        for (int i = 0; i < 3; i++)
        {
            coins.rows[i] = Make("coins" + (i + 1), coins.gameObject);
            for (int j = 0; j < 5; j++)
            {
                At(Make("coin", coins.rows[i], typeof(PowerupMegnet)), 0, 0, 3 * j);
            }
        }

        GameObject jiasu = Make("JiasuManager", null, typeof(JiasuManager));
        jiasu.GetComponent<JiasuManager>().effect = Hidden(Make("effect", jiasu));

        GameObject parked = At(Make("ParkedCar", null, typeof(ControlCameraGuang)), 6, 0, 2);
        parked.GetComponent<ControlCameraGuang>().targetCamera = camera;
        Hidden(Make("Point_L", parked));
        Hidden(Make("Point_R", parked));

        BombPointManager bombs = Make("BombPointManager", null, typeof(BombPointManager)).GetComponent<BombPointManager>();
        // The point and the missile wait hidden until BombPointManager shows them for a round. The
        // bomb is a prefab that it copies onto the player's track; the tags let colliders tell the
        // three apart.
        bombs.point = Hidden(Make("point", null, typeof(PointTrigger)));
        bombs.point.tag = "point";
        Box(bombs.point, 2, 1, 2);
        Hidden(Make("explosion12", bombs.point));
        Make("point1", bombs.point);
        GameObject missile = Hidden(Make("missile", null, typeof(Renderer), typeof(ProjectileTest)));
        missile.tag = "enemybomb";
        Box(missile, 1, 1, 1);
        Make("virtical11", missile);
        Make("daodanT", missile);
        bombs.missile = missile.GetComponent<ProjectileTest>();
        bombs.bomb = Host.Prefab(Make("bomb", null, typeof(PlaneBombMove)));
        bombs.bomb.tag = "mybomb";
        bombs.bomb.GetComponent<PlaneBombMove>().speed = 150;
        Box(bombs.bomb, 1, 1, 1);

        At(Make("Log", null, typeof(ShowLog)), 0.5f, 0.5f, 0).GetComponent<ShowLog>().uicamera = camera.GetComponent<Camera>();
    }
}
