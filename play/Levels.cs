/*
 * Builds each level in code by creating GameObjects, adding components through Add, which writes
 * serialized fields by name with reflection, and hooking Interactable events through Wire. Layout
 * picks the level by name; each level method first makes the player, then passes its transform to
 * Setup as the audio listener, then places boxes and scripted objects at fixed coordinates. Shared
 * builders such as Enemy, Follower, Crank and Gate are made from Make, Box and Particles. A field
 * name passed to Add must match a field of the component, or the lookup fails at run time. The
 * constants give the layer numbers used both for objects and for LayerMask values.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/*
 * Lays out the levels as their scene files would: the objects, their components and serialized values, and the wiring of each event.
 *
 */

public static class Levels
{
    // Use to name the layers as the project's settings do
    public const int Water = 4, Ground = 6, PlayerLayer = 7, EnemyLayer = 8, Platform = 9, SwitchLayer = 10, Interact = 11, Whip = 12, Chasm = 14;

    // Use to name every sound that the scripts play
    static readonly string[] soundNames = { "jump", "dash", "swipe", "damage", "slime_land", "whip", "green_pickup", "break", "enemy hit", "crank_jam", "crank_wind", "Plummet", "guide_talk", "enemy_death" };

    // Use to lay out the named level
    public static void Layout(string name)
    {
        // Names are matched exactly and case-sensitively; any other name reaches the exception and
        // nothing is laid out.
        if (name == "Level1")
        {
            Level1();
        }
        else if (name == "Level2")
        {
            Level2();
        }
        else
        {
            throw new ArgumentException("There is no level named " + name + ".");
        }
    }

    static void Level2()
    {
        GameObject player = Player(0, 0.5f);
        // The player's transform becomes the AudioManager's listener, so the player has to exist
        // before Setup runs.
        Setup(player.transform);
        // Ground is centred at 20 with width 60 and height 7, so it spans x -10 to 50 with its top
        // at 0; the walls at -10.5 and 50.5, each 1 wide, meet its ends.
        Box("Ground", 20, -3.5f, 60, 7, Ground, "Level");
        Box("Wall", -10.5f, 10, 1, 20, Ground, "Level");
        Box("Wall 2", 50.5f, 10, 1, 20, Ground, "Level");
    }

