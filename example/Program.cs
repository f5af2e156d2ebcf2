// The example plays the host's part that Unity plays for the game: it builds each scene in code,
// with blank placeholders for art and sound, feeds a typed line of input a frame and prints the
// screen after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Builds each scene as a tree of placeholder objects, then drives the host one typed line at a
/// time; names such as Muzzle and tags such as MainCamera are looked up by the scripts
/// (transform.Find, Camera.main), so they must stay as written.
/// </summary>
public static class Example
{
    /// <summary>
    /// Starts at the scene named by the first argument, or at MainMenu, prints its first screen,
    /// then plays each line read until the input ends.
    /// </summary>
    public static void Main(string[] args)
    {
        // An unknown scene name is reported on the error stream by Host.Load and nothing is built,
        // so the first screen shows an empty scene name.
        Start(args.Length > 0 ? args[0] : "MainMenu");
        Console.Write(Host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(Play(line));
    }

    /// <summary>
    /// Every scene a script can load needs a builder here before Host.Start runs, since Host.Load
    /// only logs a name it cannot find.
    /// </summary>
    public static void Start(string scene)
    {
        Host.scenes["MainMenu"] = () => Menu(false);
        Host.scenes["MainMenuZwei"] = () => Menu(true);
        Host.scenes["Score"] = ScoreTable;
        // The second argument becomes the player's NEXT_STAGE: Stage_1 and MainStage1 lead to
        // Stage_2, and Stage_2 and StageExtrafinal lead to AllClear.
        Host.scenes["Stage_1"] = () => Stage("Stage_1", "Stage_2");
        Host.scenes["Stage_2"] = () => Stage("Stage_2", "AllClear");
        Host.scenes["MainStage1"] = () => Stage("MainStage1", "Stage_2");
        Host.scenes["StageExtrafinal"] = () => Stage("StageExtrafinal", "AllClear");
        Host.scenes["GameClear"] = () => Sprite("GameClear", 0, 0).AddComponent<GameClearManager>();
        Host.scenes["AllClear"] = () => Sprite("AllClear", 0, 0).AddComponent<AllClear>();
        Host.scenes["GameOver"] = GameOverPrompt;
        Host.scenes["GameOverScreen"] = () => Sprite("GameOverScreen", 0, 0).AddComponent<GameOverManager>();
        Host.Start(scene);
    }

    /// <summary>One typed line: buttons and keys held, Horizontal=x, and *N to hold it N frames.</summary>
    public static string Play(string line)
    {
        List<string> held = new List<string>();
        float horizontal = 0;
        int frames = 1;
        // For example, "Jump Horizontal=-1 *5" holds Jump with the axis at -1 for five frames; a
        // malformed number after * or = throws from int.Parse or float.Parse.
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (word.StartsWith("*"))
                frames = int.Parse(word.Substring(1));
            else if (word.StartsWith("Horizontal="))
                horizontal = float.Parse(word.Substring("Horizontal=".Length), CultureInfo.InvariantCulture);
            else
                held.Add(word);
        }
        // The same keys stay held for all N frames, so a button counts as pressed only in the
        // first of them; the same button on two lines in a row is one press.
        for (int i = 0; i < frames; i++)
            Host.Frame(held, horizontal);
        return Host.Screen();
    }

    static GameObject Thing(string name, float x, float y, Transform parent = null)
    {
        GameObject thing = new GameObject(name);
        // The parent is set before localPosition, so x and y become offsets from the parent,
        // scaled by the parent's scale.
        thing.transform.parent = parent;
        thing.transform.localPosition = new Vector3(x, y, 0);
        return thing;
    }

    static GameObject Sprite(string name, float x, float y, Transform parent = null)
    {
        GameObject sprite = Thing(name, x, y, parent);
        // This renderer is what makes the object appear in Host.Screen, with its name and
        // position, while it is enabled.
        sprite.AddComponent<SpriteRenderer>();
        return sprite;
    }

    /// <summary>
    /// Solid boxes on objects without a Rigidbody2D are what bodies land on; trigger boxes only
    /// report overlaps. The tag is always overwritten, to Untagged by default.
    /// </summary>
    static GameObject Box(GameObject thing, float width, float height, bool trigger, string tag = "Untagged")
    {
        Collider2D box = thing.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        thing.tag = tag;
        return thing;
    }

    static AudioSource Sound(GameObject thing, string clip)
    {
        AudioSource sound = thing.AddComponent<AudioSource>();
        // The clip's name is what Host.Screen prints when this source is heard.
        sound.clip = new AudioClip(clip);
        return sound;
    }

