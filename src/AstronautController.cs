/*
 * Lays astronaut eggs and manages a shield for the antiTrap astronaut. InitCoroutine acts as a
 * toggle. With no timer running, it starts ShieldCoro, which waits shieldCD seconds and then calls
 * GetShield to turn on the shield object. Calling it while the timer runs cancels the timer
 * instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AstronautController : MonoBehaviour
{
    [Space(10)]
    public GameObject egg;
    Coroutine shieldCoro;
    public float shieldCD = 15f;
    public bool shieldIsActive;
    public bool canTeleport;
    public GameObject gameManager;
    public astronautType astronaut;
    public Transform astronaut_position;
    public Transform astronaut_direction;


    public void Start()
    {
        canTeleport = true;
    }

    public astronautType GetAstronautType()
    {
        // Returns the type held by GameMenuManager, not the astronaut field that GetShield and
        // PlayerController read.
        return gameManager.GetComponent<GameMenuManager>().astronaut;
    }
    public void GetShield()
    {
        if (astronaut == astronautType.antiTrap && shieldIsActive == false)
        {
            shieldIsActive = true;
            // The shield visual is the second child of the first child. Nothing here turns it off
            // again.
            transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
    }

    public void InitCoroutine()
    {
        if (shieldCoro == null) shieldCoro = StartCoroutine(ShieldCoro());
        else
        {
            StopCoroutine(shieldCoro);
            shieldCoro = null;
        }
    }
    IEnumerator ShieldCoro()
    {
        yield return new WaitForSeconds(shieldCD);
        GetShield();
        StopCoroutine(shieldCoro);
        // Clearing the handle lets the next InitCoroutine start a fresh timer instead of
        // cancelling.
        shieldCoro = null;
    }
    public void CreateEgg()
    {
        PlayerDataManager.instance.scorePlayer[1]++;
        GameObject newEgg = Instantiate(egg, astronaut_position.transform);
        // Detaching keeps the egg where it was laid.
        newEgg.transform.parent = null;
    }
}