    static void Level1()
    {
        // At scale 0.2 the player's 5 by 5 collider is 1 unit square, so y 0.5 rests it on the
        // ground's top at 0.
        GameObject player = Player(0, 0.5f);
        Setup(player.transform);
        // Ground runs from -10 to 100 and Ground 2 from 112 to 260, both with tops at 0; the
        // 12-unit gap from 100 to 112 holds the Pit floor and the Water box, and the walls' inner
        // faces sit at -10 and 260.
        Box("Ground", 45, -3.5f, 110, 7, Ground, "Level");
        Box("Ground 2", 186, -3.5f, 148, 7, Ground, "Level");
        Box("Pit floor", 106, -6.5f, 12, 1, Ground, "Level");
        Box("Wall", -10.5f, 10, 1, 20, Ground, "Level");
        Box("Wall 2", 260.5f, 10, 1, 20, Ground, "Level");

        // The guide and the text box
        GameObject textBox = Make("Text box", 0, 0);
        Add<Canvas>(textBox);
        // Both text children hang under the text box, and this one TextManager is captured by the
        // guide's listeners below.
        TextManager text = Add<TextManager>(textBox, "namePlate", Add<TextMeshProUGUI>(Make("Name plate", 0, 0, textBox.transform)), "textBox", Add<TextMeshProUGUI>(Make("Text", 0, 0, textBox.transform)),
            "textDoc", Resources.Load<TextAsset>("Dialogue"), "typewriterDelay", 0.03f, "punctuationDelay", 0.2f);
        Actor guide = ScriptableObject.CreateInstance<Actor>();
        // The chained assignment gives the asset and its actor the same name, Guide.
        guide.name = guide.actorName = "Guide";
        guide.actorColor = Color.yellow;
        guide.talkSound = "guide_talk";
        // Listeners run in the order given, so the actor is set on the text manager before
        // SetText(1) is called.
        Wire(Box("Guide", 6, 1, 2, 2, Interact, "Interactable", true), () => text.SetActor(guide), () => text.SetText(1));

        // The three sprites are shared by every decor object and version picks among them; the
        // EditorLayout test sees version 2 show bush 2 and version 3 show bush 3.
        Sprite[] bushes = { new Sprite { name = "bush 1" }, new Sprite { name = "bush 2" }, new Sprite { name = "bush 3" } };
        foreach ((float x, int version) in new[] { (3f, 2), (50f, 3) })
        {
            GameObject decor = Make("Decor " + version, x, 1);
            Add<DecorObject>(decor, "images", bushes, "version", version, "sR", Add<SpriteRenderer>(decor));
        }

        GameObject fruitSpot = Box("Fruit pickup", 14, 2.5f, 2, 2, Interact, "Interactable", true);
        ParticleSystem bits = Particles(fruitSpot, 18, 0.5f, 0, 0);
        // Particle modules are structs that write through to their system, so setting enabled on
        // this local copy does switch collision on.
        ParticleSystem.CollisionModule collision = bits.collision;
        collision.enabled = true;
        // The particles on the pickup box itself are the five pieces that pickupCount 5 produces;
        // the Fruit child is the sprite that the FruitPickup test sees removed.
        pickup fruit = Add<pickup>(fruitSpot, "pickupCount", 5, "pickups", bits, "hangTime", 2, "fruit", Add<SpriteRenderer>(Make("Fruit", 0, 0, fruitSpot.transform)).gameObject);
        Wire(fruitSpot, fruit.collect);

        // The 1.4 by 3.4 trigger is a little larger than the 1 by 3 art. It sits on the Switch
        // layer, which the player's targetLayer includes, so attacks reach it.
        GameObject block = Box("Breakable block", 22, 1.5f, 1.4f, 3.4f, SwitchLayer, "Switch", true);
        GameObject art = Box("Block art", 0, 0, 1, 3, Ground, "Level", false, block.transform);
        Add<SpriteRenderer>(art);
        BreakableBlock breakable = Add<BreakableBlock>(block, "hitsToBreak", 3, "breakParticles", Particles(Make("Block bits", 0, 0, block.transform), 1, 0.5f, 6, 0), "art", art, "anim", Add<Animator>(block),
            "crackedSprite", new Sprite { name = "cracked block" });
        Wire(block, breakable.getHit);

        // Spikes are on layer 0 and carry only the Hazard tag; 0.5 tall and centred at 0.25, they
        // cover from the ground's top at 0 up to 0.5.
        Box("Spikes", 30, 0.25f, 2, 0.5f, 0, "Hazard", true);

        GameObject puff = Make("Spore puff", 38, 1, null, 0, "Poison");
        Add<CircleCollider2D>(puff, "isTrigger", true);
        Sporepuff spores = Add<Sporepuff>(puff, "fog", Particles(Make("Fog", 0, 0, puff.transform), 2, 0, 0, 0), "radius", 0.5f, "startActive", true);
        // The switch is a separate box 4 units left of the puff, and activating it calls Switch on
        // the puff's script.
        Wire(Box("Spore switch", 34, 1, 1, 2, SwitchLayer, "Switch", true), spores.Switch);

        Follower("Follow enemy", 48, 3);
        // The ledge spans x 60 to 70 with its top at 2, and the wander enemy starts on it at 65.
        Box("Ledge", 65, 1, 10, 2, Ground, "Level");
        GameObject walker = Enemy("Wander enemy", 65, 2.5f, 1);
        // The ledge checker sits 0.8 to the left of and 0.3 below the walker's centre, in its
        // local space, so it moves to the other side when the walker's scale flips.
        Add<Wander>(walker, "groundLayers", new LayerMask[] { 1 << Ground, 1 << Chasm }, "ledgeChecker", Make("Ledge checker", -0.8f, -0.3f, walker.transform).transform, "speed", 2);

        Box("Shooter post", 80, 5.5f, 1, 1, Ground, "Level");
        // The bullet is built once as the shooter's template. It is handed to Level.Hold like the
        // spawned enemy below, and the Spawner test shows that an object held this way is not
        // found by name until a copy is made.
        GameObject bullet = Make("Bullet", 0, 0, null, 0, "Hazard");
        // Gravity scale 0 keeps the bullet on a straight path.
        Add<Rigidbody2D>(bullet, "gravityScale", 0);
        Add<CircleCollider2D>(bullet, "radius", 0.2f, "isTrigger", true);
        Add<BulletScript>(bullet, "speed", 8);
        Level.Hold(bullet);
        // The shooter stands on the post, whose top is at 6, and its shoot point is 1 unit left of
        // it, at (79, 6.5).
        GameObject shooter = Make("Shooter", 80, 6.5f);
        Add<shoot>(shooter, "bullet", bullet, "shootSpeed", 2, "shootPoint", Make("Shoot point", -1, 0, shooter.transform).transform, "shootRange", 12);

        GameObject spawned = Follower("Spawned enemy", 0, 0);
        Level.Hold(spawned);
        GameObject spawner = Make("Spawner", 92, 1);
        // The spawn point is (0, 1) under a spawner at (92, 1), so spawned enemies appear at (92,
        // 2).
        Add<spawn>(spawner, "enemy", spawned, "spawnSpeed", 3, "position", Make("Spawn point", 0, 1, spawner.transform).transform, "spawnRange", 8, "anim", Add<Animator>(spawner));

        // The water fills the pit gap from x 100 to 112 and from y -6 to 0, just above the Pit
        // floor, which runs from -7 to -6.
        Box("Water", 106, -3, 12, 6, Water, "Water", true);
        // On the Whip layer, which is the player's whipLayer mask, the post spans x 120 to 122 and
        // y 5.5 to 6.5.
        Box("Whip post", 121, 6, 2, 1, Whip, "Untagged");

        GameObject crank = Crank("Crank", 130);
        GameObject crank2 = Crank("Crank 2", 146);
        // The crank gate starts tied to the first crank; Crank 2 is the only one wired to call
        // NewCrank.
        PlatformGate door = Gate("Crank gate", 138, 6, 3, true, PlatformGate.MoveType.Exponential, crank);
        Box("Crank gate door", 0, 0, 1, 6, Ground, "Level", false, door.plat);
        // Crank only triggers its own switch. Crank 2 first calls NewCrank on the door so that the
        // gate follows it, then triggers its switch.
        Wire(crank, crank.GetComponent<levelSwitch>().triggerSwitch);
        Wire(crank2, () => door.NewCrank(crank2), crank2.GetComponent<levelSwitch>().triggerSwitch);

        PlatformGate slider = Gate("Sliding gate", 165, 2, 5, false, PlatformGate.MoveType.Linear, null);
        // Gravity scale 0 stops the platform's body from falling while the gate moves it.
        Add<Rigidbody2D>(slider.plat.gameObject, "gravityScale", 0);
        // The platform is on the Platform layer, which the player's groundLayers includes, so the
        // player can stand on it.
        Box("Moving platform", 0, 0, 3, 0.5f, Platform, "Moving Platform", false, slider.plat);
        Wire(Box("Gate switch", 157, 1.5f, 1, 3, SwitchLayer, "Switch", true), slider.Move);

        GameObject pause = Make("Pause screen", 0, 0);
        Add<Canvas>(pause);
        Add<Pausescreen>(pause);

        GameObject exit = Box("Exit", 250, 1, 2, 2, Interact, "Interactable", true);
        // The LevelManager sits on the exit itself, and the exit's event asks it for Level2.
        LevelManager manager = Add<LevelManager>(exit);
        Wire(exit, () => manager.LoadLevel("Level2"));
    }

