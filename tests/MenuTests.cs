/*
 * Drives the main menu with typed names, slider moves and clicks through Host.Run, which returns
 * an empty string when a command succeeds and a message when it is refused. Play builds a fresh
 * Host and requires each command to succeed; TurnTests and MatchTests start from it. Parallel runs
 * are turned off because the tests read static state such as PlayerDataManager.instance.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Jobs 1 to 3: the main menu, played through the start's commands.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Starts the program and runs commands that must print nothing.
    /// </summary>
    internal static Host Play(params string[] _commands)
    {
        Host host = new Host();
        // A failing assertion stops at the first command whose output is not empty.
        foreach (string command in _commands) Assert.Equal("", host.Run(command));
        return host;
    }

    [Fact]
    public void PlayNeedsBothNames()
    {
        Host host = Play("type Name1 Ana");
        Assert.Contains("button Play: cannot be pressed", host.Show());

        host.Run("type Name2 Bob");
        Assert.Contains("button Play: can be pressed", host.Show());

        // Typing with no text clears Name1, so Play is refused again, and the refusal comes back
        // as output instead of a click.
        host.Run("type Name1");
        Assert.Equal("Play cannot be pressed\n", host.Run("click Play"));
    }

    [Fact]
    public void SlidersStoreRulesCutToInt()
    {
        // 4.7 rounds is stored as 4, truncated rather than rounded to 5, while the label still
        // shows the raw 4.7 on the menu.
        Host host = Play("slide Rounds 4.7", "slide RoundTime 12", "slide Eggs 7", "slide Traps 2");

        PlayerDataManager data = PlayerDataManager.instance;
        Assert.Equal((4, 12, 7, 2), (data.maxRounds, data.roundTime, data.maxEggs, data.maxTrap));
        Assert.Contains("text RoundsValue: 4.7", host.Show());

        // Once back from the game, the menu shows the stored values: the label reads 4 and the
        // typed name still fills a field.
        TurnTests.Run(host, "type Name1 Ana", "type Name2 Bob", "click Play", "wait 1.5", "click Pause", "click MainMenu", "wait 0.1");
        string screen = host.Show();
        Assert.Contains("slider RoundTime: 12", screen);
        Assert.Contains("text RoundsValue: 4", screen);
        Assert.Contains("field Name4: Bob", screen);
    }

    [Fact]
    public void PlayReachesTheGameWithSettingsKept()
    {
        Host host = Play("type Name1 Ana", "type Name2 Bob", "slide RoundTime 12");
        PlayerDataManager data = PlayerDataManager.instance;

        host.Run("click Play");
        Assert.Contains("sound: Click", host.Show());
        // Play does not change scene at once: a click sound and a transition panel come first, and
        // scene 1 appears only after the 1.5 s wait.
        Assert.Contains("image ChangeScenePanel", host.Show());

        host.Run("wait 1.5");
        string screen = host.Show();
        Assert.Contains("-- scene 1", screen);
        Assert.Contains("music: Game (loop)", screen);
        Assert.Contains("text PlayerName: Ana", screen);
        Assert.Contains("text Round: Round 1", screen);
        // The same PlayerDataManager object survives the scene load, which is how the round time
        // typed in the menu reaches the game.
        Assert.Same(data, PlayerDataManager.instance);
        Assert.Equal(12, data.roundTime);
    }
}
