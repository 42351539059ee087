// Builds the level in code, as a Unity scene would hold it, from the scripts and their inspector values.
using UnityEngine;

public class Level
{
    /// <summary>
    /// The floors and the Wall go on GroundLayer and the enemy on EnemyLayer, which the hero gets
    /// below as the masks 1 &lt;&lt; 8 = 256 and 1 &lt;&lt; 9 = 512.
    /// </summary>
    public const int GroundLayer = 8, EnemyLayer = 9;

    public Aquila hero;
    public Enemy enemy;
    public MusicEffect music;
    public Transform camera;

    // Left to right: the enemy between two EnemyWalls, the pickup, the hero, a gap over the Fall
    // trigger, the Wall, on two floors.
    public static Level Build()
    {
        // Empties the scene and sets the time back to 0, so each new Level starts alone.
        Engine.Clear();
        var level = new Level();
        // Boxes are placed by their centre: this floor spans x −16 to 0 and the next spans 1 to 5,
        // both topped at y 0, which leaves a gap from 0 to 1 with the Wall standing on x 1 to 2.
        Box("Floor", "Floor", -8, -0.5f, 16, 1).layer = GroundLayer;
        Box("Floor", "Floor", 3, -0.5f, 4, 1).layer = GroundLayer;
        Box("Wall", "Wall", 1.5f, 3, 1, 6).layer = GroundLayer;
        // As a trigger under the gap, at x −1 to 2 and y −6 to −4, it sends OnTriggerEnter2D but
        // stops nothing.
        Box("Fall", "Fall", 0.5f, -5, 3, 2).GetComponent<BoxCollider2D>().isTrigger = true;
        // The pickup shares its tag with the thrown prefab, but only the pickup is in the scene,
        // so a lookup by tag finds it alone.
        Box("Pickup", "Boomerang", -3.5f, 0.25f, 0.5f, 0.5f).AddComponent<DestroyOnContact>();
        foreach (float x in new[] { -13f, -5f })
        {
            // A frozen body: the enemy turns at it; the hero walks through and boomerangs fly over.
            Box("EnemyWall", "EnemyWall", x, 0.25f, 0.2f, 0.5f).AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
        }

        var musicObject = new GameObject("Music");
        level.music = musicObject.AddComponent<MusicEffect>();
        level.music.levMusic = musicObject.AddComponent<AudioSource>();
        level.music.levMusic.clip = new AudioClip();
        level.music.death = musicObject.AddComponent<AudioSource>();
        level.music.death.clip = new AudioClip();

        // This is kept out of the scene, so its script runs only in copies made by Instantiate; a
        // sec of 0.5 is 25 frames at 0.02 s.
        var explosion = new GameObject("Explosion", false);
        explosion.AddComponent<AudioSource>();
        var blast = explosion.AddComponent<Explosion>();
        blast.sec = 0.5f;
        blast.exp = new AudioClip();

        // A 1 by 1 box centred at y 0.5 rests on the floor top at 0, between the EnemyWalls at −13
        // and −5.
        var enemyObject = Box("Enemy", "Enemy", -9, 0.5f, 1, 1);
        enemyObject.layer = EnemyLayer;
        enemyObject.AddComponent<Rigidbody2D>();
        enemyObject.AddComponent<Animator>();
        enemyObject.AddComponent<SpriteRenderer>();
        enemyObject.AddComponent<AudioSource>();
        var enemy = level.enemy = enemyObject.AddComponent<Enemy>();
        enemy.speed = 2;
        enemy.dirX = 1;
        enemy.hit = new AudioClip();
        enemy.expl = explosion;
        // A point at the enemy's own centre, where the tests expect the explosion to appear.
        enemy.pref = Child(enemyObject, 0, 0);

        // The thrown boomerang's prefab, also kept out of the scene; with gravityScale 0 a copy
        // gets no gravity in flight.
        var thrown = Box("Boomerang", "Boomerang", 0, 0, 0.4f, 0.2f, false);
        thrown.AddComponent<Rigidbody2D>().gravityScale = 0;
        thrown.AddComponent<Boomerang>();

        // A height of 1.6 centred at 0.8 puts the hero's feet on the floor top at 0.
        var heroObject = Box("Aquila", "Player", -2, 0.8f, 0.8f, 1.6f);
        heroObject.AddComponent<Rigidbody2D>();
        heroObject.AddComponent<Animator>();
        heroObject.AddComponent<AudioSource>();
        var hero = level.hero = heroObject.AddComponent<Aquila>();
        hero.health = 3;
        hero.Ground = 1 << GroundLayer;
        hero.enemyLayers = 1 << EnemyLayer;
        hero.attackPoint = Child(heroObject, 0.6f, 0);
        hero.wallGrabPoint = Child(heroObject, 0.5f, 0.5f);
        hero.boomer = Child(heroObject, 0.7f, 0.2f);
        hero.boomerang = thrown;
        hero.musicEffect = level.music;
        hero.hit = new AudioClip();

        var cameraObject = new GameObject("Camera") { tag = "MainCamera" };
        cameraObject.transform.position = new Vector3(-2, 0.8f, -10);
        cameraObject.AddComponent<CameraFollow>();
        level.camera = cameraObject.transform;

        return level;
    }

    // Runs frames with these keys held, as the host does.
    public static void Play(int frames, params KeyCode[] keys)
    {
        // Each frame adds 0.02 s with the same keys held, so GetKeyDown is true at most in the
        // first frame, and not even there if the previous call held that key too.
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(keys);
        }
    }

    static GameObject Box(string name, string tag, float x, float y, float width, float height, bool inScene = true)
    {
        var box = new GameObject(name, inScene) { tag = tag };
        box.transform.position = new Vector3(x, y);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }

    /// <summary>
    /// A bare point under the parent with no collider, used only to mark a position.
    /// </summary>
    static Transform Child(GameObject parent, float x, float y)
    {
        var child = new GameObject(parent.name + " point").transform;
        child.parent = parent.transform;
        child.localPosition = new Vector3(x, y);
        return child;
    }
}