    // Use to make the player with its parts and its bars
    static GameObject Player(float x, float y)
    {
        GameObject hud = Make("HUD", 0, 0);
        GameObject health = Make("Health bar", 0, 0, hud.transform);
        GameObject air = Make("Air bar", 0, 0, hud.transform);
        GameObject ability = Make("Ability bar", 0, 0, hud.transform);
        GameObject player = Make("Player", x, y, null, PlayerLayer, "Player");
        // All children of the player are scaled by 0.2, so their local offsets are five times
        // their world offsets.
        player.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        Add<Rigidbody2D>(player);
        Add<BoxCollider2D>(player, "size", new Vector2(5, 5));
        Add<SpriteRenderer>(player);
        Add<Animator>(player);
        PlayerData data = Add<PlayerData>(player, "maxHealth", 10, "maxOxygen", 3, "UIfill", Add<Image>(Make("Colour fill", 0, 0, hud.transform)),
            "healthbar", Add<UIhealth>(health, "slider", Add<Slider>(health)), "oxygenUI", Add<AirUI>(air, "slider", Add<Slider>(air)),
            "primaryAbilityUI", Add<AbilityUI>(ability, "slider", Add<Slider>(ability), "currentIcon", Add<Image>(Make("Ability icon", 0, 0, ability.transform))),
            "pickupCounter", Add<TextMeshProUGUI>(Make("Pickup counter", 0, 0, hud.transform), "text", "0"));
        // At local y 6 the arrow sits 1.2 above the player. It starts hidden and is shown when
        // something to interact with is in reach.
        GameObject arrow = Make("Arrow", 0, 6, player.transform);
        arrow.transform.localScale = new Vector3(2, 2, 2);
        arrow.SetActive(false);
        // The attack box's local x of 5 puts it 1 unit ahead of the player's centre.
        GameObject attackBox = Make("Attack box", 5, 0, player.transform);
        Add<Animator>(attackBox);
        // LayerMask values are cast because Add passes each value untyped and only converts
        // primitive types, so a bare int would not fit a LayerMask field. The ground check at
        // local y -2.5 lands at the collider's bottom edge, and the whip cast end at (15, 35) is
        // (3, 7) in world units.
        Add<PlayerController>(player, "speed", 14, "acceleration", 9, "decceleration", 5, "swimSpeed", 8, "swimAcceleration", 3, "swimDecceleration", 2, "swimDashPower", 15,
            "groundCheck", Make("Ground check", 0, -2.5f, player.transform).transform, "groundLayers", new LayerMask[] { 1 << Ground, 1 << Platform },
            "jumpingPower", 20, "jumpCutPower", 0.5f, "fallGravity", 2.5f, "gravityPower", 4, "dashPower", 30, "dashDuration", 0.2f, "dashCooldown", 1,
            "runParticle", Particles(Make("Run particles", 0, -2.5f, player.transform), 0.5f, 1, 0, 20), "landParticle", Particles(Make("Land particles", 0, -2.5f, player.transform), 0.5f, 2, 8, 0),
            "damageParticle", Particles(Make("Damage particles", 0, 0, player.transform), 0.5f, 2, 8, 0), "attackBox", attackBox, "attackSizeX", 2, "attackSizeY", 1.5f, "attackCooldown", 0.4f,
            "targetLayer", (LayerMask)(1 << EnemyLayer | 1 << SwitchLayer), "immunityTime", 1, "playerData", data, "whipCastEnd", Make("Whip cast end", 15, 35, player.transform).transform,
            "whipLayer", (LayerMask)(1 << Whip), "lineRenderer", Add<LineRenderer>(player), "whipPoint", Make("Whip point", 0, 0).transform, "whipJoint", Add<DistanceJoint2D>(player),
            "interactLayer", (LayerMask)(1 << Interact), "interactSize", 1.5f, "arrow", arrow);
        return player;
    }

