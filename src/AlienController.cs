/*
 * Lets the alien lay eggs and place three kinds of mine at its own position. TrapButton uses
 * mineSelected as an index into minePrefabs. Start fills that array through initializeData, so
 * TrapButton only works after that has run. Teleport mines come in pairs: the first press places
 * an input and sets teleportMineIncomplete, and the next press places an output. Each placed mine
 * goes under a container for its kind, and InvisibleTraps walks those containers.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlienController : MonoBehaviour
{
    [Header("Alien position and prefabs")]
    [Space(10)]
    public GameObject egg;
    public GameObject teleport_mine;
    public GameObject sticky_mine;
    public GameObject fake_mine;

    /// <summary>
    /// The index order matches mineType: 0 teleport, 1 sticky, 2 fake. initializeData rebuilds this
    /// array, which replaces any value set in the inspector.
    /// </summary>
    public GameObject[] minePrefabs;
    public Transform alien_position;
    public Transform alien_direction;
    public Transform teleport_mines_list;
    public Transform sticky_mines;
    public Transform fake_mines;

    [Header("Egg related ")]
    [Space(10)]
    public int eggLimit;

    [Header("Mines")]
    [Space(10)]
    public mineType[] mineTypes;
    public int mineSelected;
    /// <summary>
    /// True between placing a teleport input and placing its output. While it is set, the next
    /// TrapButton press always places an output.
    /// </summary>
    public bool teleportMineIncomplete;

    /// <summary>
    /// TrapButton places a new mine only while this is true. The output branch does not check it.
    /// </summary>
    public bool hasMine;

    public enum mineType { Teleport, Sticky, Fake }

    void Start()
    {
        initializeData();
    }

    public void TrapButton()
    {
        // Hay una mina teleport puesta?
        if (teleportMineIncomplete)
        {
            //Si es asi, entonces instancia el output
            GameObject output = Instantiate(minePrefabs[mineSelected], alien_position.transform);
            // The mine is spawned at the alien and then moved under the container, keeping its
            // world position. This stops it from following the alien around.
            output.transform.SetParent(teleport_mines_list.transform);
            teleportMineIncomplete = false;
            hasMine = false;
        }
        else
        {
            
            if(mineSelected == 0 && hasMine)
            {
                //Mina teleportable
                GameObject input = Instantiate(minePrefabs[mineSelected], alien_position.transform);
                input.transform.SetParent(teleport_mines_list.transform);
                // hasMine stays true here so the pair is not complete until the output is placed.
                // For example, with mineSelected 0, the first press places the input and the
                // second press places the output and clears both flags.
                teleportMineIncomplete = true;
            }
            else if(mineSelected == 1 && hasMine)
            {
                //Sticky mine
                GameObject input = Instantiate(minePrefabs[mineSelected], alien_position.transform);
                input.transform.SetParent(sticky_mines.transform);
                hasMine = false;
            }
            else if(mineSelected == 2 && hasMine)
            {
                //Fake mine
                GameObject input = Instantiate(minePrefabs[mineSelected], alien_position.transform);
                input.transform.SetParent(fake_mines.transform);
                hasMine = false;
            }
        }
    }

    public void CreateEgg()
    {
        // Index 0 is the alien's score. EggChecker lowers it when the astronaut takes an alien
        // egg.
        PlayerDataManager.instance.scorePlayer[0]++;
        GameObject newEgg = Instantiate(egg, alien_position.transform);
        // Detaching the egg leaves it where it was laid instead of moving with the alien.
        newEgg.transform.parent = null;
    }

    /// <summary>
    /// Reinicia los huevos del jugador y las minas disponibles.
    /// </summary>
    public void initializeData()
    {
        // Only slot 0, the alien's stock, is filled from maxEggs. Slot 1 starts at 0.
        PlayerDataManager.instance.currentEggs = new int[2];
        PlayerDataManager.instance.currentEggs[0] = PlayerDataManager.instance.maxEggs;
        mineSelected = 0;
        hasMine = false;
        minePrefabs = new GameObject[3];
        minePrefabs[0] = teleport_mine;
        minePrefabs[1] = sticky_mine;
        minePrefabs[2] = fake_mine;
    }

    // Activa o desactiva la visibilidad de las minas colocadas
    public void InvisibleTraps(bool _activate)
    {
        for(int i = 0; i<sticky_mines.transform.childCount; i++)
        {
            // Sticky and teleport mines keep their sprite on the first child, and fake mines on
            // the second. The prefabs must match this layout.
            sticky_mines.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().enabled = _activate;
        }

        for (int i = 0; i < teleport_mines_list.transform.childCount; i++)
        {
            teleport_mines_list.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().enabled = _activate;
        }

        for (int i = 0; i < fake_mines.transform.childCount; i++)
        {
            fake_mines.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().enabled = _activate;
        }
    }

}