    static void Menu(bool zwei)
    {
        string[] entries = zwei ? new[] { "Start", "Load", "Score", "Extra" } : new[] { "Start", "Load", "Score" };
        for (int i = 0; i < entries.Length; i++)
        {
            // Each entry gets a plain sprite and one with a trailing underscore at the same spot;
            // row i sits at y -i.
            Sprite(entries[i], 0, -i);
            Sprite(entries[i] + "_", 0, -i);
        }
        // Sits on the Load row, at y -1.
        Sprite("Load_glay", 0, -1);
        GameObject menu = Thing(zwei ? "MainMenuZwei" : "MainMenuManager", 0, 0);
        MainMenuManager manager = zwei ? menu.AddComponent<MainMenuZwei>() : menu.AddComponent<MainMenuManager>();
        // The clips are set after AddComponent, and the manager's Awake still sees them, because
        // during a build Host.Load defers Awake until the whole scene exists.
        manager.a_Theme = new AudioClip("Theme");
        manager.a_Button = new AudioClip("Button");
    }

    static void ScoreTable()
    {
        // Rows Score1 to Score7 sit at y -1 to -7, and Host.Screen prints each TextMesh as name:
        // text.
        for (int i = 1; i <= 7; i++)
            Thing("Score" + i, 0, -i).AddComponent<TextMesh>();
        Thing("Score", 0, 0).AddComponent<global::Score>();
    }

    /// <summary>The pause and game-over overlay, hidden until its script shows it.</summary>
    static void Overlay(Transform parent)
    {
        foreach (string name in new[] { "Pause_Black", "Resume", "Resume_", "Resume_back", "Quit", "Quit_", "Quit_back" })
            Sprite(name, 0, name.StartsWith("Quit") ? -1 : name == "Pause_Black" ? 0 : 1, parent).GetComponent<SpriteRenderer>().enabled = false;
        Thing("Confirm", 0, -2, parent).AddComponent<MeshRenderer>().enabled = false;
    }

    static void GameOverPrompt()
    {
        Sprite("GameOver", 0, 2).AddComponent<GameOver>();
        // With no parent, the overlay keeps world positions instead of following a camera.
        Overlay(null);
        Sound(Thing("ButtonSE", 0, 0), "Button");
    }

    static GameObject Shot(string name, string tag, FIREBULLET type, float angle, float speed, float size)
    {
        // A square trigger box whose side is size, tagged with the side the shot belongs to.
        GameObject shot = Box(Sprite(name, 0, 0), size, size, true, tag);
        FireBullet bullet = shot.AddComponent<FireBullet>();
        bullet.fireType = type;
        bullet.angle = angle;
        bullet.speed = speed;
        // Host.Prefab takes the shot out of the scene, so Load neither moves, shows nor awakens
        // it; only copies made by Instantiate play, and each copy is awakened as it enters.
        return Host.Prefab(shot);
    }

