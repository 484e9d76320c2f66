/*
 * Plays whole matches through the host's text commands, then checks the final panel and what
 * Retry, Swap and MainMenu reset. WholeRound chains TurnTests' helpers for one alien turn and then
 * one astronaut turn, laying eggs by pressing Action. Results are read from the screen text that
 * Show returns and from the shared PlayerDataManager.instance.
 */
using Xunit;

/// <summary>
/// Jobs 13 and 14: the end of a match, pause, and new matches.
/// </summary>
public class MatchTests
{
    /// <summary>
    /// One whole round: the alien and then the astronaut press Action that many times.
    /// </summary>
    private static void WholeRound(Host _host, int _alienEggs, int _astronautEggs, string _upgrade = null)
    {
        TurnTests.Round(_host);
        for (int i = 0; i < _alienEggs; i++) TurnTests.Run(_host, "click Action");
        TurnTests.EndRound(_host);
        // The upgrade goes only to the astronaut's turn, since the astronaut picks one before its
        // first countdown and the alien never does.
        TurnTests.Round(_host, _upgrade);
        for (int i = 0; i < _astronautEggs; i++) TurnTests.Run(_host, "click Action");
        TurnTests.EndRound(_host);
    }

    [Fact]
    public void FinalPanelNamesTheWinnerOrADraw()
    {
        // A round time of 2 s, 5 eggs and 1 round, so one WholeRound ends the match: the alien
        // lays 1 egg and the astronaut 2, so Bob, the second name, wins with the astronaut's icon.
        Host host = TurnTests.Begin(2, 5, 1);
        WholeRound(host, 1, 2, "Faster");
        string screen = host.Show();
        Assert.Contains("text Winner: Bob", screen);
        Assert.Contains("image AstronautIcon", screen);
        Assert.DoesNotContain("AlienIcon", screen);

        TurnTests.Run(host, "click Retry", "wait 0.1");
        Assert.DoesNotContain("Winner", host.Show());
        // With no eggs laid on either side the scores tie, and the panel shows neither icon.
        WholeRound(host, 0, 0, "Faster");
        screen = host.Show();
        Assert.Contains("text Winner: draw", screen);
        Assert.DoesNotContain("Icon", screen);
    }

    [Fact]
    public void PauseThenRetrySwapOrMainMenuStartsAtRoundOne()
    {
        // One-second rounds with the default 3 rounds, so the match is still running when Pause is
        // clicked, and the pause panel reuses the Winner text.
        Host host = TurnTests.Begin(1);
        PlayerDataManager data = PlayerDataManager.instance;
        WholeRound(host, 1, 0, "Faster");
        TurnTests.Run(host, "click Pause");
        Assert.Contains("text Winner: Pause", host.Show());

        TurnTests.Run(host, "click Retry", "wait 0.1");
        // Before Retry the alien's single egg had made scorePlayer[0] 1; Retry brings back round
        // 1, a score of 0 and the full stock of 5 eggs.
        Assert.Equal((1, 0, 5), (data.currentRound, data.scorePlayer[0], data.currentEggs[0]));
        Assert.Contains("text PlayerName: Ana", host.Show());

        WholeRound(host, 1, 0, "Faster");
        TurnTests.Run(host, "click Pause", "click Swap", "wait 0.1");
        Assert.Equal((1, 0), (data.currentRound, data.scorePlayer[0]));
        // After Swap the first turn belongs to Bob instead of Ana.
        Assert.Contains("text PlayerName: Bob", host.Show());

        WholeRound(host, 1, 0, "Faster");
        // Going through the main menu needs a new Play and 1.5 s for the scene change, and it
        // starts again at round 1.
        TurnTests.Run(host, "click Pause", "click MainMenu", "wait 0.1", "click Play", "wait 1.5");
        Assert.Equal((1, 0), (data.currentRound, data.scorePlayer[0]));
        Assert.Contains("text Round: Round 1", host.Show());
    }
}
