/*
 * Walks the menu flow through Play's typed commands: the cut scene into the main menu, the menu
 * buttons and keys, the music switches, the game timer and the game-over screen. Each test
 * restarts with Scenes.Start or StartGame and checks the active scene, on-screen texts, which
 * clips are playing, or Application.hasQuit.
 */
using UnityEngine;
using UnityEngine.Video;
using Xunit;
using static Play;

public class MenuFlowTests
{
    [Fact]
    public void CutScenePlaysItsClipThenLoadsTheMenuAtItsLengthPlusATenth()
    {
        Scenes.Start();
        VideoPlayer video = Object.FindObjectOfType<VideoPlayer>();
        Assert.True(video.isPlaying);
        // At the clip length plus 0.08 s the cut scene is still active, and 0.02 s later the menu
        // has loaded.
        Run("wait " + (Scenes.CLIP_LENGTH + 0.08f));
        Assert.Equal("StartingCutScene", Scene());
        Run("wait 0.02");
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void OneAudioManagerSurvivesEveryLoadAndAReloadedCopyDestroysItself()
    {
        StartGame();
        AudioManager audio = AudioManager.Instance;
        // After a full 60-second game, Escape on game over returns to the menu; the AudioManager
        // from the start is the only one, and only two AudioSources exist, so no copy from the
        // reloaded scenes remains.
        Run("wait 61", "press Escape", "wait 0.1");
        Assert.Equal("MainMenu", Scene());
        Assert.Same(audio, Assert.Single(Object.FindObjectsOfType<AudioManager>()));
        Assert.Single(Object.FindObjectsOfType<UIManager>());
        Assert.Equal(2, Object.FindObjectsOfType<AudioSource>().Length);
    }

    [Fact]
    public void PlayStartsTheGameAndSwitchesTheMusic()
    {
        Scenes.Start();
        Run("wait 3.2");
        Assert.True(Playing("MainMenuLoop"));
        // Clicking MainMenu while already on the main menu stays there.
        Run("click MainMenu");
        Assert.Equal("MainMenu", Scene());
        Run("click Play");
        Assert.Equal("Game", Scene());
        Assert.False(Playing("MainMenuLoop"));
        Assert.True(Playing("GameSound"));
    }

    [Theory]
    [InlineData("press Escape")]
    [InlineData("press Joystick1Button7")]
    [InlineData("click Back")]
    [InlineData("click Exit")]
    public void BackOrExitOnTheMenuQuits(string command)
    {
        Scenes.Start();
        Run("wait 3.2");
        // hasQuit starts false on each run, and each of the four commands sets it from the menu.
        Assert.False(Application.hasQuit);
        Run(command);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void TimerCountsDownAndEndsTheGameOnceWhileEscapeDoesNothing()
    {
        Scenes.Start();
        Run("wait 3.2", "click Play");
        Assert.Equal("01:00", Text("Timer"));
        Run("wait 0.02");
        // The timer shows 01:00 at Play and 00:59 after 0.02 s, so the display drops partial
        // seconds.
        Assert.Equal("00:59", Text("Timer"));
        // Escape during play neither quits nor leaves the game; at 00:00 the scene is still Game,
        // and one second later it is GameOver.
        Run("press Escape", "wait 59");
        Assert.Equal("Game", Scene());
        Assert.False(Application.hasQuit);
        Assert.Equal("00:00", Text("Timer"));
        Run("wait 1");
        Assert.Equal("GameOver", Scene());
        GameOverUIManager gameOver = Object.FindObjectOfType<GameOverUIManager>();
        // Raising the game-over event a second time leaves the same GameOverUIManager, so the
        // game-over scene is not loaded again.
        Scenes.GameOverEvent.Raise();
        Run("wait 0.1");
        Assert.Same(gameOver, Object.FindObjectOfType<GameOverUIManager>());
    }

    [Theory]
    [InlineData(300, 100, "Red Team wins: 300")]
    [InlineData(100, 200, "Green Team wins: 200")]
    [InlineData(100, 100, "Tie")]
    public void GameOverNamesTheWinner(int red, int blue, string text)
    {
        StartGame();
        // Scores are set directly through the scored events; blue's win is shown as Green, and
        // equal scores give Tie.
        Scenes.RedTeamScoredEvent.Raise(red);
        Scenes.BlueTeamScoredEvent.Raise(blue);
        Run("wait 61");
        Assert.Equal(text, Text("WinnerText"));
    }

    [Theory]
    [InlineData("press Escape")]
    [InlineData("click MainMenu")]
    public void GameOverReturnsToTheMenuAndANewGameStartsAtZero(string command)
    {
        StartGame();
        Scenes.RedTeamScoredEvent.Raise(100);
        // Leaving game over restores the menu music, and the next Play resets red's score from 100
        // to 0.
        Run("wait 61", command);
        Assert.Equal("MainMenu", Scene());
        Assert.True(Playing("MainMenuLoop"));
        Assert.False(Playing("GameSound"));
        Run("click Play");
        Assert.Equal(0, Scenes.GameData.RedTeamScore);
    }
}
