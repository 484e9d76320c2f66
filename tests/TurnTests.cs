/*
 * Plays whole turns through the host's commands and checks movement, eggs, mines and turn changes
 * on the screen text and on game objects. The helpers chain in a fixed order: Begin stops at the
 * alien's start panel, Round clicks Start and runs out the countdown, EndRound waits for the next
 * start panel, and Walk taps arrows. The alien is player1, named Ana, and starts at 1,1. The
 * astronaut is player2 and starts at 7,5, where the camera sits at its turn.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 4 to 12: whole turns played through the start's commands.
/// </summary>
public class TurnTests
{
    /// <summary>
    /// From the menu to the alien's start panel.
    /// </summary>
    internal static Host Begin(int _roundTime, int _eggs = 5, int _rounds = 3)
    {
        // Both names must come first, because Play is refused without them; the sliders must be
        // set before Play; and the 1.5 s covers the scene change.
        return MenuTests.Play("type Name1 Ana", "type Name2 Bob", $"slide RoundTime {_roundTime}", $"slide Eggs {_eggs}", $"slide Rounds {_rounds}", "click Play", "wait 1.5");
    }

    /// <summary>
    /// Start, then the round 1 upgrade when one is named, then the countdown.
    /// </summary>
    internal static void Round(Host _host, string _upgrade = null)
    {
        // The 0.1 s lets the upgrade buttons or the countdown appear; 3.1 s then outlasts the
        // 3-second countdown, so the caller gets a player that can move.
        Run(_host, "click Start", "wait 0.1");
        if (_upgrade != null) Run(_host, "click " + _upgrade);
        Run(_host, "wait 3.1");
    }

    /// <summary>
    /// Waits until the next start panel opens.
    /// </summary>
    internal static void EndRound(Host _host)
    {
        while (_host.Find("Start") == null) Run(_host, "wait 0.1");
    }

    /// <summary>
    /// One cell per tap of an arrow.
    /// </summary>
    internal static void Walk(Host _host, string _arrow, int _cells)
    {
        // The 0.3 s after each release lets one step finish; holding an arrow instead moves
        // several cells in one go.
        for (int i = 0; i < _cells; i++) Run(_host, "press " + _arrow, "release " + _arrow, "wait 0.3");
    }

    internal static void Run(Host _host, params string[] _commands)
    {
        foreach (string command in _commands) Assert.Equal("", _host.Run(command));
    }

    internal static GameManager Manager(Host _host)
    {
        return _host.Find("GameManager").GetComponent<GameManager>();
    }

    private static Vector3 Cell(PlayerController _player)
    {
        // Rounds world x and y to whole cells, so a position of 2.9,1.1 gives 3,1, and z is set to
        // 0.
        return new Vector3(Mathf.RoundToInt(_player.transform.position.x), Mathf.RoundToInt(_player.transform.position.y), 0);
    }

    [Fact]
    public void TurnStartsWithCountdownThenTimedRound()
    {
        // Ten-second rounds: the countdown ends 3.1 s after Start's 0.1 s wait, so at 4.1 s about
        // 1 s has run and the timer shows 9.
        Host host = Begin(10);
        Assert.Contains("text PlayerName: Ana", host.Show());

        Run(host, "click Start", "wait 0.1");
        Assert.Contains("text CountDown: 3", host.Show());
        Run(host, "wait 2");
        Assert.Contains("text CountDown: 1", host.Show());
        // Two seconds into the countdown it reads 1, and the alien still cannot move.
        Assert.False(Manager(host).player1.canMove);

        Run(host, "wait 2");
        string screen = host.Show();
        Assert.Contains("text Timer: 9", screen);
        Assert.Contains("sprite AlienSprite", screen);
        Assert.Contains("sprite AlienPointer", screen);
        Assert.Contains("button Action: can be pressed", screen);
        Assert.DoesNotContain("Astronaut", screen);
        Assert.DoesNotContain("CountDown", screen);
        Assert.True(Manager(host).player1.canMove);
    }

    [Fact]
    public void AstronautPicksUpgradeBeforeItsFirstCountdown()
    {
        // Each case pairs an upgrade with the astronaut's expected speed and whether its shield
        // shows: Faster gives speed 8, and AntiTrap keeps 4 but adds the shield.
        foreach ((string upgrade, float speed, bool shield) in new[] { ("Faster", 8f, false), ("AntiTrap", 4f, true) })
        {
            Host host = Begin(1);
            Round(host);
            EndRound(host);
            // Even after 4 s no countdown runs, because the astronaut's first turn waits for an
            // upgrade.
            Run(host, "click Start", "wait 4");
            Assert.DoesNotContain("CountDown", host.Show());

            Run(host, "click " + upgrade, "wait 3.1");
            Walk(host, "Left", 1);
            Assert.Equal(speed, Manager(host).player2.speed);
            Assert.Equal(shield, host.Show().Contains("sprite Shield"));
        }
    }

    [Fact]
    public void ArrowsMoveCellByCellUntilAWall()
    {
        Host host = Begin(10);
        Round(host);
        PlayerController alien = Manager(host).player1;

        // Holding Right for 1 s carries the alien from 1,1 to 3,1 and no further, and x is exactly
        // 3, so it stops on a whole cell and not mid-step.
        Run(host, "press Right", "wait 1", "release Right", "wait 0.3");
        Assert.Equal(new Vector3(3, 1, 0), Cell(alien));
        Assert.Equal(3, alien.transform.position.x);

        Walk(host, "Left", 1);
        Run(host, "wait 1");
        Assert.Equal(new Vector3(2, 1, 0), Cell(alien));
        // One Left tap moves one cell, turns the sprite to face left, and the camera follows to
        // the new cell.
        Assert.Contains("sprite AlienSprite at 2,1 facing left", host.Show());
        Assert.Contains("camera at 2.0,1.0", host.Show());
    }

    [Fact]
    public void ActionLaysEggsUntilTheStockIsEmpty()
    {
        // A stock of 2 eggs: each Action lays an egg at the alien's cell, takes one from
        // currentEggs[0] and adds one to the score, so the third press is refused.
        Host host = Begin(3, 2);
        Round(host);

        Run(host, "click Action");
        Assert.Contains("sprite AlienEgg at 1,1", host.Show());
        Assert.Equal((1, 1), (PlayerDataManager.instance.currentEggs[0], PlayerDataManager.instance.scorePlayer[0]));

        Run(host, "click Action");
        Assert.Equal("Action cannot be pressed\n", host.Run("click Action"));
        Assert.Equal(2, PlayerDataManager.instance.scorePlayer[0]);

        EndRound(host);
        // Calling ActionButton directly at the astronaut's start panel, before its round begins,
        // leaves player 2's score at 0.
        Manager(host).checker[1].ActionButton();
        Assert.Equal(0, PlayerDataManager.instance.scorePlayer[1]);
    }

    [Fact]
    public void AstronautDestroysAnAlienEggItStandsOn()
    {
        Host host = Begin(3, 1);
        Round(host);
        Walk(host, "Right", 1);
        // mineSelected is forced after walking onto the VOX at 2,1, replacing the random pick; the
        // Mine click back at 1,1 then lays a fake mine under the egg.
        Manager(host).player1.GetComponent<AlienController>().mineSelected = 2;
        Walk(host, "Left", 1);
        Run(host, "click Mine", "click Action");
        EndRound(host);
        Round(host, "Faster");

        // The fake mine under the egg vanishes as the astronaut arrives; the egg stays in range.
        Run(host, "press Left", "wait 1", "release Left", "press Down", "wait 1", "release Down", "wait 0.3");
        Assert.Contains("sprite AlienEgg at 1,1", host.Show());
        Assert.DoesNotContain("FakeMine", host.Show());
        Run(host, "click Action");
        Assert.DoesNotContain("AlienEgg", host.Show());
        // The alien had laid its only egg, so there was nothing left to pass on. Destroying that
        // egg gives the astronaut 1 egg and takes the alien's score from 1 to 0.
        Assert.Equal((1, 0), (PlayerDataManager.instance.currentEggs[1], PlayerDataManager.instance.scorePlayer[0]));

        // The egg is gone, so the next press lays the astronaut's own egg.
        Run(host, "click Action");
        Assert.Contains("sprite AstronautEgg at 1,1", host.Show());
        Assert.Equal((0, 0, 1), (PlayerDataManager.instance.currentEggs[1], PlayerDataManager.instance.scorePlayer[0], PlayerDataManager.instance.scorePlayer[1]));
    }

    [Fact]
    public void VoxGivesAMineThatTheAlienPlaces()
    {
        Host host = Begin(5);
        Round(host);
        AlienController alien = Manager(host).player1.GetComponent<AlienController>();

        Run(host, "click Mine");
        // Without a mine, clicking Mine places nothing in any of the three lists.
        Assert.Equal(0, alien.teleport_mines_list.childCount + alien.sticky_mines.childCount + alien.fake_mines.childCount);

        Walk(host, "Right", 1);
        // Walking onto 2,1 picks up the VOX, which gives a mine of a random type from 0 to 2 and
        // leaves the board.
        Assert.True(alien.hasMine);
        Assert.InRange(alien.mineSelected, 0, 2);
        Assert.DoesNotContain("VOX at 2,1", host.Show());

        alien.mineSelected = 0;
        Run(host, "click Mine");
        // A teleport mine takes more than one click: after the first the alien still holds a mine,
        // and the clicks end with two teleport mines, one shown at 2,2.
        Assert.True(alien.hasMine);
        Walk(host, "Up", 1);
        Run(host, "click Mine", "click Mine");
        Assert.False(alien.hasMine);
        Assert.Equal(2, alien.teleport_mines_list.childCount);
        Assert.Contains("sprite TeleportMineSprite at 2,2", host.Show());

        EndRound(host);
        Round(host, "Faster");
        // Teleport mines stay off the astronaut's screen.
        Assert.DoesNotContain("TeleportMineSprite", host.Show());
    }

    /// <summary>
    /// The alien takes the VOX at 4,5 and places a sticky mine at 6,5, then the astronaut picks
    /// antiTrap.
    /// </summary>
    private static void PlaceStickyMine(Host _host)
    {
        Round(_host);
        Walk(_host, "Up", 4);
        Walk(_host, "Right", 3);
        // Set on the VOX at 4,5, reached by 4 cells up and 3 right from 1,1, so that two more
        // cells right put the sticky mine at 6,5.
        Manager(_host).player1.GetComponent<AlienController>().mineSelected = 1;
        Walk(_host, "Right", 2);
        Run(_host, "click Mine");
        EndRound(_host);
        Round(_host, "AntiTrap");
    }

    [Fact]
    public void StickyMineFreezesUnlessTheShieldAbsorbsIt()
    {
        Host host = Begin(20);
        PlaceStickyMine(host);
        PlayerController astronaut = Manager(host).player2;
        AstronautController shield = astronaut.GetComponent<AstronautController>();

        // From 7,5 one step left lands on the mine; the shield takes the hit and goes down, so the
        // astronaut keeps moving.
        Walk(host, "Left", 1);
        Assert.False(shield.shieldIsActive);
        Assert.DoesNotContain("sprite Shield", host.Show());

        // Stepping off and back onto 6,5 without a shield freezes the astronaut.
        Walk(host, "Right", 1);
        Walk(host, "Left", 1);
        Assert.False(astronaut.canMove);
        Assert.Contains("sprite Sticky at 6,5", host.Show());

        Run(host, "wait 5");
        Assert.True(astronaut.canMove);
        Assert.DoesNotContain("Sticky", host.Show());

        // The shield comes back 15 s after it was spent, as the check after the 5 s and 10 s waits
        // shows.
        Run(host, "wait 10");
        Assert.True(shield.shieldIsActive);
        Assert.Contains("sprite Shield", host.Show());
    }

    [Fact]
    public void StickyMineHitAgainDuringTheFreezeFreezesAfresh()
    {
        Host host = Begin(4);
        PlaceStickyMine(host);
        Walk(host, "Left", 1);
        EndRound(host);
        Round(host);
        EndRound(host);

        // The astronaut comes back on the mine, frozen until the countdown ends; stepping off and
        // on again before the freeze is over freezes it afresh.
        Round(host);
        Walk(host, "Right", 1);
        Walk(host, "Left", 1);
        PlayerController astronaut = Manager(host).player2;
        Assert.False(astronaut.canMove);
        Run(host, "wait 5");
        Assert.True(astronaut.canMove);
        Assert.DoesNotContain("Sticky", host.Show());
    }

    [Fact]
    public void TeleportFromTheExitMineAndFakeMineVanishes()
    {
        Host host = Begin(5);
        Round(host);
        AlienController alien = Manager(host).player1.GetComponent<AlienController>();
        Walk(host, "Right", 1);
        // Placed at 2,1 on the VOX and then 4 cells up at 2,5, the teleport pair has its exit at
        // 2,5; the second VOX at 4,5 gives a fake mine placed at 6,5.
        alien.mineSelected = 0;
        Run(host, "click Mine");
        Walk(host, "Up", 4);
        Run(host, "click Mine");
        Walk(host, "Right", 2);
        alien.mineSelected = 2;
        Walk(host, "Right", 2);
        Run(host, "click Mine");
        EndRound(host);
        Round(host, "AntiTrap");
        PlayerController astronaut = Manager(host).player2;

        Walk(host, "Left", 1);
        // The astronaut's first step from 7,5 lands on the fake mine, which disappears.
        Assert.Equal(0, alien.fake_mines.childCount);

        // The shield absorbs the first step onto the exit mine (sibling 1), the second teleports.
        Walk(host, "Left", 4);
        Walk(host, "Right", 1);
        Walk(host, "Left", 1);
        // Stepping back onto the exit at 2,5 sends the astronaut to the entry at 2,1, its pointer
        // moves along, and both teleport mines are used up.
        Assert.Equal(new Vector3(2, 1, 0), Cell(astronaut));
        Assert.Equal(astronaut.transform.position.x, astronaut.pointer.position.x);
        Assert.Equal(0, alien.teleport_mines_list.childCount);
    }

    [Fact]
    public void AstronautOnVoxLengthensTheRound()
    {
        Host host = Begin(1);
        Round(host);
        EndRound(host);
        Round(host, "Faster");
        Walk(host, "Down", 1);
        // The astronaut steps from 7,5 down onto the VOX at 7,4 and takes it.
        Assert.DoesNotContain("VOX at 7,4", host.Show());

        // A round of 1 s that the pickup lengthens by 1 to 5 s is still running after 1.3 s.
        Run(host, "wait 0.9");
        Assert.True(Manager(host).player2.canMove);
    }

    [Fact]
    public void TurnEndPassesEggsAndShowsScores()
    {
        Host host = Begin(2);
        Round(host);
        // Five eggs by default: the alien lays 2 and keeps 3 unlaid.
        Run(host, "click Action", "click Action");
        EndRound(host);
        Run(host, "wait 1");

        string screen = host.Show();
        // At the turn change the alien's 3 unlaid eggs pass to the astronaut.
        Assert.Equal(new[] { 0, 3 }, PlayerDataManager.instance.currentEggs);
        Assert.Contains("text Score1: 2", screen);
        Assert.Contains("text ScoreRound: Round 1", screen);
        Assert.Contains("text PlayerName: Bob", screen);
        Assert.Contains("camera at 7.0,5.0", screen);

        Round(host, "Faster");
        EndRound(host);
        // The astronaut lays none, so its 3 eggs go back to the alien, and the next alien turn
        // opens round 2.
        Assert.Equal(new[] { 3, 0 }, PlayerDataManager.instance.currentEggs);
        Assert.Contains("text Round: Round 2", host.Show());
        Assert.Contains("text PlayerName: Ana", host.Show());
    }
}
