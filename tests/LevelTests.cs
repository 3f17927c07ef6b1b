/*
 * Each test starts from a freshly laid-out Level1, because xUnit builds a new LevelTests for every
 * test and the constructor calls Game.Begin. It then drives play with the text commands passed to
 * Do, checking the returned log and the state of objects found by name. The places and expected
 * numbers are taken from the layout and values in Levels, so changing a position or a serialized
 * value there can break the test that relies on it.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// Plays Level1 through the start's commands, one short test for each part of the game
public class LevelTests
{
    public LevelTests()
    {
        Game.Begin("Level1");
    }

    [Fact]
    public void Run()
    {
        // Speed 14 is the player's top run speed from Levels.Player, so after 25 waits the
        // velocity is expected near 14.
        Do("move 1 0", "wait 25");
        Assert.InRange(Player.rb.velocity.x, 13f, 14.01f);
        Assert.True(Player.runParticle.isPlaying);
        Assert.True(Player.GetComponent<Animator>().GetBool("walk"));
        // Facing is the sign of the player's x scale, and the arrow's local scale flips with it,
        // from 2 to -2.
        Assert.Equal(0.2f, Player.transform.localScale.x);
        Assert.Equal(2f, Find("Arrow").transform.localScale.x);
        Do("move -1 0", "wait 25");
        Assert.Equal(-0.2f, Player.transform.localScale.x);
        Assert.Equal(-2f, Find("Arrow").transform.localScale.x);
        Do("move 0 0", "wait 25");
        Assert.InRange(Player.rb.velocity.x, -1f, 0f);
    }

    [Fact]
    public void JumpAndLand()
    {
        // The upward speed equals jumpingPower, 20.
        Assert.Contains("sound: jump", Do("jump"));
        Assert.Equal(20f, Player.rb.velocity.y);
        Do("wait 5");
        float rising = Player.rb.velocity.y;
        Do("jump up");
        // Releasing jump multiplies the rising speed by jumpCutPower, 0.5; the check is exact to 3
        // decimals.
        Assert.Equal(rising / 2, Player.rb.velocity.y, 3);
        Do("wait 60", "jump");
        Assert.Contains("sound: slime_land", Do("wait 60"));
        Assert.True(Player.landParticle.isPlaying);
        // y 0.5 is the ground's top at 0 plus half the 1-unit player.
        Assert.Equal(0.5f, Player.transform.position.y, 2);
    }

    [Fact]
    public void Dash()
    {
        Assert.Contains("sound: dash", Do("wait 1", "move 1 0", "dash"));
        // The dash speed equals dashPower, 30. Layer 7 is PlayerLayer.
        Assert.Equal(30f, Player.rb.velocity.x);
        Assert.True(Physics2D.GetIgnoreLayerCollision(7, 13));
        // Five waits later the dash is still on its cooldown of 1, so no sound is logged.
        Assert.DoesNotContain("sound: dash", Do("wait 5", "dash"));
        Do("wait 20");
        Assert.False(Physics2D.GetIgnoreLayerCollision(7, 13));
        Do("wait 30");

        // In water the dash goes both ways, and leaving the water while dashing gives the WaterDash push
        Place("Player", 106, -1.5f);
        Do("wait 2", "move 1 1");
        Vector2 swimming = Player.rb.velocity;
        Do("dash");
        // With input (1, 1), swimDashPower 15 is added on both axes.
        Assert.Equal(swimming + new Vector2(15, 15), Player.rb.velocity);
        // This waits at most 20 steps for the player to leave the water.
        for (int i = 0; i < 20 && Field<bool>(Player, "isSwimming"); i++)
        {
            Do("wait 1");
        }
        Assert.Equal(new Vector2(30, 25), Player.rb.velocity);
    }

    [Fact]
    public void Attack()
    {
        // From x 20.5 the attack box centres at about 21.5, in reach of the enemy placed at 21 and
        // of the block's trigger, which spans 21.3 to 22.7, so one attack logs a hit on each.
        Place("Player", 20.5f, 0.5f);
        Place("Follow enemy", 21, 1);
        string said = Do("attack");
        Assert.Contains("sound: swipe", said);
        Assert.Contains("sound: enemy hit", said);
        Assert.Contains("sound: break", said);
        Assert.Equal(1.2f, Field<float>(Get<Enemy>("Follow enemy"), "currHealth"), 3);
        Assert.True(Find("Attack box").GetComponent<Animator>().GetBool("attack"));
        // Ten waits fall within attackCooldown 0.4, so no second swipe is logged, while the attack
        // flag has already reset.
        Assert.DoesNotContain("sound: swipe", Do("wait 10", "attack"));
        Assert.False(Find("Attack box").GetComponent<Animator>().GetBool("attack"));
    }

    [Fact]
    public void EnemyHurtAndDeath()
    {
        Enemy enemy = Get<Enemy>("Follow enemy");
        // Damage is called directly, and the following wait 0 returns what was logged.
        enemy.Damage(1);
        Assert.Contains("sound: enemy hit", Do("wait 0"));
        Assert.Equal(2f, enemy.GetComponent<SpriteRenderer>().material.GetFloat("FlashTime"));
        Do("wait 10");
        Assert.Equal(0f, enemy.GetComponent<SpriteRenderer>().material.GetFloat("FlashTime"));
        // The second point of damage uses up maxHealth 2.
        enemy.Damage(1);
        Assert.Contains("sound: enemy_death", Do("wait 1"));
        Assert.False(enemy.GetComponent<Rigidbody2D>().simulated);
        Assert.True(enemy.anim.GetBool("death"));
        Assert.False(enemy.GetComponent<SpriteRenderer>().enabled);
        Assert.True(enemy.bodyParticle.isPlaying);
        Do("wait 30");
        // After deathLength 0.5 has passed, the enemy is gone from the level.
        Assert.Null(Find("Follow enemy"));
    }

    [Fact]
    public void ColourStates()
    {
        // The first right gives blue, so five presses go through the whole list and stop on green,
        // whose ability bar has a max of 30.
        foreach (Color colour in new[] { Color.blue, Color.magenta, Color.red, Color.yellow, Color.green })
        {
            Do("right");
            Assert.Equal(colour, Player.playerShader.GetColor("BaseColor"));
            Assert.Equal(colour, Get<Image>("Colour fill").color);
            Assert.Equal(colour, Player.runParticle.main.startColor);
            Assert.Equal(colour, Player.landParticle.main.startColor);
            Assert.Equal(colour, Player.damageParticle.main.startColor);
            Assert.Equal(1f, Player.playerShader.GetFloat("FlashTime"));
            Do("wait 10");
        }
        Assert.Equal(30f, Get<Slider>("Ability bar").maxValue);
        Assert.Equal("GreenPrimaryIcon", Get<Image>("Ability icon").sprite.name);

        // Left from the first colour wraps round to the last
        Do("left");
        // After the loop the colour is green, so one left gives yellow, which has an ability bar
        // max of 0 and the icon named nothing.
        Assert.Equal(Color.yellow, Get<Image>("Colour fill").color);
        Assert.Equal(0f, Get<Slider>("Ability bar").maxValue);
        Assert.Equal("nothing", Get<Image>("Ability icon").sprite.name);
    }

    [Fact]
    public void PrimaryAbility()
    {
        // Health starts one below maxHealth 10.
        Player.playerData.currHealth = 9;
        Do("primary");
        Assert.Equal(9, Player.playerData.currHealth);
        // A press right after the start leaves health at 9; after 1505 waits the same press brings
        // it to the maximum.
        Do("wait 1505", "primary");
        Assert.Equal(10, Player.playerData.currHealth);
        Assert.Equal(10, Get<Slider>("Health bar").value);
        Do("wait 1");
        Assert.InRange(Get<Slider>("Ability bar").value, 29.9f, 30f);
        // Switching to another colour changes what primary does, and this one logs its own line.
        Assert.Contains("Yellow power!", Do("left", "primary"));
    }

    [Fact]
    public void Whip()
    {
        // From x 119 the whip post, spanning 120 to 122, is in reach. The anchor's y of 5.5 is the
        // post's lower edge, 6 minus half of its height of 1.
        Place("Player", 119, 0.5f);
        Assert.Contains("sound: whip", Do("wait 2", "secondary"));
        Assert.True(Player.whipJoint.enabled);
        Assert.True(Player.lineRenderer.enabled);
        Assert.Equal(10f, Player.rb.mass);
        // While swinging, speed and gravity are raised from the player's values of 14 and 4.
        Assert.Equal(23f, Player.speed);
        Assert.Equal(15f, Player.gravityPower);
        Assert.Equal(5.5f, Player.whipJoint.connectedAnchor.y, 3);
        Assert.Equal(Player.whipJoint.connectedAnchor, (Vector2)Player.lineRenderer.GetPosition(0));
        Do("wait 1");
        Assert.Equal(Player.transform.position, Player.lineRenderer.GetPosition(1));
        Do("secondary up");
        // Letting go restores the values from Levels.Player: gravity 4, acceleration 9,
        // decceleration 5 and mass 1.
        Assert.Equal((4f, 9f, 5f, 1f), (Player.gravityPower, Player.acceleration, Player.decceleration, Player.rb.mass));
        Assert.False(Player.whipJoint.enabled || Player.lineRenderer.enabled);

        // Nothing in reach
        Place("Player", 0, 0.5f);
        Assert.DoesNotContain("sound: whip", Do("wait 2", "secondary"));
        Assert.Equal(1f, Player.rb.mass);
    }

    [Fact]
    public void SwimAndAir()
    {
        // x 106 and y -3 is the middle of the water.
        Place("Player", 106, -3);
        Do("wait 2", "move 1 -1", "wait 15");
        Assert.True(Player.rb.velocity.x > 2 && Player.rb.velocity.y < -2);
        // maxOxygen is 3, so 17 waits in the water take off only a little.
        Assert.InRange(Player.playerData.currOxygen, 2.9f, 2.95f);
        Assert.True(Find("Air bar").activeSelf);

        // At no air the player is hurt once an immunity period
        Player.playerData.currOxygen = 0;
        Assert.Contains("sound: damage", Do("move 0 0", "wait 1"));
        Do("wait 40");
        // With immunityTime 1, health drops to 9 once and stays there for 40 waits, then drops to
        // 8 after 60 more.
        Assert.Equal(9, Player.playerData.currHealth);
        Do("wait 60");
        Assert.Equal(8, Player.playerData.currHealth);

        Place("Player", 0, 0.5f);
        // The air bar stays shown for at least 50 waits after leaving the water and hides within
        // 20 more.
        Do("wait 50");
        Assert.True(Find("Air bar").activeSelf);
        Do("wait 20");
        Assert.False(Find("Air bar").activeSelf);
    }

    [Fact]
    public void GetHurtAndGameOver()
    {
        // The spikes at x 30 reach from 0 to 0.5, which overlaps the player's lower half.
        Place("Player", 30, 0.5f);
        Assert.Contains("sound: damage", Do("wait 1"));
        Assert.Equal(9, Player.playerData.currHealth);
        Assert.Equal(9, Get<Slider>("Health bar").value);
        Assert.Equal(1f, Player.playerShader.GetFloat("FlashTime"));
        Assert.True(Player.damageParticle.isPlaying);
        Assert.True(Player.rb.velocity.y > 0);
        // Time is slowed to half for a while after a hit and is back at 1 after 45 waits.
        Assert.Equal(0.5f, Time.timeScale);
        Do("wait 45");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(9, Player.playerData.currHealth);

        // Health 0 ends the game
        Player.playerData.currHealth = 1;
        // Immunity from the earlier hit has ended after 40 waits, so the spikes take the last
        // point.
        Do("wait 40");
        Assert.Equal(0, Player.playerData.currHealth);
        Do("wait 45");
        Assert.False(Player.gameObject.activeSelf);
    }

    [Fact]
    public void Interact()
    {
        // The guide's box spans x 5 to 7 and y 0 to 2, within interactSize 1.5 of the player, so
        // the arrow appears.
        Place("Player", 5, 0.5f);
        Do("wait 2");
        Assert.True(Find("Arrow").activeSelf);
        Do("interact");
        Assert.True(Get<Canvas>("Text box").enabled);
        Place("Player", 0, 0.5f);
        Do("wait 2");
        Assert.False(Find("Arrow").activeSelf);
    }

    [Fact]
    public void MovingPlatform()
    {
        // The platform is 0.5 thick and centred at y 2, so its top is at 2.25; y 2.75 rests the
        // 1-unit player on it at the gate's start, x 160.
        Place("Player", 160, 2.75f);
        Do("wait 3");
        Assert.Equal(Find("Sliding gate platform").transform, Player.transform.parent);
        Get<PlatformGate>("Sliding gate").Move();
        Do("wait 50");
        // While the gate moves the platform from 160 towards 170, the player is carried along as
        // its child.
        Assert.Equal(164f, Player.transform.position.x, 1);
        Place("Player", 150, 0.5f);
        Do("wait 3");
        Assert.Null(Player.transform.parent);
    }

    [Fact]
    public void FollowEnemy()
    {
        Follow follow = Get<Follow>("Follow enemy");
        // The player at 44 is 4 from the enemy at 48, within detectDistance 8.
        Place("Player", 44, 0.5f);
        Do("wait 1");
        Assert.True(follow.anim.GetBool("agro"));
        for (int i = 0; i < 150; i++)
        {
            // Clamped to maxSpeed before the step's own force
            Do("wait 1");
            // The limit of 5.4 leaves room above maxSpeed 5 for the step's own force.
            Assert.True(follow.rb.velocity.magnitude <= 5.4f);
        }
        // The enemy settles near offsetDistance 3 from the player.
        Assert.InRange(Vector2.Distance(follow.transform.position, Player.transform.position), 1.5f, 3.5f);

        // Too close, it backs off
        Place("Player", 44, 0.5f);
        Place("Follow enemy", 45, 0.5f);
        follow.rb.velocity = Vector2.zero;
        Do("wait 1");
        // Placed 1 unit to the right of the player, the enemy is pushed further right, away from
        // the player.
        Assert.True(follow.rb.velocity.x > 0);
    }

    [Fact]
    public void WanderEnemy()
    {
        Rigidbody2D body = Get<Rigidbody2D>("Wander enemy");
        Do("wait 10");
        // The walker starts at 65 on the ledge from 60 to 70 and heads left at its speed of 2.
        Assert.Equal(-2f, body.velocity.x);
        Do("wait 140");
        // After reaching the ledge's left end the walker turns round, with its x scale flipped to
        // -1.
        Assert.Equal(2f, body.velocity.x);
        Assert.Equal(-1f, body.transform.localScale.x);
        Assert.InRange(body.transform.position.x, 59.5f, 62f);
    }

    [Fact]
    public void Shooter()
    {
        // The player at 75 is 5 from the shooter at 80, within shootRange 12.
        Place("Player", 75, 0.5f);
        for (int i = 0; i < 110 && Find("Bullet") == null; i++)
        {
            Do("wait 1");
        }
        GameObject bullet = Find("Bullet");
        Vector2 toPlayer = Player.transform.position - bullet.transform.position;
        // The bullet starts at the shoot point, 1 left of the shooter at (80, 6.5).
        Assert.Equal(new Vector2(79, 6.5f), (Vector2)bullet.transform.position);
        // Its speed, 8, is aimed along the line to the player.
        Assert.Equal(toPlayer.normalized * 8, bullet.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(Mathf.Atan2(-toPlayer.y, -toPlayer.x) * Mathf.Rad2Deg + 90, bullet.transform.eulerAngles.z, 3);
        Do("wait 60");
        // Assert.False uses Unity's bool conversion for objects, which gives false once the bullet
        // has been destroyed.
        Assert.False(bullet);
    }

    [Fact]
    public void Spawner()
    {
        // The player at 88 is 4 from the spawner at 92, within spawnRange 8.
        Place("Player", 88, 0.5f);
        for (int i = 0; i < 160 && !Get<Animator>("Spawner").GetBool("spawn"); i++)
        {
            Do("wait 1");
        }
        Assert.True(Get<Animator>("Spawner").GetBool("spawn"));
        // The spawn flag is set before the enemy appears.
        Assert.Null(Find("Spawned enemy"));
        Do("wait 20");
        // The enemy appears at the spawn point, (0, 1) under the spawner at (92, 1).
        Assert.Equal(new Vector2(92, 2), (Vector2)Find("Spawned enemy").transform.position);
        Assert.False(Get<Animator>("Spawner").GetBool("spawn"));
    }

    [Fact]
    public void BreakableBlock()
    {
        Place("Player", 20.5f, 0.5f);
        Assert.Contains("sound: break", Do("attack"));
        Assert.True(Find("Block bits").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Get<Animator>("Breakable block").GetBool("shake"));
        Assert.Equal("cracked block", Get<SpriteRenderer>("Block art").sprite.name);
        // Two more hits, each after a wait, make three, which is hitsToBreak.
        Do("wait 25", "attack", "wait 25", "attack");
        Assert.NotNull(Find("Block art"));
        Do("wait 1");
        // The block's art is removed one wait after the third hit.
        Assert.Null(Find("Block art"));
    }

    [Fact]
    public void CrankAndCrankGate()
    {
        levelSwitch crank = Get<levelSwitch>("Crank");
        PlatformGate gate = Get<PlatformGate>("Crank gate");
        // The crank's box spans x 129.25 to 130.75, within reach of an attack from 128.5.
        Place("Player", 128.5f, 0.5f);
        string said = Do("attack", "wait 30");
        Assert.True(crank.amountCranked > 0);
        Assert.True(Get<SpriteRenderer>("Crank").size.x < 14);
        // The gate starts at y 3 and rises 0.3 per unit cranked, while its bearing turns 3 degrees
        // per unit.
        Assert.Equal(3 + crank.amountCranked * 0.3f, gate.transform.position.y, 3);
        Assert.Equal(crank.amountCranked * 3, gate.bearing.eulerAngles.z, 3);
        said += Do("attack", "wait 30", "attack", "wait 40");
        Assert.Contains("sound: crank_wind", said);
        Assert.Contains("sound: crank_jam", said);

        // The second crank takes the amount over
        float amount = crank.amountCranked;
        // Activate runs Crank 2's listeners in their wired order, NewCrank and then its switch.
        Get<Interactable>("Crank 2").Activate();
        Assert.Equal(Find("Crank 2"), gate.crank);
        Assert.Equal(amount, Get<levelSwitch>("Crank 2").amountCranked);
        Do("wait 1000");
        Assert.Equal(0, Get<levelSwitch>("Crank 2").amountCranked);
        // After 1000 waits the amount has fallen back to 0 and the gate is back at its start, y 3.
        Assert.Equal(3, gate.transform.position.y, 3);
    }

    [Fact]
    public void SlidingGate()
    {
        // From 155.5 an attack reaches the gate switch, which spans x 156.5 to 157.5.
        Place("Player", 155.5f, 0.5f);
        Do("attack", "wait 60");
        // The platform moves at the gate's speed of 4.
        Assert.Equal(4f, Get<Rigidbody2D>("Sliding gate platform").velocity.x);
        Assert.NotEqual(0, Get<PlatformGate>("Sliding gate").bearing.eulerAngles.z);
        Do("wait 90");
        // The platform stops at its destination, 170.
        Assert.Equal(170f, Find("Sliding gate platform").transform.position.x, 0);
        Assert.Equal(Vector2.zero, Get<Rigidbody2D>("Sliding gate platform").velocity);
        Do("attack", "wait 150");
        // The gate can be reversed, so a second hit sends it back to its start, 160.
        Assert.Equal(160f, Find("Sliding gate platform").transform.position.x, 0);
    }

    [Fact]
    public void SporePuff()
    {
        CircleCollider2D bounds = Get<CircleCollider2D>("Spore puff");
        ParticleSystem fog = Get<ParticleSystem>("Fog");
        Assert.True(bounds.enabled && fog.isPlaying);
        Assert.Equal(0.5f * 3.657f, bounds.radius, 4);
        // 3.14 times 0.25 is 3.14 times the radius of 0.5, squared.
        Assert.Equal(3.14f * 0.25f, fog.emission.rateOverTime, 4);
        // From x 32.5 an attack reaches the spore switch, which spans 33.5 to 34.5.
        Place("Player", 32.5f, 0.5f);
        Do("attack");
        Assert.False(bounds.enabled || fog.isPlaying);
        // A second hit switches the puff back on.
        Do("wait 25", "attack");
        Assert.True(bounds.enabled && fog.isPlaying);
    }

    [Fact]
    public void FruitPickup()
    {
        // The fruit pickup's box spans x 13 to 15 and y 1.5 to 3.5, so the player at 13 can
        // interact with it.
        Place("Player", 13, 0.5f);
        Do("wait 2", "interact", "wait 1");
        Assert.Null(Find("Fruit"));
        // Five pieces are released, matching pickupCount 5.
        Assert.Equal(5, Get<ParticleSystem>("Fruit pickup").GetParticles(new ParticleSystem.Particle[10]));
        Do("wait 90");
        // The counter stays at 0 for 90 waits and reaches 5 within 100 more.
        Assert.Equal("0", Get<TextMeshProUGUI>("Pickup counter").text);
        string said = Do("wait 100");
        Assert.Equal("5", Get<TextMeshProUGUI>("Pickup counter").text);
        Assert.Contains("sound: green_pickup", said);
    }

    [Fact]
    public void Dialogue()
    {
        Place("Player", 5.5f, 0.5f);
        Do("wait 2", "interact");
        TextMeshProUGUI text = Get<TextMeshProUGUI>("Text");
        Assert.True(Get<Canvas>("Text box").enabled);
        Assert.Equal(("Guide", Color.yellow), (Get<TextMeshProUGUI>("Name plate").text, Get<TextMeshProUGUI>("Name plate").color));
        // The player's controller is off while the text box is open.
        Assert.False(Player.enabled);
        Assert.Contains("sound: guide_talk", Do("wait 20"));
        // Part way through the typewriter effect, only some of the characters are visible.
        Assert.InRange(text.maxVisibleCharacters, 1, text.text.Length - 2);
        // The first next shows the rest of the line, and the next one moves on to the following
        // line.
        Do("next");
        Assert.Equal(text.text.Length, text.maxVisibleCharacters);
        Do("next");
        Assert.StartsWith("Right and left", text.text);
        Do("next", "next", "next");
        Assert.StartsWith("Good luck", text.text);
        Do("wait 300", "next");
        Assert.False(Get<Canvas>("Text box").enabled);
        Do("wait 10");
        // Control comes back a few waits after the text box closes.
        Assert.True(Player.enabled);
    }

    [Fact]
    public void Pause()
    {
        Do("pause");
        Assert.True(Find("Pause screen").activeSelf);
        // Pausing stops time, and a second pause restores it to 1.
        Assert.Equal(0f, Time.timeScale);
        Do("pause");
        Assert.False(Find("Pause screen").activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Levels()
    {
        // Game.Begin returns the log from laying out the level, which includes the looping music.
        Assert.Contains("sound: Plummet", Game.Begin("Level1"));
        // The exit spans x 249 to 251, within reach from 249.5.
        Place("Player", 249.5f, 0.5f);
        string said = Do("wait 2", "interact");
        Assert.Null(Find("Exit"));
        // Ground at (20, -3.5) is Level2's layout, so the exit has loaded the next level.
        Assert.Equal(new Vector2(20, -3.5f), (Vector2)Find("Ground").transform.position);
        Assert.Contains("sound: Plummet", said);
    }

    [Fact]
    public void AudioAndVolume()
    {
        AudioManager audio = Get<AudioManager>("AudioManager");
        Sound jump = audio.sounds.First(sound => sound.name == "jump");
        audio.Play("jump");
        Assert.Contains("sound: jump", Do("wait 0"));
        // The expected volume is 0.8 with a range of 0.04 either way, and pitch a range of 0.05
        // around 1.
        Assert.InRange(jump.source.volume, 0.76f, 0.84f);
        Assert.InRange(jump.source.pitch, 0.95f, 1.05f);
        // The crank at x 130 is farther than maxDist 40 from the listener, the player near x 0, so
        // the volume is 0.
        audio.PlayFromSource("jump", Find("Crank").transform);
        Assert.Equal(0f, jump.source.volume);
        audio.PlayFromSource("jump", Find("Fruit pickup").transform);
        // The fruit pickup at (14, 2.5) is about 14.1 from the player at (0, 0.5), between minDist
        // 10 and maxDist 40, so the volume is reduced but not to 0.
        Assert.InRange(jump.source.volume, 0.62f, 0.71f);
        audio.Play("Plummet");
        audio.PlayFromSource("Plummet", Find("Fruit pickup").transform);
        // Both plays of the looping music are logged with the looping mark.
        Assert.Equal(2, Do("wait 0").Split(", looping)").Length - 1);
        audio.SetVolume("jump", 0.3f);
        Assert.Equal(0.3f, jump.source.volume);
        audio.StopPlaying("jump");
        Assert.Contains("sound stopped: jump", Do("wait 0"));
        Do("volume master 0.5", "volume music 0.5", "volume sound 0.5");
        foreach ((string name, float shift) in new[] { ("Master", 0f), ("Music", -10f), ("Sounds", 7f) })
        {
            audio.mixerGroup.audioMixer.GetFloat(name, out float value);
            // Each mixer value is 20 times the natural log of 0.5, plus a fixed shift for its
            // group.
            Assert.Equal(Mathf.Log(0.5f) * 20 + shift, value, 3);
        }
    }

    [Fact]
    public void EditorLayout()
    {
        Assert.Equal("bush 2", Get<DecorObject>("Decor 2").sR.sprite.name);
        Assert.Equal("bush 3", Get<DecorObject>("Decor 3").sR.sprite.name);
        PlatformGate door = Get<PlatformGate>("Crank gate");
        // The Crank gate sits at y 3 and its destination at y 9, that is, the holder's y 6 minus
        // and plus length 3.
        Assert.Equal(new Vector2(138, 9), (Vector2)door.destination.position);
        Assert.Equal(new Vector2(138, 3), (Vector2)door.transform.position);
        Assert.Equal(new Vector2(5.8f, 40), door.rail.size);
        PlatformGate slider = Get<PlatformGate>("Sliding gate");
        Assert.Equal(new Vector2(170, 2), (Vector2)slider.destination.position);
        // The Sliding gate is at 160 and its destination at 170, that is, the holder's x 165 minus
        // and plus length 5.
        Assert.Equal(new Vector2(160, 2), (Vector2)slider.transform.position);
    }
}
