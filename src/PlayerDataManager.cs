/*
 * Keeps player names, game rules, scores, round and egg counts in one instance that survives scene
 * loads, so the menu's settings reach the game scene.
 */
using UnityEngine;

public class PlayerDataManager : MonoBehaviour
{
    public static PlayerDataManager instance;

    [Header("Nombre de los Jugadores")]
    public string[] playerName;

    [Header("Reglas de la partida")]
    public int maxRounds;
    public int roundTime;
    public int maxEggs;
    public int maxTrap;

    [Header("Puntuación")]
    public int[] scorePlayer;
    public int currentRound;
    public int[] currentEggs;
    public string roundString;

    private void Awake()
    {
        // A copy arriving with a later scene load destroys itself, keeping the first instance and
        // its values.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        scorePlayer = new int[playerName.Length];
    }
}
