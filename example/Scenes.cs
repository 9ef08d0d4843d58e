/*
 * Builds a small playable world out of the game's own classes. Start creates the shared
 * configuration, data and event assets, placeholder media and materials, and the player and block
 * prefabs. It then registers one builder per scene name and loads the cut scene. Each builder
 * creates GameObjects and fills their named fields through Host.Set, using the static fields that
 * Start set, so Start must run before any scene is built. The event assets link the scenes:
 * TimeManager holds GameOverEvent, which UIManager.GameOver answers, and TileController holds the
 * two scored events, which ScoreManager answers.
 */
using System.Collections.Generic;
using System.Linq;
using SolroRo;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Video;

/// <summary>
/// What the Unity editor would hold: the assets, the prefabs and one builder a scene, made of the
/// game's own classes. World units, one cell a unit; the camera looks down +z.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Length of the intro clip in seconds; Play.StartGame waits 3.2 seconds, a little longer than
    /// this, before clicking on the menu.
    /// </summary>
    public const float CLIP_LENGTH = 3f;

    /// <summary>
    /// One instance of each is created per Start and handed to every builder and prefab, so all
    /// scenes in a run share the same configuration, data and events.
    /// </summary>
    public static GameConfigurationSO Configuration;
    public static GameDataSO GameData;
    public static GameEvent GameOverEvent;
    public static GameEventOneArgInt RedTeamScoredEvent;
    public static GameEventOneArgInt BlueTeamScoredEvent;

    private static AudioClip s_MenuLoop;
    private static AudioClip s_GameSound;
    private static VideoClip s_Clip;
    private static Material[] s_Materials;
    private static GameObject[] s_Players;
    private static GameObject[] s_Blocks;

    /// <summary>
    /// Starts a new run: the assets once, a builder for each scene the code loads, then the cut scene.
    /// </summary>
    public static void Start()
    {
        Host.Reset();
        // Each call replaces the previous run's assets with new instances; objects built earlier
        // keep references to the old ones.
        Configuration = ScriptableObject.CreateInstance<GameConfigurationSO>();
        GameData = ScriptableObject.CreateInstance<GameDataSO>();
        GameOverEvent = ScriptableObject.CreateInstance<GameEvent>();
        RedTeamScoredEvent = ScriptableObject.CreateInstance<GameEventOneArgInt>();
        BlueTeamScoredEvent = ScriptableObject.CreateInstance<GameEventOneArgInt>();
        s_MenuLoop = new AudioClip { name = "MainMenuLoop" };
        s_GameSound = new AudioClip { name = "GameSound" };
        s_Clip = new VideoClip { name = "Intro", length = CLIP_LENGTH };
        // Blank placeholders: Default, Highlight, Red, Blue, RedLocked, BlueLocked.
        s_Materials = new[] { "Default", "Highlight", "Red", "Blue", "RedLocked", "BlueLocked" }
            .Select(n => new Material { name = n }).ToArray();
        // Players 1 and 3 are red and 2 and 4 are blue, so indices 0 and 2 make the red team list
        // and 1 and 3 the blue one below.
        s_Players = new[] { Player(1, Team_Id.RED), Player(2, Team_Id.BLUE), Player(3, Team_Id.RED), Player(4, Team_Id.BLUE) };
        // With maxX 0, "I" has 1 x 2 = 2 elements; with maxX 1, "O" has 2 x 2 = 4.
        s_Blocks = new[] { Block("I", 0), Block("O", 1) };

        // The builders only run when a scene of that name loads; Start loads the cut scene, and
        // the other names are loaded by the game's code through these UIManager constants.
        Host.AddScene(UIManager.STARTING_CUT_SCENE_NAME, BuildCutScene);
        Host.AddScene(UIManager.MAIN_MENU_SCENE_NAME, BuildMainMenu);
        Host.AddScene(UIManager.GAME_SCENE_NAME, BuildGame);
        Host.AddScene(UIManager.GAME_OVER_SCENE_NAME, BuildGameOver);
        Host.Load(UIManager.STARTING_CUT_SCENE_NAME);
    }

    private static void BuildCutScene()
    {
        GameObject go = new GameObject("CutScene");
        VideoPlayer player = go.AddComponent<VideoPlayer>();
        player.clip = s_Clip;
        // CutSceneManager gets the player that holds the intro clip.
        Host.Set(go.AddComponent<CutSceneManager>(), "m_VideoPlayer", player);
    }

    private static void BuildMainMenu()
    {
        // The menu loop plays on awake and loops; the game sound has neither flag set, so it plays
        // only when asked.
        Host.Set(new GameObject("AudioManager").AddComponent<AudioManager>(), "m_SoundList", new List<Sound>
        {
            Host.Set(new Sound(), "m_SoundName", "MainMenuLoop", "m_AudioClip", s_MenuLoop, "m_IsPlayOnAwake", true, "m_IsLoop", true, "m_Volume", 1f),
            Host.Set(new Sound(), "m_SoundName", "GameSound", "m_AudioClip", s_GameSound, "m_Volume", 1f)
        });
        GameObject go = new GameObject("UIManager");
        UnityEvent response = new UnityEvent();
        // The listener invokes this response whenever GameOverEvent is raised while it is enabled,
        // which calls the UIManager on the same object.
        response.AddListener(go.AddComponent<UIManager>().GameOver);
        Host.Set(go.AddComponent<GameEventListener>(), "m_Event", GameOverEvent, "m_Response", response);
    }

    private static void BuildGame()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        // x 5.5 is halfway between the spawn columns at x 1 and x 10, and the 50-degree tilt looks
        // down onto the field from z -5.
        camera.transform.position = new Vector3(5.5f, 9, -5);
        camera.transform.rotation = Quaternion.Euler(50, 0, 0);
        Host.Set(new GameObject("GridManager").AddComponent<GridManager>(), "m_GameConfiguration", Configuration);

        GameObject score = new GameObject("ScoreManager");
        ScoreManager scoreManager = score.AddComponent<ScoreManager>();
        Host.Set(scoreManager, "m_RedTeamScoreText", Text("RedTeamScore"), "m_BlueTeamScoreText", Text("BlueTeamScore"), "m_GameData", GameData);
        UnityEvent<int> red = new UnityEvent<int>();
        // The int raised by RedTeamScoredEvent reaches IncrementRedTeamScore unchanged through
        // GameEventListenerOneArgInt; the blue pair below works the same way.
        red.AddListener(scoreManager.IncrementRedTeamScore);
        Host.Set(score.AddComponent<GameEventListenerOneArgInt>(), "m_Event", RedTeamScoredEvent, "m_Response", red);
        UnityEvent<int> blue = new UnityEvent<int>();
        blue.AddListener(scoreManager.IncrementBlueTeamScore);
        Host.Set(score.AddComponent<GameEventListenerOneArgInt>(), "m_Event", BlueTeamScoredEvent, "m_Response", blue);

        // TimeManager gets the same GameOverEvent that the main menu's UIManager listens to, which
        // is how the game scene reaches the game-over handling.
        Host.Set(new GameObject("TimeManager").AddComponent<TimeManager>(),
            "m_GameConfiguration", Configuration, "m_TimerText", Text("Timer"), "m_GameOverEvent", GameOverEvent);

        // Red spawns at points 0 and 1, blue at 2 and 3.
        List<Transform> points = new[] { (1, 1), (1, 6), (10, 1), (10, 6) }.Select(p =>
        {
            Transform point = new GameObject("SpawnPoint").transform;
            point.position = new Vector3(p.Item1, 0, p.Item2);
            return point;
        }).ToList();
        // Spawn points are listed red first, at (1, 1) and (1, 6), then blue, at (10, 1) and (10,
        // 6), matching the team lists that follow.
        Host.Set(new GameObject("PlayerSpawner").AddComponent<PlayerSpanwer>(), "m_PlayersSpawningPositions", points,
            "m_RedTeamPlayers", new List<GameObject> { s_Players[0], s_Players[2] },
            "m_BlueTeamPlayers", new List<GameObject> { s_Players[1], s_Players[3] }, "m_GameConfiguration", Configuration);

        // Blocks reach +x from their pivot, so the red spawner stands one cell left of the lane at x 0:
        // a waiting 2-wide block stays off the grid's first column on either side.
        foreach (float x in new[] { -1f, 11f })
        {
            GameObject spawner = new GameObject("TilesSpawner");
            spawner.transform.position = new Vector3(x, 0, 3);
            Host.Set(spawner.AddComponent<TilesSpawner>(), "m_SpawnableTiles", s_Blocks.ToList());
            spawner.AddComponent<BoxCollider>();
        }
    }

    private static void BuildGameOver()
    {
        Host.Set(new GameObject("GameOverUIManager").AddComponent<GameOverUIManager>(), "m_WinnerText", Text("WinnerText"), "m_GameData", GameData);
    }

    /// <summary>
    /// Play.Text finds labels by GameObject name with Single, so each name passed here must be
    /// unique among the loaded texts.
    /// </summary>
    private static TextMeshProUGUI Text(string name)
    {
        return new GameObject(name).AddComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// The player's root moves and turns; a child at its position holds PlayerAction and a trigger a
    /// little larger than one cell.
    /// </summary>
    private static GameObject Player(int number, Team_Id team)
    {
        GameObject root = new GameObject("Player" + number);
        Host.Set(root.AddComponent<PlayerController>(), "m_PlayerNumber", number, "m_PlayerTeamId", team);
        Host.Set(root.AddComponent<PlayerMovement>(), "m_Animator", root.AddComponent<Animator>(), "m_Speed", 4f, "m_GameConfiguration", Configuration);
        root.AddComponent<PlayerRotation>();
        GameObject hands = new GameObject("Hands");
        hands.transform.parent = root.transform;
        hands.AddComponent<PlayerAction>();
        hands.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1, 1.2f);
        return Host.AsPrefab(root);
    }

    /// <summary>
    /// A block of (maxX + 1) x 2 elements from local (0, 0, 0), tagged "Tile", with a box over its
    /// cells; each element, tagged "TileElement", has two material slots and a box a little smaller
    /// than one cell.
    /// </summary>
    private static GameObject Block(string name, int maxX)
    {
        GameObject root = new GameObject(name) { tag = "Tile" };
        List<TileElementController> elements = new List<TileElementController>();
        // Elements sit one unit apart; for maxX 1 they are at local (0,0,0), (0,0,1), (1,0,0) and
        // (1,0,1).
        for (int x = 0; x <= maxX; x++)
        {
            for (int z = 0; z <= 1; z++)
            {
                GameObject element = new GameObject("TileElement") { tag = "TileElement" };
                element.transform.parent = root.transform;
                element.transform.localPosition = new Vector3(x, 0, z);
                MeshRenderer renderer = element.AddComponent<MeshRenderer>();
                // Both material slots start on the Default placeholder; TileController gets the
                // other materials to swap in.
                renderer.materials = new[] { s_Materials[0], s_Materials[0] };
                elements.Add(Host.Set(element.AddComponent<TileElementController>(), "m_TileMeshRenderer", renderer));
                element.AddComponent<BoxCollider>().size = Vector3.one * 0.9f;
            }
        }
        // Materials go in by the index order set in Start: 0 Default, 1 Highlight, 2 Red, 3 Blue,
        // 4 RedLocked, 5 BlueLocked.
        Host.Set(root.AddComponent<TileController>(), "m_DefaultMaterial", s_Materials[0], "m_SelectableHighlight", s_Materials[1],
            "m_RedTeamMat", s_Materials[2], "m_BlueTeamMat", s_Materials[3], "m_UnselectableMaterialRed", s_Materials[4],
            "m_UnselectableMaterialBlue", s_Materials[5], "m_TileElements", elements, "m_GameConfiguration", Configuration,
            "m_RedTeamScoredEvent", RedTeamScoredEvent, "m_BlueTeamScoredEvent", BlueTeamScoredEvent);
        BoxCollider box = root.AddComponent<BoxCollider>();
        // For maxX 1 the center is (0.5, 0, 0.5) and the size (2, 1, 2), spanning x -0.5 to 1.5
        // and z -0.5 to 1.5, half a cell past each outer element center; for maxX 0 it is centered
        // at (0, 0, 0.5) with size (1, 1, 2).
        box.center = new Vector3(maxX * 0.5f, 0, 0.5f);
        box.size = new Vector3(maxX + 1, 1, 2);
        return Host.AsPrefab(root);
    }
}
