/*
 * Each test drives a level through text commands given to Do, whose returned log text is searched
 * for sound, warning and error lines, while Place, Get and Field set or read scene objects
 * directly. Each test starts from Level1, begun in the constructor.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

// The rules and error paths that the game rests on
public class RuleTests
{
    public RuleTests()
    {
        // xUnit builds a new instance for each fact, so this begins Level1 again before every
        // test.
        Game.Begin("Level1");
    }

    [Fact]
    public void JumpInTheAirAndDashWithNoDirectionDoNothing()
    {
        Do("wait 1", "jump", "wait 5");
        // The upward velocity is saved a few waits after the first jump so the check below can
        // show that a second jump in the air leaves it unchanged.
        float rising = Player.rb.velocity.y;
        Assert.DoesNotContain("sound: jump", Do("jump"));
        Assert.Equal(rising, Player.rb.velocity.y);
        Do("wait 80");
        Assert.DoesNotContain("sound: dash", Do("dash"));
        Assert.Equal(Vector2.zero, Player.rb.velocity);
    }

    [Fact]
    public void SecondCollectCountsNothing()
    {
        Place("Player", 13, 0.5f);
        Do("wait 2", "interact", "wait 200", "interact", "wait 200");
        // The counter still reads 5 after the second interact, so collecting a second time adds
        // nothing.
        Assert.Equal("5", Get<TMPro.TextMeshProUGUI>("Pickup counter").text);
    }

    [Fact]
    public void PurpleIsSafeFromPoisonAndBlueFromDrowning()
    {
        Do("right", "right");
        Place("Player", 38, 0.5f);
        Assert.DoesNotContain("sound: damage", Do("wait 20"));
        Do("left", "wait 10");
        Place("Player", 106, -3);
        Do("wait 2");
        // With oxygen forced to zero, no damage follows while in this state, but one "left" brings
        // damage within two waits.
        Player.playerData.currOxygen = 0;
        Assert.DoesNotContain("sound: damage", Do("wait 100"));
        Do("left");
        Assert.Contains("sound: damage", Do("wait 2"));
    }

    [Fact]
    public void PauseStopsJumpingAndInteracting()
    {
        Place("Player", 5, 0.5f);
        Do("wait 2", "pause");
        Assert.DoesNotContain("sound: jump", Do("jump"));
        Do("interact");
        Assert.False(Get<Canvas>("Text box").enabled);
        Do("wait 10");
        Assert.Equal(new Vector2(5, 0.5f), (Vector2)Player.transform.position);
    }

    [Fact]
    public void TouchingAnEnemyHurtsUnlessDashingIntoIt()
    {
        Place("Player", 44, 0.5f);
        Place("Follow enemy", 47, 0.5f);
        Do("wait 1", "move 1 0", "dash", "wait 5");
        Assert.Equal(10, Player.playerData.currHealth);
        // The dash leaves player health at 10 and the enemy at 1.2, compared to three decimal
        // places.
        Assert.Equal(1.2f, Field<float>(Get<Enemy>("Follow enemy"), "currHealth"), 3);
        Do("move 0 0", "wait 60");
        Place("Follow enemy", Player.transform.position.x + 0.5f, 0.5f);
        Assert.Contains("sound: damage", Do("wait 1"));
        Assert.Equal(9, Player.playerData.currHealth);
    }

    [Fact]
    public void GatesThrowWhenMisused()
    {
        PlatformGate door = Get<PlatformGate>("Crank gate");
        Assert.Throws<InvalidOperationException>(() => door.Move());
        door.crank = null;
        // Update with no crank throws, and the same error then shows in the log of the next wait.
        Assert.Equal("No crank is set.", Assert.Throws<NullReferenceException>(() => door.Update()).Message);
        Assert.Contains("error: NullReferenceException: No crank is set.", Do("wait 1"));
    }

    [Fact]
    public void UnknownNamesAndCommandsOnlyTellSo()
    {
        Get<AudioManager>("AudioManager").Play("roar");
        // The log's first line is split off, so the warning must be the second line.
        Assert.Equal("  warning: Sound: roar not found!\n", Do("wait 0").Split('\n', 2)[1]);
        Assert.Equal("Not understood: fly\n", Do("fly"));
        Assert.Equal("Not a number: move one 0\n", Do("move one 0"));
        Assert.Equal(Vector2.zero, Player.rb.velocity);
    }
}