    /// <summary>
    /// One layout along x, the ground's top at y 0: a pit from 10 to 13 with the trap 3 deep,
    /// the apple at 5, enemies A, B and C at 20, 28 and 36, the boss marker at 32, the goal at 44.
    /// </summary>
    static void Stage(string thisStage, string nextStage)
    {
        // A height of 1 centred at y 0.5 puts the player's feet on the ground's top at y 0.
        GameObject player = Box(Sprite("Player", 0, 0.5f), 0.8f, 1, false, "Player");
        // Falls at 8 × 9.81 ≈ 78.5 units per second squared in this host.
        player.AddComponent<Rigidbody2D>().gravityScale = 8;
        Sound(player, "Jump");
        Animator animator = player.AddComponent<Animator>();
        // Each pair is called by name on the player's components at the end of the frame in which
        // the trigger is set; ATK_Scat passes 3 to ActionFireNum, and Dead passes the scene name
        // to TurnToScene.
        animator.AddEvent("ATK_Shot", "ActionFireOne");
        animator.AddEvent("ATK_Shot", "PlaySoundGun1");
        animator.AddEvent("ATK_Scat", "ActionFireNum", 3);
        animator.AddEvent("ATK_Scat", "PlaySoundGun1");
        animator.AddEvent("ATK_Bomb", "ActionFireLast");
        animator.AddEvent("ATK_Bomb", "PlaySoundGun2");
        animator.AddEvent("Dead", "TurnToScene", "GameOver");
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.THIS_STAGE = thisStage;
        controller.NEXT_STAGE = nextStage;
        // In index order: straight, +30 and -30 degrees at speed 10, then the slower, larger bomb.
        controller.fireObjectList = new[] {
            Shot("Shot", "PlayerArmBullet", FIREBULLET.ANGLE, 0, 10, 0.3f),
            Shot("Shot", "PlayerArmBullet", FIREBULLET.ANGLE, 30, 10, 0.3f),
            Shot("Shot", "PlayerArmBullet", FIREBULLET.ANGLE, -30, 10, 0.3f),
            Shot("Bomb", "PlayerArmBullet", FIREBULLET.ANGLE, 0, 5, 1),
        };
        player.AddComponent<PlayerMain>();
        // ActionFire looks this child up by the name Muzzle, so shots start 0.5 ahead of the
        // body's centre.
        Thing("Muzzle", 0.5f, 0, player.transform);
        // A trigger slightly taller than the solid box, 1.1 against 1.
        Box(Thing("Body", 0, 0, player.transform), 0.8f, 1.1f, true).AddComponent<PlayerBodyCollider>();

        GameObject camera = Thing("Main Camera", 0, 0);
        // Camera.main finds the camera by this tag, and Thing leaves objects Untagged.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // HUD objects are children of the camera, so their positions are offsets from it.
        Thing("HP_Text", -6, 4, camera.transform).AddComponent<TextMesh>();
        Thing("Score_Text", 4, 4, camera.transform).AddComponent<TextMesh>();
        Sprite("hpbar_on", 0, 0, Sprite("hpbar", -4, 3.5f, camera.transform).transform);
        Sound(Thing("PlayerGunSound1", 0, 0), "Gun1");
        Sound(Thing("PlayerGunSound2", 0, 0), "Gun2");
        Sprite("PauseButton", 7, 4, camera.transform).AddComponent<Pause>();
        Overlay(camera.transform);

        // Centre 0 and width 20 cover x -10 to 10; the second ground, with centre 36.5 and width
        // 47, covers 13 to 60, which leaves the pit between them.
        Box(Sprite("Ground", 0, -0.5f), 20, 1, false);
        // Centre -3.5 and height 1 put its top at y -3, across x 10 to 13.
        Box(Sprite("Trap", 11.5f, -3.5f), 3, 1, false, "Trap");
        Box(Sprite("Ground", 36.5f, -0.5f), 47, 1, false);
        Box(Sprite("Apple", 5, 0.5f), 0.5f, 0.5f, true, "Apple").AddComponent<AppleElaser>();
        Enemy<EnemyAMain>("EnemyA", 20, FIREBULLET.ANGLE);
        Enemy<EnemyBMain>("EnemyB", 28, FIREBULLET.HOMING);
        Enemy<EnemyCMain>("EnemyC", 36, FIREBULLET.HOMING_Z);
        Sprite("BackGround", 0, 2).AddComponent<BackGroundManager>();
        AudioSource music = Sound(Thing("Sound", 0, 0), "StageBGM");
        music.loop = true;
        // Looping and played, so the stage music shows on every screen.
        music.Play();
        GameObject boss = Thing("BossBGM", 32, 0);
        // Looping but not played here, so it is not heard until something calls Play.
        Sound(boss, "BossBGM").loop = true;
        boss.AddComponent<BossBGM>();
        Box(Sprite("GoalFlag", 44, 1), 1, 2, true, "GoalFlag");
    }

    /// <summary>
    /// The new() constraint is the one AddComponent&lt;T&gt; requires; T alone sets the enemy's
    /// behaviour script, and the rest of the build is shared.
    /// </summary>
    static void Enemy<T>(string name, float x, FIREBULLET pattern) where T : EnemyMainBase, new()
    {
        GameObject enemy = Box(Sprite(name, x, 0.5f), 0.8f, 1, false);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Animator>().AddEvent("Dead", "Remove");
        enemy.AddComponent<EnemyController>().fireObjectList = new[] {
            Shot(name + "Bullet", "EnemyArmBullet", pattern, pattern == FIREBULLET.HOMING_Z ? 45 : 0, 4, 0.3f),
        };
        enemy.AddComponent<T>();
        Thing("Muzzle", 0.5f, 0, enemy.transform);
        // Tagged EnemyArm, unlike the player's body trigger, which stays Untagged.
        Box(Thing("Body", 0, 0, enemy.transform), 0.8f, 1, true, "EnemyArm").AddComponent<EnemyBodyCollider>();
    }
}
