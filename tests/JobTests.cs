using UnityEngine;
using Xunit;
using static Play;

public class JobTests
{
    public JobTests()
    {
        Game.Begin("Level1");
    }

    [Fact]
    public void J1_Run()
    {
        Do("move 1 0", "wait 25");
        Assert.InRange(Player.rb.velocity.x, 13f, 14.01f);
        Assert.True(Player.runParticle.isPlaying);
        Assert.True(Player.GetComponent<Animator>().GetBool("walk"));
        Assert.Equal(0.2f, Player.transform.localScale.x);
        Assert.Equal(2f, Find("Arrow").transform.localScale.x);
        Do("move -1 0", "wait 25");
        Assert.Equal(-0.2f, Player.transform.localScale.x);
        Assert.Equal(-2f, Find("Arrow").transform.localScale.x);
        Do("move 0 0", "wait 25");
        Assert.InRange(Player.rb.velocity.x, -1f, 0f);
    }
}
