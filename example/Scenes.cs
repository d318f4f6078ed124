/*
 * Builds each playable scene in code: it creates GameObjects, adds the game's components, and
 * fills their public fields, and private ones through reflection. Build dispatches to Forest, Boss
 * or Ending. These share helpers for the player, camera, HUD, pause menu and sound bank, and they
 * make templates through Engine.Prefab, so a template stays out of the running scene and is only
 * cloned. Make underlies nearly every object, setting name, tag, layer, parent and local position.
 * Bosses name "ending" as their next scene, which Build also answers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

// Builds the game's scenes in code from the project's classes; art is blank placeholders.
public static class Scenes
{
    /// <summary>
    /// Layer numbers for GameObject.layer. Masks are built from them by shifting, e.g. 1 &lt;&lt;
    /// PlayerLayer = 256.
    /// </summary>
    public const int PlayerLayer = 8, GroundLayer = 9, EnemyLayer = 10;

    // The scene named, built into the running scene; false when there is no such scene.
    public static bool Build(string name)
    {
        // Names must match exactly; on false, Program prints its own error and exits.
        switch (name)
        {
            case "forest": Forest(); return true;
            case "boss": Boss(); return true;
            case "ending": Ending(); return true;
            default: return false;
        }
    }

    // The forest stage, left to right: souls on the walk-in, slow trap, wall, platform, hazard, the five enemies
    // in their pens, the falling platforms and the stage flag.
    static void Forest()
    {
        // The floor spans x -20 to 320 with its top at y 0.
        Solid("Floor", "BasePlatform", 150, -1, 340, 2);
        Solid("LeftWall", "Wall", -6, 10, 1, 20);
        // A capsule 2 tall, centred at y 1, puts the player's feet on the floor top at y 0.
        GameObject player = PlayerRig(-2, 1);
        // The camera sits at the rig's origin; the tracker, with drag 0.1 on both axes, moves the
        // rig.
        GameObject rig = Make("CameraRig", 5.1f, 1.5f);
        var tracker = rig.AddComponent<Player_Cam_tracker>();
        tracker.Drag_X = tracker.Drag_Y = 0.1f;
        SceneCamera(rig.transform);
        // Each soul gets its own fresh prefab. The rename drops the (Clone) suffix that
        // Instantiate adds, so status lists them as Soul at x 8 to 12.
        for (int i = 0; i < 5; i++)
            Instantiate(SoulPrefab(), 8 + i, 0.5f).name = "Soul";
        Trigger("SlowTrap", "SlowTrap", 30, 1, 4, 2);
        // Spans y 2.5 to 12, leaving a 2.5-unit gap above the floor, wider than the player's
        // 2-unit capsule.
        Solid("SlideWall", "Wall", 40, 7.25f, 1, 9.5f);
        Solid("Platform", "Platform", 52, 2.75f, 6, 0.5f);
        // The thorns carry the Enemy tag and Collider_Reset but have no AI.
        Trigger("Thorns", "Enemy", 62, 0.5f, 2, 1).AddComponent<Collider_Reset>();
        // Each pen wall rises from y 0 to 1.5. Each ground enemy below stands 7 units from the
        // wall on either side, e.g. x 75 between 68 and 82.
        foreach (float x in new float[] { 68, 82, 96, 110, 124 })
            Solid("PenWall", "Wall", x, 0.75f, 1, 1.5f);

        var forest = Enemy<Ground_Enemy_AI_Forest>("ForestEnemy", 75, 0.5f, 3);
        var jumper = Enemy<Jumper_Enemy_Forest>("Jumper", 89, 0.5f, 3);
        var roller = Enemy<Roller_Enemy_AI_Forest>("Roller", 103, 0.5f, 3);
        // Overrides the 5 that Enemy sets for every kind.
        roller.AggroMoveSpeed = 12;
        var shooter = Enemy<Shooting_Enemy_Forest_AI>("Shooter", 117, 0.5f, 3);
        shooter.Projectile = ShotPrefab();
        shooter.Particle_Counter = Particle();
        shooter.Shoot_Cooldown_Store = 1.5f;
        var flyer = Enemy<Air_Enemy_AI>("Flyer", 131, 3, 2);
        // The flyer gets a Ground_Collider that starts disabled, and uses its damager circle as
        // Enemy_Collider.
        flyer.Ground_Collider = flyer.gameObject.AddComponent<BoxCollider2D>();
        flyer.Ground_Collider.enabled = false;
        flyer.Enemy_Collider = flyer.Damager;
        flyer.leftright_Timer_Store = 1;
        flyer.updown_timer_store = 0.5f;
        // A mask, not a layer number: 1 << 8 = 256.
        flyer.PlayerLayer = 1 << PlayerLayer;
        // Zero gravity overrides the 3 that Enemy gives, so gravity alone does not pull the flyer
        // down from y 3.
        flyer.GetComponent<Rigidbody2D>().gravityScale = 0;
        flyer.gameObject.AddComponent<Collider_Ignore_Walls>();

        // The controller sits at x 140 as its own root; the platforms it lists are separate roots,
        // not its children.
        var falling = Make("FallingPlatforms", 140, 0).AddComponent<FallingPlatform>();
        falling.Enemies = new List<GameObject> { jumper.gameObject, roller.gameObject, shooter.gameObject };
        falling.platform = new List<GameObject>();
        // At x 138 and 144, the 4-wide platforms span x 136 to 146 with tops at y 3. The kinematic
        // body is not pulled by gravity, and it makes status list each platform by position.
        foreach (float x in new float[] { 138, 144 })
        {
            GameObject p = Solid("FallingPlatform", "Platform", x, 2.75f, 4, 0.5f);
            p.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            falling.platform.Add(p);
        }

        // A trigger at x 155 spanning y 0 to 20.
        GameObject flag = Trigger("StageFlag", "StageFlag", 155, 10, 1, 20);
        flag.AddComponent<HandState_Behaviour>();
        // ClampWithinCamera makes status list the marker's position.
        Make("FlagMarker", 0, 0).AddComponent<ClampWithinCamera>().Target = flag;
        SoulSlider();
        PauseMenu();
        SoundBank();
        // Both overlays are prefabs, kept out of the running scene.
        var transition = OnCanvas("Transition").AddComponent<Transition_In>();
        transition.TransitionIn = Overlay("FadeIn");
        transition.TransitionOut = Overlay("FadeOut");
    }

    // The boss arena, centred on the still camera, walled just past the view's edges; the bosses
    // wait on the two platforms.
    static void Boss()
    {
        // Floor top at y -4; the walls at x ±12.5 run from y -4 to 14.
        Solid("Floor", "BasePlatform", 0, -5, 40, 2);
        Solid("LeftWall", "Wall", -12.5f, 5, 1, 18);
        Solid("RightWall", "Wall", 12.5f, 5, 1, 18);
        // Platform tops at y -0.75.
        Solid("Platform", "Platform", -5, -1, 4, 0.5f);
        Solid("Platform", "Platform", 5, -1, 4, 0.5f);
        // With no rig, the camera is a root object at the origin.
        SceneCamera(null);
        // Feet at y -4, resting on the floor top.
        PlayerRig(-11, -3);
        SoulSlider();
        PauseMenu();
        SoundBank();
        var transition = OnCanvas("Transition").AddComponent<Transition_Boss>();
        transition.TransitionIn = Overlay("BossFadeIn");
        // Each boss's radius-1 circle, centred at y 0.25, has its bottom at -0.75: the top of the
        // platform below it at x ±5.
        transition.Bosses = new[] { BossObject(-5), BossObject(5) };
    }

    // The ending: two clips, each with its line of dialogue typed out.
    static void Ending()
    {
        // canvas gives the object a RectTransform, and the dialogue Text below is a child made the
        // same way.
        var ending = Make("Ending", 0, 0, canvas: true).AddComponent<End_Behaviour>();
        ending.Player = ending.gameObject.AddComponent<VideoPlayer>();
        ending.Scenes = new[] { new VideoClip("Ending1", 8), new VideoClip("Ending2", 6) };
        ending.Dialogue = new[] { "The forest is quiet again.", "The hand rests at last." };
        ending.DialogueText = Make("Dialogue", 0, 0, ending.transform, canvas: true).AddComponent<Text>();
    }

    // The player with its sensors, colliders and prefabs.
    public static GameObject PlayerRig(float x, float y)
    {
        // Name and tag are both Player: Program finds it by name, and HandState_Behaviour checks
        // the tag.
        GameObject player = Make("Player", x, y, tag: "Player", layer: PlayerLayer);
        var rb = player.AddComponent<Rigidbody2D>();
        // Gravity 10, against 3 for enemies and bosses. Rotation is frozen, so the capsule stays
        // upright.
        rb.gravityScale = 10;
        rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        player.AddComponent<CapsuleCollider2D>().size = new Vector2(1, 2);
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>().sprite = new Sprite("Player");
        player.AddComponent<Player>();
        var movement = player.AddComponent<PlayerMovement>();
        var anim = player.AddComponent<Player_Anim>();
        anim.DyingSprite = new Sprite("PlayerDead");
        var attack = player.AddComponent<Player_Attack>();
        var counter = player.AddComponent<Player_Counter>();
        var skills = player.AddComponent<Skills>();
        var walk = player.AddComponent<WalkIn_WalkOut>();
        player.AddComponent<BlinkingEffect_Player>();

        // A 0.9 by 1.9 trigger, just inside the 1 by 2 capsule. The same object goes to
        // movement.DamageCol and skills.DamageCollider.
        GameObject damage = Make("DamageCollider", 0, 0, player.transform);
        Box(damage, 0.9f, 1.9f, true);
        damage.AddComponent<DamageCollider>();
        damage.AddComponent<BlinkingEffect_Player>().TheObject = player;
        movement.DamageCol = damage;
        // At local y -1, the capsule's bottom edge. The top sensor sits at +1 and the front one at
        // x 0.55, just past the half-width of 0.5.
        GameObject bottom = Make("BottomCollider", 0, -1, player.transform);
        Box(bottom, 0.8f, 0.2f, true);
        bottom.AddComponent<PlayerBottomCollision>();
        Box(Make("FrontCollider", 0.55f, 0, player.transform), 0.2f, 1.6f, true).gameObject.AddComponent<PlayerFrontCollision>();
        Box(Make("TopCollider", 0, 1, player.transform), 0.8f, 0.2f, true).gameObject.AddComponent<PlayerTopCollision>().player = player;

        var counterTrigger = Make("CounterCollider", 0.6f, 0, player.transform).AddComponent<CounterTrigger_Player>();
        // Its 1.5 by 2 trigger box, 0.6 ahead, is the collider Player_Counter is given.
        counter.CounterCollider = Box(counterTrigger.gameObject, 1.5f, 2, true);
        counterTrigger.Particle = Particle();
        counterTrigger.ParentRB = rb;
        counterTrigger.Player = player.transform;
        counter.Counter_Cooldown_Store = 1;
        counter.Counter_Uptime_Store = 0.3f;
        counter.CounterCD = Icon("CounterCD");
        counter.missCounterSound = new AudioClip("CounterSwing");

        GameObject reach = Make("CrushReach", 1, 0, player.transform);
        Box(reach, 2, 2, true);
        reach.AddComponent<Crush_Skill>();
        // A 4 by 3 trigger tagged GetItem, with no script of its own.
        Box(Make("Pickup", 0, 0, player.transform, "GetItem"), 4, 3, true);
        GameObject hitbox = Make("AttackCollider", 1, 0, player.transform, "Player Attack");
        Box(hitbox, 1.5f, 1.5f, true);
        hitbox.AddComponent<AttackTrigger_Player>();
        attack.AttackCollider = hitbox;
        attack.AttackCooldown = 0.3f;
        attack.missAttackSound = new AudioClip("Swing");

        skills.TheObject = player;
        skills.TheRB = rb;
        skills.DamageCollider = damage;
        // A prefab, so the ghost appears only as clones.
        GameObject ghost = Engine.Prefab(new GameObject("Ghost"));
        ghost.AddComponent<SpriteRenderer>();
        ghost.AddComponent<GhostEffect>();
        skills.PlayerGhostEffect = ghost;
        // DashCd, HealCd and CrushCd are private fields of Skills, so Set fills them by
        // reflection. A misspelt name leaves GetField with null, and building the scene then
        // throws.
        Set(skills, "DashCd", Icon("DashCD"));
        Set(skills, "HealCd", Icon("HealCD"));
        Set(skills, "CrushCd", Icon("CrushCD"));
        skills.CrushCollider = reach;
        // Skills gets its own soul prefab, separate from the ones each enemy gets.
        skills.ScoreObject = SoulPrefab();
        skills.skillSound = new[] { new AudioClip("CrushHit"), new AudioClip("CrushMiss"), new AudioClip("SwiftStrike") };

        // Holds five scripts; others on the player, such as Player and the blinking effect, are
        // not in it.
        walk.Scripts = new MonoBehaviour[] { movement, anim, attack, counter, skills };
        walk.BottomCollider = bottom;
        return player;
    }

    // "Main Camera", under the rig that moves it or standing still over the arena.
    public static Camera SceneCamera(Transform rig)
    {
        // Tagged SceneCam, not MainCamera; Program finds it by the name Main Camera. Under a rig
        // it sits at the rig's origin.
        GameObject cam = Make("Main Camera", 0, 0, rig, "SceneCam");
        cam.AddComponent<Cam_Shake>();
        return cam.AddComponent<Camera>();
    }

    public static void SoulSlider()
    {
        GameObject hud = OnCanvas("HUD");
        hud.AddComponent<Soul_UI>().UI_Slider = Make("SoulSlider", 0, 0, hud.transform, canvas: true).AddComponent<Slider>();
    }

    public static void PauseMenu()
    {
        GameObject menu = OnCanvas("PauseMenu");
        var pause = menu.AddComponent<Pause_Menu>();
        pause.Alpha = Make("Alpha", 0, 0, menu.transform, canvas: true);
        pause.Alpha.SetActive(false);
        pause.Pause_UI = Make("PausePanel", 0, 0, menu.transform, canvas: true);
        // Indexes: 0 Resume, 1 Resume_On, 2 HowToPlay, 3 HowToPlay_On, 4 Quit, 5 Quit_On.
        pause.PauseImages = Sprites("Resume", "Resume_On", "HowToPlay", "HowToPlay_On", "Quit", "Quit_On");
        // Built from entries 1, 2 and 4, so the three buttons start with Resume_On, HowToPlay and
        // Quit.
        pause.PauseButtonImage = Images(pause.Pause_UI, pause.PauseImages[1], pause.PauseImages[2], pause.PauseImages[4]);
        pause.HowToPlayUI = Make("HowToPlayPanel", 0, 0, menu.transform, canvas: true);
        pause.HowToPlayUI.AddComponent<Animator>();
        pause.AreYouSureUI = Make("AreYouSurePanel", 0, 0, menu.transform, canvas: true);
        pause.AreYouSureUI.AddComponent<Animator>();
        pause.QuitImages = Sprites("Yes", "Yes_On", "No", "No_On");
        // Entries 1 and 2, so the buttons start with Yes_On and No.
        pause.QuitButtonImage = Images(pause.AreYouSureUI, pause.QuitImages[1], pause.QuitImages[2]);
    }

    public static void SoundBank()
    {
        GameObject bank = Make("SoundBank", 0, 0);
        var effects = bank.AddComponent<AudioSource>();
        var sounds = bank.AddComponent<Sound_Bank>();
        sounds.Sounds_Player_SFX = new[] { effects };
        // An empty boss array rather than null.
        sounds.Sounds_Boss_SFX = new AudioSource[0];
        // Music is a child of the bank, so removing the bank also removes it.
        sounds.Sounds_BGM = new[] { Make("Music", 0, 0, bank.transform).AddComponent<AudioSource>() };
    }

    // A walking enemy of the given kind, or the air enemy, with its damager, hurtbox, counter zone,
    // sight lines, souls, particle and two clips.
    static T Enemy<T>(string name, float x, float y, int health) where T : AI_Parent
    {
        // The AI is added only after the colliders and children below exist, and its fields are
        // filled after that.
        GameObject e = Make(name, x, y, tag: "Enemy", layer: EnemyLayer);
        var rb = e.AddComponent<Rigidbody2D>();
        rb.gravityScale = 3;
        rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        e.AddComponent<Animator>();
        e.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        // A trigger circle on the root becomes the AI's Damager, and the flyer's Enemy_Collider as
        // well.
        var damager = e.AddComponent<CircleCollider2D>();
        damager.isTrigger = true;
        // Children tagged Enemy_HurtBox and Enemy_Counter: the counter zone, 1.4 wide, is a little
        // larger than the 1.2 hurtbox.
        Box(Make("HurtBox", 0, 0, e.transform, "Enemy_HurtBox"), 1.2f, 1.2f, true).gameObject.AddComponent<BlinkingEffect_Enemy>().TheObject = e;
        Box(Make("CounterZone", 0, 0, e.transform, "Enemy_Counter"), 1.4f, 1.4f, true);
        // Checked on the type parameter, before the AI exists. Only Ground_Enemy_AI kinds get a
        // solid 1 by 1 body on EnemyLayer plus Collider_Ignore_Player.
        if (typeof(Ground_Enemy_AI).IsAssignableFrom(typeof(T)))
        {
            Box(Make("Body", 0, 0, e.transform, layer: EnemyLayer), 1, 1, false);
            e.AddComponent<Collider_Ignore_Player>();
        }
        var ai = e.AddComponent<T>();
        ai.Health = health;
        ai.MovementSpeed = 2;
        ai.AggroMoveSpeed = 5;
        ai.Damager = damager;
        ai.Particle = Particle();
        ai.ScoreObject = SoulPrefab();
        ai.NumberOfDrops = 3;
        ai.IdleTimer = 1;
        ai.RecoveryTime_Store = 0.5f;
        ai.CounterTime_Store = 1.5f;
        ai.AggroTimer_Store = 0.5f;
        ai.StillAggro_Store = 3;
        // Clip names follow the enemy's name: Roller gets RollerHit and RollerCountered.
        ai.EnemySFX = new[] { new AudioClip(name + "Hit"), new AudioClip(name + "Countered") };
        if (ai is Ground_Enemy_AI walker)
        {
            // The first mask, 256 | 512 = 768, covers player and ground; the second, 512, covers
            // ground only.
            walker.LineCastMasks = new LayerMask[] { (1 << PlayerLayer) | (1 << GroundLayer), 1 << GroundLayer };
            walker.IdleRange = 3;
            // Sight runs from 0.6 to 10 units along local x; the wall check runs from 0.5 to 1.2.
            walker.Linecast_Start = Make("SightStart", 0.6f, 0, e.transform).transform;
            walker.Linecast_End = Make("SightEnd", 10, 0, e.transform).transform;
            walker.Wallcast_Start = Make("WallcastStart", 0.5f, 0, e.transform).transform;
            walker.Wallcast_End = Make("WallcastEnd", 1.2f, 0, e.transform).transform;
        }
        return ai;
    }

    // A forest boss: child 0 its hurtbox, child 1 its counter zone, child 2 its roar.
    static GameObject BossObject(float x)
    {
        // The order of the Make calls under boss fixes the child indexes: hurtbox, counter zone,
        // then Roar. The spikes, shot and minion are not children. Making another child before
        // Roar would shift its index.
        GameObject boss = Make("Boss", x, 0.25f, tag: "Boss", layer: EnemyLayer);
        var rb = boss.AddComponent<Rigidbody2D>();
        rb.gravityScale = 3;
        rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        boss.AddComponent<CircleCollider2D>().radius = 1;
        boss.AddComponent<SpriteRenderer>().sprite = new Sprite("Boss");
        boss.AddComponent<Animator>();
        boss.AddComponent<BlinkingEffect_Enemy>();
        // Enemy_Invul switches this hurtbox on and off by the boss's tag.
        Box(Make("HurtBox", 0, 0, boss.transform, "Enemy_HurtBox"), 2.2f, 2.2f, true).gameObject.AddComponent<Enemy_Invul>();
        Box(Make("CounterZone", 0, 0, boss.transform, "Enemy_Counter"), 2.4f, 2.4f, true);
        var ai = boss.AddComponent<Boss_Forest>();
        ai.bossSound = new[] { new AudioClip("Roar"), new AudioClip("BossSwing"), new AudioClip("BossHit"), new AudioClip("BossCountered") };
        ai.Spikes = new GameObject[3];
        // Spike1 to Spike3, each its own prefab.
        for (int i = 0; i < 3; i++)
        {
            GameObject spike = Falling("Spike" + (i + 1));
            spike.AddComponent<SpikeFall>().crashSound = new AudioClip("SpikeCrash");
            spike.AddComponent<Projectile_Script>();
            ai.Spikes[i] = spike;
        }
        ai.Roar = Make("Roar", 0, 2, boss.transform);
        ai.Roar.AddComponent<Animator>();
        ai.Roar.SetActive(false);
        // Built as a live enemy at the origin with 2 health, then taken out of the running scene
        // by Engine.Prefab so that it is only cloned.
        var minion = Enemy<Ground_Enemy_AI_Forest>("Minion", 0, 0, 2);
        minion.StartAggro = true;
        ai.Minion = Engine.Prefab(minion.gameObject);
        GameObject shot = Falling("BossShot");
        shot.AddComponent<ShootDown>().crashSound = new AudioClip("ShotCrash");
        ai.ShootProjectile = shot;
        ai.Transition = Overlay("BossFadeOut");
        // Build answers "ending", so loading it continues the run instead of setting Engine.Ended.
        ai.sceneName = "ending";
        return boss;
    }

    // A prefab that falls at a set speed and hurts the player it touches.
    static GameObject Falling(string name)
    {
        // Gravity 0, so physics alone does not move it; the 0.5 by 1 trigger is what touches the
        // player.
        GameObject p = Engine.Prefab(new GameObject(name));
        p.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(p, 0.5f, 1, true);
        p.AddComponent<Animator>();
        p.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        p.AddComponent<ProjectileDamagePlayer>();
        return p;
    }

    static GameObject SoulPrefab()
    {
        // Each call makes a new prefab, worth a Value of 10, with a dynamic body.
        GameObject soul = Engine.Prefab(new GameObject("Soul"));
        soul.AddComponent<Rigidbody2D>();
        soul.AddComponent<CircleCollider2D>().radius = 0.25f;
        soul.AddComponent<SpriteRenderer>().sprite = new Sprite("Soul");
        var behaviour = soul.AddComponent<Soul_Behaviour>();
        behaviour.Value = 10;
        behaviour.sound = new AudioClip("SoulPickup");
        return soul;
    }

    // The shooter's shot: it flies straight, hurts the player and can be countered back.
    static GameObject ShotPrefab()
    {
        GameObject shot = Engine.Prefab(new GameObject("Shot"));
        // Shares the Enemy_Counter tag with the enemies' counter zones.
        shot.tag = "Enemy_Counter";
        shot.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(shot, 0.4f, 0.4f, true);
        shot.AddComponent<Projectile_Behaviour>().Sound = new AudioClip("ShotReflect");
        shot.AddComponent<ProjectileDamagePlayer>();
        return shot;
    }

    static GameObject Particle()
    {
        // Only a SpriteRenderer; each call gives a separate prefab.
        GameObject particle = Engine.Prefab(new GameObject("Particle"));
        particle.AddComponent<SpriteRenderer>();
        return particle;
    }

    static GameObject Icon(string name)
    {
        // A prefab whose sprite shares its name; used for the skill cooldown icons.
        GameObject icon = Engine.Prefab(new GameObject(name));
        icon.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return icon;
    }

    /// <summary>
    /// An empty prefab with a RectTransform.
    /// </summary>
    static GameObject Overlay(string name) => Engine.Prefab(new GameObject(name, typeof(RectTransform)));

    static Sprite[] Sprites(params string[] names) => Array.ConvertAll(names, n => new Sprite(n));

    static Image[] Images(GameObject panel, params Sprite[] sprites) => Array.ConvertAll(sprites, s =>
    {
        // The _On suffix is stripped, so Resume_On and Resume would both be named ResumeButton.
        var image = Make(s.name.Replace("_On", "") + "Button", 0, 0, panel.transform, canvas: true).AddComponent<Image>();
        image.sprite = s;
        return image;
    });

    /// <summary>
    /// z is 0 and the rotation is identity.
    /// </summary>
    static GameObject Instantiate(GameObject prefab, float x, float y) => UnityEngine.Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);

    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged", int layer = 0, bool canvas = false)
    {
        // canvas adds a RectTransform for UI objects. Tag defaults to Untagged and layer to 0.
        var g = canvas ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        g.tag = tag;
        g.layer = layer;
        // The parent is set before the position, so x and y are local to it; for a root they are
        // world coordinates.
        if (parent != null)
            g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static GameObject OnCanvas(string name)
    {
        GameObject g = Make(name, 0, 0, canvas: true);
        g.AddComponent<Canvas>();
        return g;
    }

    /// <summary>
    /// The size is in local units. A trigger box only reports contacts; a non-trigger box blocks.
    /// </summary>
    static BoxCollider2D Box(GameObject g, float width, float height, bool trigger)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Solid(string name, string tag, float x, float y, float width, float height)
    {
        // A blocking box on GroundLayer, which both of the walkers' masks include.
        GameObject g = Make(name, x, y, tag: tag, layer: GroundLayer);
        Box(g, width, height, false);
        return g;
    }

    static GameObject Trigger(string name, string tag, float x, float y, float width, float height)
    {
        // Layer 0 and a trigger, so it neither blocks nor falls inside the ground mask.
        GameObject g = Make(name, x, y, tag: tag);
        Box(g, width, height, true);
        return g;
    }

    // Hands a prefab to a script's private serialized field, as the editor would.
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
