/*
 * Trap that reacts only to an astronaut of the antiTrap type: an active shield absorbs the hit and
 * is switched off, otherwise the astronaut object set on this mine loses movement for freezeTime
 * seconds while a sticky visual shows, after which movement returns and the mine destroys itself.
 * The freeze runs in a coroutine whose handle is kept so it can be restarted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sticky_mine : MonoBehaviour
{
    public float freezeTime = 5f;
    private Coroutine freezeCoroutine;
    public GameObject astronaut;
    public float previousSpeed;

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("astronaut"))
        {
            Debug.Log("Astronauta entra en la mina");
            AstronautController _script = collision.gameObject.GetComponent<AstronautController>();
            Debug.Log("El script es nulo: " + (_script == null));
            if (_script != null && _script.astronaut == astronautType.antiTrap && _script.shieldIsActive)
            {
                _script.shieldIsActive = false;
                // The object at child 0, child 1 is hidden along with the shield flag.
                _script.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                _script.InitCoroutine();
            }
            else if(_script != null && _script.astronaut == astronautType.antiTrap && !_script.shieldIsActive)
            {
                Debug.Log("Me ralentizo");
                // The object at child 0, child 2 is passed in as the visual shown during the
                // freeze.
                InitCoroutine(_script.transform.GetChild(0).GetChild(2).gameObject);
            }
        }
    }

    /// <summary>
    /// A second hit while frozen stops the freeze coroutine and starts it again, so the freeze
    /// lasts freezeTime from the last hit.
    /// </summary>
    private void InitCoroutine(GameObject _stickyAnim)
    {
        if (freezeCoroutine == null)
            freezeCoroutine = StartCoroutine(CO_Freeze(_stickyAnim));

        else
        {
            StopCoroutine(freezeCoroutine);
            freezeCoroutine = StartCoroutine(CO_Freeze(_stickyAnim));
        }
    }

    private IEnumerator CO_Freeze(GameObject _stickyAnim)
    {
        astronaut.GetComponent<PlayerController>().canMove = false;
        _stickyAnim.SetActive(true);
        yield return new WaitForSeconds(freezeTime);
        // freezeTime defaults to 5, so without a second hit movement returns 5 seconds after the
        // hit.
        astronaut.GetComponent<PlayerController>().canMove = true;
        _stickyAnim.SetActive(false);
        StopCoroutine(freezeCoroutine);
        freezeCoroutine = null;
        Destroy(gameObject);
       
    }
}
