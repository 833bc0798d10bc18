/*
 * These xUnit tests drive the scene scripts through the stub engine. Each test builds objects with
 * the helpers, advances time with Engine.Run and fires collisions with Engine.Trigger, then checks
 * health, active state, velocity, position and destruction. Engine and Input are static, so
 * objects, engine time and mouse state carry over from one test to the next, which is why the
 * assembly attribute makes the tests run one at a time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    /// <summary>
    /// This builds a tagged target with a collider and 5 health, so an expected hit shows as 4.
    /// </summary>
    static GameObject Thing(string tag)
    {
        var go = new GameObject(tag) { tag = tag };
        go.AddComponent<Collider>();
        go.AddComponent<DealDamage>().health = 5;
        return go;
    }

    static int Health(GameObject go) => go.GetComponent<DealDamage>().health;

    /// <summary>
    /// Running one frame here lets the new script receive Start before a test triggers it or reads
    /// its velocity.
    /// </summary>
    static BulletScript Bullet()
    {
        var go = new GameObject("bullet");
        go.AddComponent<Rigidbody>();
        var bullet = go.AddComponent<BulletScript>();
        Engine.Run(0.02f);
        return bullet;
    }

    /// <summary>
    /// The single Run gives the script its Start and first frame, and the destroy-time test counts
    /// from that frame.
    /// </summary>
    static GameObject Missile(float destroyTime)
    {
        var go = new GameObject("missile");
        go.AddComponent<Rigidbody>();
        var missile = go.AddComponent<SimpleBulletOrMissile>();
        missile.tagsToCheck = new[] { "Enemy", Tags.player, "Wall", "SightBounds" };
        missile.destroyTime = destroyTime;
        missile.direction = -1;
        Engine.Run(0.02f);
        return go;
    }

    /// <summary>
    /// This holds the left button for exactly one 0.02 s frame and then releases it, so each call
    /// is one mouse step; the axis values stay set afterwards.
    /// </summary>
    static void Drag(float mouseX, float mouseY)
    {
        Input.axes["Mouse X"] = mouseX;
        Input.axes["Mouse Y"] = mouseY;
        Input.mouseButtons[0] = true;
        Engine.Run(0.02f);
        Input.mouseButtons[0] = false;
    }

    [Fact]
    public void BulletFliesAndHitsThePlayerThroughItsChild()
    {
        var player = Thing(Tags.player);
        var child = new GameObject("arm");
        child.transform.parent = player.transform;
        var bullet = Bullet();
        bullet.SetFireDirection(-1);
        Engine.Run(0.02f);
        // The sign of the expected x follows the direction passed to SetFireDirection, while a
        // bullet left at its default is expected to move at +20.
        Assert.Equal(new Vector3(-20, 0, 0), bullet.GetComponent<Rigidbody>().velocity);
        // The collider belongs to the child, yet the damage is expected on the parent player, and
        // the bullet is expected to be deactivated rather than destroyed.
        Engine.Trigger(bullet.gameObject, child.AddComponent<Collider>());
        Assert.Equal(4, Health(player));
        Assert.False(bullet.gameObject.activeSelf);
    }

    /// <summary>
    /// In these rows, a player on layer 0 takes the hit and stops the bullet, a player on layer 8
    /// is passed through unharmed, an enemy is passed through, and a wall stops the bullet without
    /// damage.
    /// </summary>
    [Theory]
    [InlineData(Tags.player, 0, false, 4)]
    [InlineData(Tags.player, 8, true, 5)]
    [InlineData("Enemy", 0, true, 5)]
    [InlineData("Wall", 0, false, 5)]
    public void BulletPassesOrStops(string tag, int layer, bool flying, int health)
    {
        var other = Thing(tag);
        other.layer = layer;
        var bullet = Bullet();
        Engine.Trigger(bullet.gameObject, other.GetComponent<Collider>());
        Assert.Equal(flying, bullet.gameObject.activeSelf);
        Assert.Equal(health, Health(other));
    }

    [Fact]
    public void EachEnableGivesThePooledBulletPointEightSeconds()
    {
        var bullet = Bullet();
        var body = bullet.GetComponent<Rigidbody>();
        Engine.Run(0.4f);
        Engine.Trigger(bullet.gameObject, Thing(Tags.player).GetComponent<Collider>());
        bullet.gameObject.SetActive(true);
        body.velocity = Vector3.zero;
        // The 0.74 s since re-enabling is short of 0.8 s, and the earlier 0.42 s of flight must
        // not count toward it; the zeroed velocity is expected back at 20. The next 0.1 s takes
        // the total to 0.84 s, past 0.8.
        Engine.Run(0.74f);
        Assert.True(bullet.gameObject.activeSelf);
        Assert.Equal(new Vector3(20, 0, 0), body.velocity);
        Engine.Run(0.1f);
        Assert.False(bullet.gameObject.activeSelf);
    }

    [Fact]
    public void MissileHitsAnEnemyAndIsDestroyedAtOnce()
    {
        var enemy = Thing("Enemy");
        var missile = Missile(5f);
        Assert.Equal(new Vector3(-20, 0, 0), missile.GetComponent<Rigidbody>().velocity);
        Engine.Trigger(missile, enemy.GetComponent<Collider>());
        // The missile is checked only after a further frame, because the stub carries out Destroy
        // only at the end of a Run frame and (bool)missile turns false only then.
        Engine.Run(0.02f);
        Assert.Equal(4, Health(enemy));
        Assert.False((bool)missile);
    }

    /// <summary>
    /// Expected results: the player is damaged and the missile is gone after one frame; a wall
    /// removes it without damage; SightBounds leaves it for one frame but it is gone three frames
    /// later; Ground, not in tagsToCheck, leaves it alone.
    /// </summary>
    [Theory]
    [InlineData(Tags.player, 4, true, false)]
    [InlineData("Wall", 5, false, false)]
    [InlineData("SightBounds", 5, true, false)]
    [InlineData("Ground", 5, true, true)]
    public void MissileReactsOnlyToListedTags(string tag, int health, bool afterAFrame, bool afterFourFrames)
    {
        var other = Thing(tag);
        var missile = Missile(5f);
        Engine.Trigger(missile, other.GetComponent<Collider>());
        Engine.Run(0.02f);
        Assert.Equal(afterAFrame, (bool)missile);
        Engine.Run(0.06f);
        Assert.Equal(afterFourFrames, (bool)missile);
        Assert.Equal(health, Health(other));
    }

    [Fact]
    public void MissileIsGoneDestroyTimeAfterItsFirstUpdate()
    {
        var missile = Missile(0.3f);
        // Missile's own Run is the first frame, starting at engine time t0. Twelve more frames
        // bring time to t0 + 0.26, short of 0.3, and three after that bring it to t0 + 0.32.
        Engine.Run(0.24f);
        Assert.True((bool)missile);
        Engine.Run(0.06f);
        Assert.False((bool)missile);
    }

    [Fact]
    public void CameraOrbitsTargetWhileTheLeftButtonIsHeld()
    {
        var camera = new GameObject("camera");
        var body = camera.AddComponent<Rigidbody>();
        camera.transform.rotation = Quaternion.Euler(0, 85, 0);
        var orbit = camera.AddComponent<MouseRotating>();
        orbit.target = new GameObject("target").transform;
        orbit.target.position = new Vector3(1, 2, 3);
        Input.axes["Mouse X"] = 1;
        // Mouse X is set but no button is held, so this frame is expected to leave the camera at
        // the origin while giving the script its Start.
        Engine.Run(0.02f);
        Assert.True(body.freezeRotation);
        Assert.Equal(Vector3.zero, camera.transform.position);
        Drag(1, 0);
        // The expected point is 10 units from the target (1, 2, 3) along -x, at the target's
        // height and depth.
        Assert.Equal("(-9.00, 2.00, 3.00)", camera.transform.position.ToString());
    }

    [Fact]
    public void CameraPitchWrapsOneTurnThenClamps()
    {
        var camera = new GameObject("camera").AddComponent<MouseRotating>();
        camera.target = camera.transform;
        Engine.Run(0.02f);
        Drag(0, -125);
        Drag(0, -125);
        // Two downward steps of 125 are expected to give a pitch of 20, and one step back gives
        // -20, so the pitch wraps once and is then held in range.
        Assert.Equal(20f, camera.transform.eulerAngles.x, 3);
        Drag(0, 125);
        Assert.Equal(-20f, camera.transform.eulerAngles.x, 3);
    }

    [Fact]
    public void ZoomChangesTheDistanceAndComesBackToOne()
    {
        var camera = new GameObject("camera").AddComponent<MouseRotating>();
        // No Run is needed for ChangeDistance. An expected 7 after -3 implies a starting distance
        // of 10, and -7 would then reach 0, but 1 is expected.
        camera.ChangeDistance(-3);
        Assert.Equal(7f, camera.distance);
        camera.ChangeDistance(-7);
        Assert.Equal(1f, camera.distance);
    }
}
