// One short test a job of ../shared/JOBS.md, each played on the example's level from its start.
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is global, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test builds a fresh level from its start.
    /// </summary>
    readonly Level level = Level.Build();

    Aquila Hero => level.hero;

    Animator Anim => level.hero.GetComponent<Animator>();

    Vector3 HeroAt => level.hero.transform.position;

    static int Count<T>() => Object.FindObjectsOfType<T>().Length;

    [Fact]
    public void RunAndFace()
    {
        // Moving 0.6 in ten frames at 0.02 s means a run speed of 3; facing right shows as isFlip
        // with an x scale of 1.
        Level.Play(1, KeyCode.RightArrow);
        float start = HeroAt.x;
        Level.Play(10, KeyCode.RightArrow);
        Assert.Equal(start + 0.6f, HeroAt.x, 3);
        Assert.True(Hero.isFlip && Hero.transform.localScale.x == 1 && Anim.GetFloat("Speed") == 1);
        Level.Play(20, KeyCode.LeftArrow);
        Level.Play(2);
        float stopped = HeroAt.x;
        Level.Play(10);
        Assert.True(stopped == HeroAt.x && stopped < start && !Hero.isFlip && Hero.transform.localScale.x == -1);
    }

    [Fact]
    public void JumpAndLandButNotJumpInTheAir()
    {
        Level.Play(1);
        Level.Play(1, KeyCode.Space);
        Assert.False(Hero.Grounded);
        Level.Play(10);
        float rising = Hero.rb.velocity.y;
        // A second Space in the air must add no lift, so gravity alone leaves the rise slower than
        // before.
        Level.Play(1, KeyCode.Space);
        Assert.True(Hero.rb.velocity.y < rising);
        Level.Play(60);
        Assert.True(Hero.Grounded);
        // Once landed, a 1.6 tall box centred at 0.8 puts the hero's feet on the floor top at y 0.
        Assert.Equal(0.8f, HeroAt.y, 3);
    }

    [Fact]
    public void WallGrabAndWallJump()
    {
        // The run and the jump carry the hero over the gap from 0 to 1, toward the Wall's left
        // face at x 1.
        Level.Play(25, KeyCode.RightArrow);
        Level.Play(1, KeyCode.Space, KeyCode.RightArrow);
        Level.Play(20, KeyCode.RightArrow);
        Assert.True(Anim.GetBool("IsGrab"));
        var hanging = HeroAt;
        Level.Play(5, KeyCode.RightArrow);
        Assert.Equal(hanging, HeroAt);
        Level.Play(1, KeyCode.Space, KeyCode.RightArrow);
        Level.Play(5, KeyCode.RightArrow);
        // The wall jump carries the hero away from the Wall, back by more than 0.2 and upward,
        // even though right is still held.
        Assert.True(HeroAt.x < hanging.x - 0.2f && HeroAt.y > hanging.y);
        Level.Play(8, KeyCode.RightArrow);
        Assert.Equal(3, Hero.rb.velocity.x);
    }

    [Fact]
    public void AttackKillsOnlyWhatIsInReach()
    {
        // At the start the enemy is 7 units away, so the swing sets Attack but leaves its health
        // at 3.
        Level.Play(1, KeyCode.Z);
        Assert.True(Anim.GetBool("Attack"));
        Assert.Equal(3, level.enemy.health);
        Level.Play(50, KeyCode.LeftArrow);
        Level.Play(20);
        // Standing in the EnemyWall must leave Grounded as the floor set it.
        Level.Play(1, KeyCode.Z);
        Assert.Equal(0, level.enemy.health);
        Level.Play(1);
        Assert.False(level.enemy);
        var explosion = Object.FindObjectsOfType<Explosion>().Single();
        Assert.Equal(level.enemy.pref.position, explosion.transform.position);
        var sound = explosion.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying && sound.clip == explosion.exp);
        Level.Play(30);
        // Thirty frames make 0.6 s, longer than the explosion's sec of 0.5.
        Assert.Equal(0, Count<Explosion>());
    }

    [Fact]
    public void CrouchHoldsStillAndCrouchAttacks()
    {
        Level.Play(1, KeyCode.DownArrow);
        Assert.True(Anim.GetBool("IsCrouch"));
        float x = HeroAt.x;
        Level.Play(10, KeyCode.DownArrow, KeyCode.LeftArrow);
        Assert.Equal(x, HeroAt.x);
        Assert.False(Anim.GetBool("CA"));
        Level.Play(1, KeyCode.DownArrow, KeyCode.Z);
        Assert.True(Anim.GetBool("CA"));
    }

    [Fact]
    public void JumpAttack()
    {
        Level.Play(1, KeyCode.Space);
        Level.Play(5);
        Assert.False(Anim.GetBool("JA"));
        Level.Play(1, KeyCode.Z);
        Assert.True(Anim.GetBool("JA"));
    }

    [Fact]
    public void TouchingTheEnemyHurtsAndKnocksBack()
    {
        // Sixty-three frames to the left bring the hero into the enemy, which costs one health,
        // plays the hit clip and turns the enemy to dirX −1.
        Level.Play(63, KeyCode.LeftArrow);
        Assert.Equal(2, Hero.health);
        Assert.True(Anim.GetBool("IsHurt"));
        var sound = Hero.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying && sound.clip == Hero.hit);
        Assert.Equal(-1, level.enemy.dirX);
        float x = HeroAt.x;
        Level.Play(3);
        float pushed = HeroAt.x;
        Level.Play(1);
        // Pushed away from the enemy a little in each frame, not all at once.
        Assert.True(pushed > x && HeroAt.x > pushed && HeroAt.x < x + 0.5f);
    }

    [Fact]
    public void DeathStopsTheSongPlaysTheDeathSongOnceAndFreezes()
    {
        Level.Play(63, KeyCode.LeftArrow);
        Level.Play(700);
        Assert.True(Anim.GetBool("IsDead"));
        Assert.False(level.music.levMusic.isPlaying);
        var at = HeroAt;
        Level.Play(50, KeyCode.LeftArrow);
        Assert.Equal(at, HeroAt);
        // Play resets a source's time to 0, so more than 0.9 s shows that the death song was not
        // restarted in at least the last 45 of these frames.
        Assert.True(level.music.death.time > 0.9f);
    }

    [Fact]
    public void BoomerangNeedsThePickupKillsAndExpires()
    {
        Level.Play(10);
        Level.Play(1, KeyCode.X);
        Assert.Equal(0, Count<Boomerang>());
        // Sixteen frames at up to 0.06 each take the hero's left edge from −2.4 past the pickup's
        // right edge at −3.25.
        Level.Play(16, KeyCode.LeftArrow);
        Assert.True(Hero.hasB);
        // The pickup is gone, and the Boomerang-tagged prefab is out of the scene, so no tagged
        // object is left.
        Assert.Null(GameObject.FindGameObjectWithTag("Boomerang"));
        Level.Play(1, KeyCode.X);
        var thrown = Object.FindObjectsOfType<Boomerang>().Single();
        Assert.Equal(Hero.boomer.position, thrown.transform.position);
        Level.Play(1);
        Level.Play(1, KeyCode.X);
        Assert.Equal(1, Count<Boomerang>());
        Assert.Equal(-5, thrown.rb.velocity.x, 3);
        Level.Play(40);
        Assert.False(level.enemy);
        Assert.Equal(0, Count<Boomerang>());
        Assert.Equal(1, Count<Explosion>());

        // One that hits nothing is removed after its sec.
        Level.Play(20);
        Level.Play(1, KeyCode.X);
        // The new throw is still there 199 frames, or 3.98 s, after X and is gone within 3 more,
        // so it lasts about 4 s.
        Level.Play(198);
        Assert.Equal(1, Count<Boomerang>());
        Level.Play(3);
        Assert.Equal(0, Count<Boomerang>());
    }

    [Fact]
    public void FallingInTheGapKillsTheHero()
    {
        // At 0.06 a frame the hero's centre moves from −2 to about 0.5, so its 0.8 width fits
        // within the gap from 0 to 1.
        Level.Play(42, KeyCode.RightArrow);
        Level.Play(60);
        Assert.False(Hero);
        Assert.True(level.music.death.isPlaying);
    }

    [Fact]
    public void EnemyPatrolsAndTurnsAtTheEnemyWall()
    {
        Level.Play(2);
        float x = level.enemy.transform.position.x;
        Level.Play(10);
        // Ten frames at speed 2 move the enemy 2 × 0.02 × 10 = 0.4.
        Assert.Equal(x + 0.4f, level.enemy.transform.position.x, 3);
        Assert.False(level.enemy.sprite.flipX);
        // Its right edge, starting at −8.5, reaches the EnemyWall's face at −5.1 after 3.4 / 0.04
        // = 85 frames, within these.
        Level.Play(90);
        Assert.Equal(-1, level.enemy.dirX);
        Assert.True(level.enemy.sprite.flipX);
    }

    [Fact]
    public void CameraFollowsTheHero()
    {
        Level.Play(10, KeyCode.RightArrow);
        Level.Play(1, KeyCode.Space);
        Level.Play(10);
        Assert.Equal(new Vector3(HeroAt.x, HeroAt.y, -10), level.camera.position);
    }

    [Fact]
    public void LevelSongPlaysFromTheStart()
    {
        Level.Play(1);
        Assert.True(level.music.levMusic.isPlaying);
        Assert.False(level.music.death.isPlaying);
    }
}
