/*
 * Checks the game through the console words of Game.Step on the stub engine, with one level or
 * menu per test. The constructor clears GameOver.instance and calls Game.Build, so each test
 * starts with no objects, routines or quit flag left from the one before. Play then loads a scene
 * by build index and feeds it space-separated words.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    const string PlaceTwo = "right right left down right left down";

    public GameTests()
    {
        GameOver.instance = null;
        Game.Build();
    }

    static void Play(int scene, string words)
    {
        SceneManager.LoadScene(scene);
        Array.ForEach(words.Split(), Game.Step);
    }

    static Vector3 Player => Engine.Find<Player_control>()[0].transform.position;
    static Box FirstBox => Engine.Find<Box>()[0];
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void ArrowsMoveOneCellAndWallsStop()
    {
        Play(1, "left up right down");
        // From (1, -1), left and up hit walls, right goes to (2, -1) and down goes to (2, -2).
        Assert.Equal(new(2, -2, 0), Player);
    }

    [Fact]
    public void PushedBoxMovesOneCellIsCountedOnTargetsAndStopsThePlayerAtWalls()
    {
        Play(1, "right right");
        var sprite = FirstBox.GetComponent<SpriteRenderer>();
        Assert.Equal(FirstBox.completedColor, sprite.color);
        Assert.Equal(1, GameOver.instance.numBoxes);
        Game.Step("right");
        Game.Step("right");
        Assert.Equal(Engine.Find<SpriteRenderer>()[1].color, sprite.color);
        Assert.Equal(0, GameOver.instance.numBoxes);
        // The box left the target at x = 4 on the third right; on the fourth, the wall at x = 6
        // stops both box and player.
        Assert.Equal(new(5, -1, 0), FirstBox.transform.position);
        Assert.Equal(new(4, -1, 0), Player);
    }

    [Fact]
    public void ThreeBoxesWinLevelOneTwoSecondsLaterButNotLevelThree()
    {
        Play(1, PlaceTwo);
        Engine.Frame(KeyCode.RightArrow);
        GameOver.instance.IncrementBoxCount(false);
        GameOver.instance.IncrementBoxCount(true);
        // At the stub's ten frames per second, twenty frames are two seconds.
        for (int frame = 0; frame < 20; frame++)
        {
            Assert.Equal(1, Scene);
            Engine.Frame();
        }
        Assert.Equal(2, Scene);
        Play(3, PlaceTwo + " right");
        Assert.Equal(3, GameOver.instance.numBoxes);
    }

    [Fact]
    public void RReloadsTheLevelAndKeepsOneGameOver()
    {
        Play(1, "right right");
        var kept = GameOver.instance;
        Game.Step("r");
        Assert.Equal(new(3, -1, 0), FirstBox.transform.position);
        Assert.Same(kept, Assert.Single(Engine.Find<GameOver>()));
        Assert.Equal(0, kept.numBoxes);
    }

    [Fact]
    public void MenuPlaysAndQuits()
    {
        Play(0, "play");
        Assert.Equal(1, Scene);
        Play(0, "quit");
        Assert.True(Application.quitRequested);
    }
}
