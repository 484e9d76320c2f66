using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built as the Unity scenes would hold them: objects, fields, tags, layers,
/// colliders, animator clips and button listeners. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    private const int impassableLayer = 8;

    /// <summary>
    /// The room, top row first: W wall, V a VOX pickup, A the alien's start, B the astronaut's.
    /// </summary>
    private static readonly string[] map =
    {
        "WWWWWWWWW",
        "W...V..BW",
        "W......VW",
        "W...W...W",
        "W...W...W",
        "WAV.W...W",
        "WWWWWWWWW",
    };

    /// <summary>
    /// Scene 0: settings, menu music, the names, the rule sliders and the Play button.
    /// </summary>
    public static void MainMenu()
    {
        PlayerDataManager data = Make("PlayerDataManager").AddComponent<PlayerDataManager>();
        data.playerName = new[] { "", "" };
        data.maxRounds = 3;
        data.roundTime = 30;
        data.maxEggs = 5;
        data.maxTrap = 3;
        data.currentRound = 1;
        Audio("Menu");

        Transform canvas = Make("Canvas").transform;
        MainMenuManager menu = canvas.gameObject.AddComponent<MainMenuManager>();

        menu.playerName = new InputField[4];
        for (int i = 0; i < 4; i++)
        {
            int field = i;
            menu.playerName[i] = Make("Name" + (i + 1), canvas).AddComponent<InputField>();
            menu.playerName[i].onEndEdit.AddListener(_ =>
            {
                if (field < 2) menu.UpdatePlayerName(field);
                else menu.UpdatePlayerName2(field - 2);
                menu.CheckInteractable();
            });
        }

        string[] rules = { "Rounds", "RoundTime", "Eggs", "Traps" };
        menu.optionsTxt = new Text[4];
        menu.optionsSlider = new Slider[4];
        for (int i = 0; i < 4; i++)
        {
            int rule = i;
            menu.optionsSlider[i] = Make(rules[i], canvas).AddComponent<Slider>();
            menu.optionsSlider[i].onValueChanged.AddListener(_ => menu.ChangeSliderText(rule));
            menu.optionsTxt[i] = Label(rules[i] + "Value", canvas);
        }

        AudioClip click = new AudioClip("Click");
        menu.playButton = MakeButton("Play", canvas, () => menu.PlayButtonSound(click), menu.LoadScene);
        menu.changeScenePanel = Panel("ChangeScenePanel", canvas);
    }

    /// <summary>
    /// Scene 1: managers, camera, the room, both players, prefabs, pickups and the in-game panels.
    /// </summary>
    public static void Game()
    {
        GameObject managers = Make("GameManager");
        GameManager manager = managers.AddComponent<GameManager>();
        GameMenuManager menu = managers.AddComponent<GameMenuManager>();
        Audio("Game");

        manager.cam = Make("Camera").AddComponent<Camera>();
        manager.cam.transform.position = new Vector3(4, 3, -10);
        camera_follow follow = manager.cam.gameObject.AddComponent<camera_follow>();

        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        GameObject alienEgg = Collide(Sprite("AlienEgg", prefabs.transform));
        alienEgg.tag = "AlienEgg";
        GameObject astronautEgg = Collide(Sprite("AstronautEgg", prefabs.transform));
        astronautEgg.tag = "AstronautEgg";

        GameObject alien = null, astronaut = null;
        for (int row = 0; row < map.Length; row++)
        {
            for (int x = 0; x < map[row].Length; x++)
            {
                int y = map.Length - 1 - row;
                switch (map[row][x])
                {
                    case 'W':
                        Collide(Make("Wall", null, x, y)).layer = impassableLayer;
                        break;
                    case 'V':
                        Collide(Sprite("VOX", null, x, y)).AddComponent<VOX_controller>().manager = manager;
                        break;
                    case 'A':
                        alien = Make("Alien", null, x, y);
                        break;
                    case 'B':
                        astronaut = Make("Astronaut", null, x, y);
                        break;
                }
            }
        }

        alien.tag = "alien";
        manager.player1 = Player(alien, playerType.Alien);
        AlienController alienControl = alien.AddComponent<AlienController>();
        alienControl.egg = alienEgg;
        alienControl.alien_position = manager.player1.pointer;
        alienControl.alien_direction = manager.player1.character_forward;
        alienControl.teleport_mines_list = Make("TeleportMines").transform;
        alienControl.sticky_mines = Make("StickyMines").transform;
        alienControl.fake_mines = Make("FakeMines").transform;
        EggChecker alienChecker = Checker(alien, playerType.Alien, menu);
        alienChecker.player1 = alienControl;
        Collide(alien);

        astronaut.tag = "astronaut";
        manager.player2 = Player(astronaut, playerType.Astronaut);
        Sprite("Shield", astronaut.transform.GetChild(0)).SetActive(false);
        Sprite("Sticky", astronaut.transform.GetChild(0)).SetActive(false);
        AstronautController astronautControl = astronaut.AddComponent<AstronautController>();
        astronautControl.gameManager = managers;
        astronautControl.egg = astronautEgg;
        astronautControl.astronaut_position = manager.player2.pointer;
        astronautControl.astronaut_direction = manager.player2.character_forward;
        EggChecker astronautChecker = Checker(astronaut, playerType.Astronaut, menu);
        astronautChecker.player2 = astronautControl;
        Collide(astronaut);

        manager.checker = new[] { alienChecker, astronautChecker };
        follow.alien = alien;
        follow.astronaut = astronaut;

        GameObject teleport = Collide(Make("TeleportMine", prefabs.transform));
        teleport.AddComponent<teleport_mine>();
        Sprite("TeleportMineSprite", teleport.transform);
        alienControl.teleport_mine = teleport;
        GameObject sticky = Collide(Make("StickyMine", prefabs.transform));
        sticky.AddComponent<sticky_mine>().astronaut = astronaut;
        Sprite("StickyMineSprite", sticky.transform);
        alienControl.sticky_mine = sticky;
        GameObject fake = Collide(Make("FakeMine", prefabs.transform));
        fake.AddComponent<fake_mine>();
        Make("FakeMineBase", fake.transform);
        Sprite("FakeMineSprite", fake.transform);
        alienControl.fake_mine = fake;

        Transform canvas = Make("Canvas").transform;

        menu.countDownPanel = Panel("CountDownPanel", canvas);
        menu.countDownPanel.gameObject.AddComponent<CountDownAnimation>().manager = menu;
        menu.countDownText = Label("CountDown", menu.countDownPanel.transform);
        menu.countDownPanel.GetComponent<Animator>().entryClip = new List<AnimationEvent>
        {
            new AnimationEvent { time = 0, functionName = "AE_CountDown", stringParameter = "3" },
            new AnimationEvent { time = 1, functionName = "AE_CountDown", stringParameter = "2" },
            new AnimationEvent { time = 2, functionName = "AE_CountDown", stringParameter = "1" },
            new AnimationEvent { time = 3, functionName = "AE_ClosePanel" },
        };

        PanelManager scorePanel = Panel("ScorePanel", canvas);
        menu.scorePanel = scorePanel.gameObject;
        menu.scoreName = new[] { Label("ScoreName1", scorePanel.transform), Label("ScoreName2", scorePanel.transform) };
        menu.score = new[] { Label("Score1", scorePanel.transform), Label("Score2", scorePanel.transform) };
        menu.scoreRound = Label("ScoreRound", scorePanel.transform);

        PanelManager startPanel = Panel("StartPanel", canvas);
        menu.startPanel = startPanel.gameObject;
        menu.playerName = Label("PlayerName", startPanel.transform);
        menu.playerImg = new[] { Picture("AlienImg", startPanel.transform), Picture("AstronautImg", startPanel.transform) };
        menu.startRound = Label("Round", startPanel.transform);
        MakeButton("Start", startPanel.transform, manager.StartCountDown,
            () => startPanel.ClosePanel(startPanel.GetComponent<Animator>()),
            () => scorePanel.ClosePanel(scorePanel.GetComponent<Animator>()));

        PanelManager upgrade = Panel("UpgradePanel", canvas);
        menu.astronautUpgrade = upgrade;
        string[] upgrades = { "Faster", "AntiTrap", "BiggerTime" };
        for (int i = 0; i < 3; i++)
        {
            int type = i;
            Button choice = MakeButton(upgrades[i], upgrade.transform, () => menu.TypeOfAstronaut(type),
                () => upgrade.ClosePanel(upgrade.GetComponent<Animator>()));
            if (type == (int)astronautType.antiTrap) choice.onClick.AddListener(astronautControl.GetShield);
        }

        menu.countDownGame = Label("Timer", canvas);
        MakeButton("Pause", canvas, () => menu.OpenFinalPanel(true));

        menu.buttonsPanel = new GameObject[2];
        menu.actionButton = new Button[2];
        EggChecker[] checkers = { alienChecker, astronautChecker };
        for (int side = 0; side < 2; side++)
        {
            menu.buttonsPanel[side] = Make(side == 0 ? "AlienButtons" : "AstronautButtons", canvas);
            menu.buttonsPanel[side].SetActive(false);
            foreach (ArrowDirection direction in Enum.GetValues<ArrowDirection>())
            {
                GameObject arrow = Picture(direction.ToString(), menu.buttonsPanel[side].transform);
                ArrowManager arrowManager = arrow.AddComponent<ArrowManager>();
                arrowManager.dir = direction;
                arrowManager.manager = manager;
            }
            menu.actionButton[side] = MakeButton("Action", menu.buttonsPanel[side].transform, checkers[side].ActionButton);
        }
        menu.mineButton = MakeButton("Mine", menu.buttonsPanel[0].transform, alienControl.TrapButton);

        menu.finalPanel = Make("FinalPanel", canvas);
        menu.finalPanel.SetActive(false);
        menu.icon = new[] { Picture("AlienIcon", menu.finalPanel.transform), Picture("AstronautIcon", menu.finalPanel.transform) };
        menu.title = Label("Title", menu.finalPanel.transform, "Winner");
        menu.winner = Label("Winner", menu.finalPanel.transform);
        MakeButton("Retry", menu.finalPanel.transform, () => menu.Retry(false));
        MakeButton("Swap", menu.finalPanel.transform, () => menu.Retry(true));
        MakeButton("MainMenu", menu.finalPanel.transform, menu.MainMenu);
    }

    private static GameObject Make(string _name, Transform _parent = null, float _x = 0, float _y = 0)
    {
        GameObject made = new GameObject(_name);
        made.transform.SetParent(_parent);
        made.transform.localPosition = new Vector3(_x, _y, 0);
        return made;
    }

    private static GameObject Sprite(string _name, Transform _parent, float _x = 0, float _y = 0)
    {
        GameObject made = Make(_name, _parent, _x, _y);
        made.AddComponent<SpriteRenderer>();
        return made;
    }

    private static GameObject Picture(string _name, Transform _parent)
    {
        GameObject made = Make(_name, _parent);
        made.AddComponent<Image>();
        return made;
    }

    /// <summary>
    /// Two radii together stay under 0.5, so only objects on the same cell overlap.
    /// </summary>
    private static GameObject Collide(GameObject _gameObject)
    {
        _gameObject.AddComponent<Collider2D>().radius = 0.2f;
        return _gameObject;
    }

    private static Text Label(string _name, Transform _parent, string _text = "")
    {
        Text label = Make(_name, _parent).AddComponent<Text>();
        label.text = _text;
        return label;
    }

    private static Button MakeButton(string _name, Transform _parent, params Action[] _calls)
    {
        Button button = Make(_name, _parent).AddComponent<Button>();
        foreach (Action call in _calls) button.onClick.AddListener(call);
        return button;
    }

    /// <summary>
    /// A closed panel with its background: its "Play" trigger clip calls AE_ClosePanel a moment
    /// later.
    /// </summary>
    private static PanelManager Panel(string _name, Transform _parent)
    {
        GameObject panel = Picture(_name, _parent);
        Animator animator = panel.AddComponent<Animator>();
        animator.enabled = false;
        animator.triggerClips["Play"] = new List<AnimationEvent> { new AnimationEvent { time = 0.25f, functionName = "AE_ClosePanel" } };
        panel.SetActive(false);
        return panel.AddComponent<PanelManager>();
    }

    /// <summary>
    /// The body (child 0) holds the sprite and its animator; the pointer and forward markers are
    /// children until PlayerController.Start detaches them.
    /// </summary>
    private static PlayerController Player(GameObject _player, playerType _type)
    {
        PlayerController controller = _player.AddComponent<PlayerController>();
        controller.player = _type;
        controller.impassable_Terrain = 1 << impassableLayer;
        GameObject body = Make(_player.name + "Body", _player.transform);
        controller.anim = Sprite(_player.name + "Sprite", body.transform).AddComponent<Animator>();
        controller.pointer = Sprite(_player.name + "Pointer", _player.transform).transform;
        controller.character_forward = Sprite(_player.name + "Forward", _player.transform, 1, 0).transform;
        return controller;
    }

    private static EggChecker Checker(GameObject _player, playerType _type, GameMenuManager _manager)
    {
        EggChecker checker = _player.AddComponent<EggChecker>();
        checker.type = _type;
        checker.manager = _manager;
        return checker;
    }

    private static void Audio(string _clip)
    {
        GameObject audio = Make("AudioManager");
        audio.AddComponent<AudioManager>().music = new[] { new AudioClip(_clip) };
        Make("Music", audio.transform).AddComponent<AudioSource>();
        Make("Sound", audio.transform).AddComponent<AudioSource>();
    }
}
