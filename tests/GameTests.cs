/*
 * Plays whole games through the shared Play helpers and checks spawning, walking, turning, block
 * spawners, dragging, locking and scoring against what the scenes leave behind. Each test begins a
 * fresh run with StartGame or Scenes.Start. Positions are compared exactly, so every expected
 * value is a whole cell or a fixed resting or carried height.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
    [Fact]
    public void TwoVersusTwoSpawnsFourPlayersAndOneVersusOneTwo()
    {
        // In 2v2, players 1 and 3 spawn on the left at x 1 and players 2 and 4 on the right at x
        // 10, with team-mates at z 1 and z 6; player 4 is on the blue team.
        StartGame("2v2");
        Assert.Equal(new Vector3(1, 0, 1), Player(1).transform.position);
        Assert.Equal(new Vector3(1, 0, 6), Player(3).transform.position);
        Assert.Equal(new Vector3(10, 0, 1), Player(2).transform.position);
        Assert.Equal(new Vector3(10, 0, 6), Player(4).transform.position);
        Assert.Equal(Team_Id.BLUE, Player(4).PlayerTeamId);

        // A second run picks 2v2 and then 1v1 before Play, so the later choice must win: only two
        // players spawn, on the same left and right cells.
        Scenes.Start();
        Run("wait 3.2", "click 2v2", "click 1v1", "click Play", "wait 0.1");
        Assert.Equal(2, Object.FindObjectsOfType<PlayerController>().Length);
        Assert.Equal(new Vector3(1, 0, 1), Player(1).transform.position);
        Assert.Equal(new Vector3(10, 0, 1), Player(2).transform.position);
    }

    [Fact]
    public void WalkingFollowsTheCameraAtItsSpeedAndStopsAtTheGridsEdge()
    {
        StartGame();
        // Holding right for 0.98 s moves player 1 from x 1 to x 5, about four units a second, and
        // sets RunningSpeed to 1.
        Run("axis Horizontal1 1", "wait 0.98");
        Transform player = Player(1).transform;
        Animator animator = player.GetComponent<Animator>();
        Assert.Equal(5, player.position.x, 3);
        Assert.Equal(1, animator.GetFloat("RunningSpeed"));
        Run("axis Horizontal1 0", "axis Vertical1 1");
        // Right after the vertical axis is set, z has moved only 0.08 from its spawn at 1.
        Assert.Equal(1.08f, player.position.z, 3);
        // Three seconds of up presses the player against the top edge; once the stick is released,
        // RunningSpeed falls back to 0.
        Run("wait 3", "axis Vertical1 0");
        Assert.Equal(0, animator.GetFloat("RunningSpeed"));
        Run("axis Horizontal1 1", "wait 3");
        // The grid clamps the player at (11, 0, 7) going up-right and at the origin going
        // down-left.
        Assert.Equal(new Vector3(11, 0, 7), player.position);
        Run("axis Horizontal1 -1", "axis Vertical1 -1", "wait 5");
        Assert.Equal(new Vector3(0, 0, 0), player.position);
    }

    [Fact]
    public void TurningFollowsTheRightStickAndACentredStickKeepsTheFacing()
    {
        StartGame();
        Run("axis HorizontalRightJoystick1 1");
        Transform player = Player(1).transform;
        // A single right-stick command only starts the turn, so forward.x lies between 0.05 and
        // 0.5; after 2 s the player faces +x, and 1 s with a centred stick keeps that facing.
        Assert.InRange(player.forward.x, 0.05f, 0.5f);
        Run("wait 2", "axis HorizontalRightJoystick1 0", "wait 1");
        Assert.Equal(1, player.forward.x, 2);
    }

    [Fact]
    public void ASpawnerKeepsOneBlockWaitingAndSpawnsAnotherWhenItLeaves()
    {
        StartGame();
        Run("wait 1");
        // The spawners sit off the grid at x -1 and x 11 on row z 3; Carry must return the block
        // that was waiting there, and 0.1 s after it leaves a different block waits.
        TileController waiting = Assert.Single(BlocksAt(-1, 3));
        Assert.Single(BlocksAt(11, 3));
        Assert.Same(waiting, Carry(1, 0, 3, 4, 3));
        Run("wait 0.1");
        Assert.NotSame(waiting, Assert.Single(BlocksAt(-1, 3)));
    }

    [Fact]
    public void ABlockPlacedOnItsSpawnerLetsTheSpawnerSpawnAnother()
    {
        StartGame();
        TileController placed = Carry(2, 11, 3, 11, 3);
        // Dropping on the spawner's own cell puts the block at the resting height 0.01, and the
        // spawner still spawns a second block on that cell.
        Assert.Equal(new Vector3(11, 0.01f, 3), placed.transform.position);
        Run("wait 0.1");
        Assert.Equal(2, BlocksAt(11, 3).Length);
    }

    [Fact]
    public void ADraggedBlockSnapsAndClampsThenDropsInTheDraggersColourUnlessItLandsOnAnother()
    {
        StartGame();
        Walk(1, 0, 3);
        Run("wait 0.02");
        TileController block = Assert.Single(BlocksAt(-1, 3));
        // Standing next to the waiting block highlights it before anything is held.
        Assert.Equal("Highlight", Look(block));
        Run("hold joystick 1 button 4", "hold joystick 1 button 5");
        Walk(1, 11, 7);
        int width = block.TileElements.Count / 2;
        // The carried block is held at height 0.3 and clamped so it stays on the grid: with 4
        // elements, width is 2 and x is 10; z stops at 6 rather than 7.
        Assert.Equal(new Vector3(12 - width, 0.3f, 6), block.transform.position);
        Walk(1, 4.3f, 1.2f);
        // While carried, the position snaps to whole cells, so a player at (4.3, 1.2) holds the
        // block at (4, 1).
        Assert.Equal(new Vector3(4, 0.3f, 1), block.transform.position);
        // Releasing button 4 lowers the block to 0.01 and adds 100 points per element to red's
        // score; once the player walks away, the block shows the red material.
        Run("release joystick 1 button 4", "wait 0.02");
        Assert.Equal(new Vector3(4, 0.01f, 1), block.transform.position);
        string score = (100 * block.TileElements.Count).ToString();
        Assert.Equal(score, Text("RedTeamScore"));
        Walk(1, 8, 1);
        Assert.Equal("Red", Look(block));

        TileController refused = Carry(1, 0, 3, 4, 1);
        // A second block dropped on that occupied cell stays raised at 0.3, is no longer grabbed,
        // keeps the default look and scores nothing.
        Assert.Equal(new Vector3(4, 0.3f, 1), refused.transform.position);
        Assert.Equal("Default", Look(refused));
        Assert.False(refused.IsGrabbed);
        Assert.Equal(score, Text("RedTeamScore"));

        // Of three blocks on one cell one is taken away; the two left still overlap and refuse a drop.
        Carry(1, 0, 3, 4, 1);
        Carry(1, 4, 1, 8, 5);
        Assert.Equal("Default", Look(Carry(1, 4, 1, 4, 1)));
    }

    [Fact]
    public void ABlockAnotherPlayerCarriesOffIsOutOfReach()
    {
        StartGame();
        Walk(1, 0, 3);
        TileController taken = Carry(2, 0, 3, 5, 5);
        Walk(1, 1, 1);
        Run("hold joystick 1 button 4", "hold joystick 1 button 5");
        Assert.Equal(new Vector3(5, 0.01f, 5), taken.transform.position);
    }

    [Fact]
    public void AFullRedColumnLocksAndCanNoLongerBeGrabbed()
    {
        StartGame();
        // Red drops at z 0, 2 and 4 along x 1; the drop at z 6 makes four blocks in that column.
        foreach (float z in new[] { 0f, 2f, 4f }) Carry(1, 0, 3, 1, z);
        // Player 2 has a red block selected when the last drop locks it.
        Walk(2, 1, 4);
        Carry(1, 0, 3, 1, 6);
        TileController[] column = Object.FindObjectsOfType<TileController>().Where(t => t.transform.position.x == 1).ToArray();
        Assert.Equal(4, column.Length);
        Assert.All(column, t => Assert.Equal("RedLocked", Look(t)));

        // Carrying from the locked cells moves nothing; each block reports IsBlocked and stays at
        // x 1.
        Carry(1, 1, 0, 5, 0);
        Carry(2, 1, 4, 5, 4);
        Assert.All(column, t => Assert.True(t.IsBlocked && t.transform.position.x == 1));

        // Blue counts from the last column, world x 10. A 2-wide block there reaches into the blue
        // lane and is refused at z 2 or 4 once the next block waits there; this order suits the seed.
        foreach (float z in new[] { 0f, 6f, 2f, 4f }) Carry(2, 11, 3, 10, z);
        // Every block at x 10 turns BlueLocked.
        Assert.All(Object.FindObjectsOfType<TileController>().Where(t => t.transform.position.x == 10), t => Assert.Equal("BlueLocked", Look(t)));

        // A block left behind for a spot beside the locked blue column is out of reach.
        Walk(2, 11, 3);
        Walk(2, 9, 3);
        Run("hold joystick 2 button 4", "hold joystick 2 button 5");
        // Holding both buttons beside the locked column grabs no block.
        Assert.DoesNotContain(Object.FindObjectsOfType<TileController>(), t => t.IsGrabbed);
    }

    [Fact]
    public void EachTeamsScoreShowsItsTotalAndGameDataHoldsItFromZero()
    {
        Scenes.Start();
        Scenes.GameData.RedTeamScore = 500;
        Run("wait 3.2", "click Play", "wait 0.04");
        // A red score of 500 set before Play is reset to 0 when the game starts.
        Assert.Equal(0, Scenes.GameData.RedTeamScore);
        // Each score is 100 per element of the team's dropped blocks, both on screen and in
        // GameData.
        int red = Carry(1, 0, 3, 3, 1).TileElements.Count + Carry(1, 0, 3, 3, 5).TileElements.Count;
        int blue = Carry(2, 11, 3, 8, 3).TileElements.Count;
        Assert.Equal((100 * red).ToString(), Text("RedTeamScore"));
        Assert.Equal((100 * blue).ToString(), Text("BlueTeamScore"));
        Assert.Equal(100 * red, Scenes.GameData.RedTeamScore);
        Assert.Equal(100 * blue, Scenes.GameData.BlueTeamScore);
    }
}
