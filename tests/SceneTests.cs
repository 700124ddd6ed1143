// Tests of the scripts and their rules, through the host; one class, as the stand-ins hold static state.
using System.Linq;
using Mirror;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void ServerStartSpawnsSpheresAtSpawnPoint()
    {
        // The spawned dictionary is static and shared by every test, so only identities added
        // after this count are checked.
        int before = NetworkClient.spawned.Count;
        Host.StartServer();
        // Ten of the new identities are expected at height 5.
        Assert.Equal(10, NetworkClient.spawned.Values.Skip(before).Count(identity => identity.transform.position.y == 5));
    }

    [Fact]
    public void MoveEasesTowardClampedAxisWithXMirrored() => Assert.Equal("velocity (-0.71, 0, 0.71) hat on carried 0", Host.Frame(Host.SpawnPlayer(false), "w d"));

    [Fact]
    public void SpaceSpawnsObjectCarriedByPlayer() => Assert.EndsWith("carried 1", Host.Frame(Host.SpawnPlayer(false), "space"));

    [Fact]
    public void HTogglesHatOffThenOn()
    {
        var player = Host.SpawnPlayer(false);
        Assert.Contains("hat off", Host.Frame(player, "h"));
        Assert.Contains("hat on", Host.Frame(player, "h"));
    }

    [Fact]
    public void FirstPersonTurnsMovesAlongNewFacingAndJumpsOncePerPressFromTheGround()
    {
        var player = Host.SpawnPlayer(true);
        Host.Frame(player, "90");
        // After the turn of 90, w is expected to give x = 12 rather than z.
        Assert.StartsWith("velocity (12, -0.39, 0)", Host.Frame(player, "w"));
        Assert.StartsWith("velocity (0, 5, 0)", Host.Frame(player, "space"));
        // 4.8 is 5 less one gravity step, 9.81 × 0.02 ≈ 0.196, so space held over a second frame
        // does not jump again.
        Assert.StartsWith("velocity (0, 4.8, 0)", Host.Frame(player, "space"));
        Host.Frame(player, "");
        player.transform.position = Vector3.up;
        // 4.41 is 4.80 less two more gravity steps, for the empty frame and this one, so no jump
        // starts at height 1.
        Assert.StartsWith("velocity (0, 4.41, 0)", Host.Frame(player, "space"));
        player.transform.position = Vector3.zero;
        // Back at y = 0, a fresh press is expected to give the full 5 again.
        Assert.StartsWith("velocity (0, 5, 0)", Host.Frame(player, "space"));
    }

    [Fact]
    public void NaNOrInfiniteAxisGivesZero()
    {
        foreach (var bad in new[] { float.NaN, float.PositiveInfinity })
        {
            var player = Host.SpawnPlayer(false);
            // A NaN or infinite x with y = 1 must not leak into the velocity.
            player.GetComponent<PlayerInput>().playerActions.Move.value = new Vector2(bad, 1);
            player.SendMessage("Update");
            player.SendMessage("FixedUpdate");
            Assert.Equal(Vector3.zero, player.GetComponent<Rigidbody>().linearVelocity);
        }
    }

    [Fact]
    public void PlayerThatIsNotLocalIgnoresInput()
    {
        var player = Host.SpawnPlayer(false);
        // The flag is cleared after spawning, so the frame's keys are expected to leave the
        // default string unchanged.
        player.GetComponent<NetworkIdentity>().isLocalPlayer = false;
        Assert.Equal("velocity (0, 0, 0) hat on carried 0", Host.Frame(player, "w space h"));
    }
}