    // Use to make the AudioManager with a sound for every name, the music Plummet looping, and the level's setup
    static void Setup(Transform listener)
    {
        // One mixer group is shared by the AudioManager and by every Sound.
        AudioMixerGroup group = new AudioMixerGroup { name = "Master", audioMixer = new AudioMixer { name = "Mixer" } };
        // Each name gets its own Sound and a clip of the same name at volume 0.8, and only Plummet
        // loops.
        Add<AudioManager>(Make("AudioManager", 0, 0, null, 0, "AudioM"), "listener", listener, "minDist", 10, "maxDist", 40, "mixerGroup", group,
            "sounds", soundNames.Select(name => new Sound { name = name, clip = new AudioClip { name = name }, volume = 0.8f, loop = name == "Plummet", mixerGroup = group }).ToArray());
        Add<LevelSetup>(Make("Level setup", 0, 0));
    }

    static GameObject Enemy(string name, float x, float y, float gravity)
    {
        GameObject enemy = Make(name, x, y, null, EnemyLayer, "Enemy");
        Add<Rigidbody2D>(enemy, "gravityScale", gravity);
        Add<BoxCollider2D>(enemy);
        // The child trigger, 1.2 square on layer 0 and tagged Enemy, reaches a little past the
        // enemy's body.
        Box(name + " trigger", 0, 0, 1.2f, 1.2f, 0, "Enemy", true, enemy.transform);
        Add<SpriteRenderer>(enemy);
        Add<Enemy>(enemy, "maxHealth", 2, "deathLength", 0.5f, "anim", Add<Animator>(enemy), "bodyParticle", Particles(Make(name + " bits", 0, 0, enemy.transform), 1, 0.5f, 8, 0), "deathNoise", "enemy_death");
        return enemy;
    }

    static GameObject Follower(string name, float x, float y)
    {
        GameObject enemy = Enemy(name, x, y, 0);
        // Follow is handed the Rigidbody2D and Animator that Enemy already added, and gravity 0
        // makes the follower fly.
        Add<Follow>(enemy, "acceleration", 2, "maxSpeed", 5, "detectDistance", 8, "offsetDistance", 3, "rb", enemy.GetComponent<Rigidbody2D>(), "anim", enemy.GetComponent<Animator>());
        return enemy;
    }

    static GameObject Crank(string name, float x)
    {
        GameObject crank = Box(name, x, 1.5f, 1.5f, 3, SwitchLayer, "Switch", true);
        // The sprite size starts at 14 by 14; the CrankAndCrankGate test sees its width fall below
        // 14 once the crank is cranked.
        Add<SpriteRenderer>(crank, "size", new Vector2(14, 14));
        Add<levelSwitch>(crank, "growthRate", 0.3f, "decayRate", 0.002f, "maxCrank", 20);
        return crank;
    }

    // Use to make a gate: its holder keeps the gate and its destination, which the editor pass places from length
    static PlatformGate Gate(string name, float x, float y, float length, bool verticle, PlatformGate.MoveType moveType, GameObject crank)
    {
        // The holder's position is the midpoint. The EditorLayout test shows the vertical Crank
        // gate, at (138, 6) with length 3, placed at y 3 with its destination at y 9, and the
        // Sliding gate, at x 165 with length 5, placed from 160 to 170.
        GameObject holder = Make(name + " holder", x, y);
        GameObject gate = Make(name, 0, 0, holder.transform);
        // Every gate gets speed 4 and can be reversed; the rail and the destination are children
        // of the holder, while the bearing and the platform move with the gate.
        return Add<PlatformGate>(gate, "destination", Make(name + " destination", 0, 0, holder.transform).transform, "bearing", Add<SpriteRenderer>(Make(name + " bearing", 0, 0, gate.transform)).transform,
            "plat", Make(name + " platform", 0, 0, gate.transform).transform, "length", length, "rail", Add<SpriteRenderer>(Make(name + " rail", 0, 0, holder.transform)), "verticle", verticle,
            "moveType", moveType, "speed", 4, "reversable", true, "crank", crank);
    }

    static ParticleSystem Particles(GameObject obj, float lifetime, float radius, int burst, float rate)
    {
        ParticleSystem system = obj.AddComponent<ParticleSystem>();
        ParticleSystem.MainModule main = system.main;
        main.startLifetime = lifetime;
        ParticleSystem.ShapeModule shape = system.shape;
        shape.radius = radius;
        ParticleSystem.EmissionModule emission = system.emission;
        emission.rateOverTime = rate;
        // The burst fires once at time 0. A burst of 0 with a positive rate, as for the run
        // particles, gives a steady stream, and a rate of 0 with a burst gives a single puff.
        emission.SetBurst(0, new ParticleSystem.Burst(0, burst));
        return system;
    }

    static GameObject Make(string name, float x, float y, Transform parent = null, int layer = 0, string tag = "Untagged")
    {
        // The object initializer sets the layer and tag right after construction; the tag defaults
        // to Untagged and the layer to 0.
        GameObject obj = new GameObject(name) { layer = layer, tag = tag };
        obj.transform.SetParent(parent);
        // The position is local, so a child's x and y are offsets from its parent and are scaled
        // by it.
        obj.transform.localPosition = new Vector3(x, y);
        return obj;
    }

    static GameObject Box(string name, float x, float y, float width, float height, int layer, string tag, bool trigger = false, Transform parent = null)
    {
        GameObject obj = Make(name, x, y, parent, layer, tag);
        // The collider is centred on the object, so x and y are the box's centre; Ground at 45
        // with width 110 spans -10 to 100.
        Add<BoxCollider2D>(obj, "size", new Vector2(width, height), "isTrigger", trigger);
        return obj;
    }

    // Use to wire an Interactable's event as the scene does
    static void Wire(GameObject obj, params UnityAction[] calls)
    {
        UnityEvent activate = new UnityEvent();
        // Each call becomes a listener in array order, and Interactable receives the finished
        // event through its _Activate field.
        Array.ForEach(calls, activate.AddListener);
        Add<Interactable>(obj, "_Activate", activate);
    }

    // Use to add a component with its serialized values, given as name and value pairs
    static T Add<T>(GameObject obj, params object[] values) where T : Component, new()
    {
        // The arguments after obj are read as pairs of field name and value, so an odd count runs
        // past the array's end.
        T part = obj.AddComponent<T>();
        for (int i = 0; i < values.Length; i += 2)
        {
            // GetField on typeof(T) finds the fields declared on T and the public ones it
            // inherits, but not private fields of a base class, and it returns null for an unknown
            // name, so SetValue then throws.
            FieldInfo field = typeof(T).GetField((string)values[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Primitive fields such as float and int take a converted value, so an int literal
            // like 14 can fill a float field; any other value must already have the field's type.
            field.SetValue(part, field.FieldType.IsPrimitive ? Convert.ChangeType(values[i + 1], field.FieldType) : values[i + 1]);
        }
        return part;
    }
}
