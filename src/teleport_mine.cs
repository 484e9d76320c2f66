/*
 * Teleporter trap for an astronaut of the antiTrap type: an active shield absorbs the hit,
 * otherwise, when canTeleport is set, the astronaut jumps to this mine's partner and both mines
 * are destroyed. Partners are found among the children of the same parent, paired by sibling
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

public class teleport_mine : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("astronaut"))
        {
            AstronautController _script = collision.gameObject.GetComponent<AstronautController>();

            if (_script != null && _script.astronaut == astronautType.antiTrap && _script.shieldIsActive)
            {
                _script.shieldIsActive = false;
                _script.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                _script.InitCoroutine();
            }
            else if (_script != null && _script.astronaut == astronautType.antiTrap && !_script.shieldIsActive && _script.canTeleport)
            {
                Teleport(_script);
            }
        }
    }

    public void Teleport(AstronautController _script)
    {
        // The siblings are copied into a list so they can be looked up by index before any of them
        // is destroyed.
        List<GameObject> teleport = new List<GameObject>();
        int _index;

        foreach (Transform t in transform.parent)
        {
            teleport.Add(t.gameObject);
        }
        _index = transform.GetSiblingIndex();

        // Si tiene índice par
        
        if (_index % 2 == 0 && _script.canTeleport)
        {
            // character_forward is parented to the astronaut while it moves, so it keeps its
            // offset and travels along, then is detached again.
            _script.gameObject.GetComponent<PlayerController>().character_forward.SetParent(_script.transform);
            Vector3 _vectorPosition = teleport[_index + 1].transform.position;
            Debug.Log(_vectorPosition);
            Destroy(teleport[_index + 1]);
            Destroy(teleport[_index]);

            _script.canTeleport = true;

            _script.transform.position = _vectorPosition;
            _script.gameObject.GetComponent<PlayerController>().pointer.position = _vectorPosition;
            _script.gameObject.GetComponent<PlayerController>().character_forward.SetParent(null);
        }

        // Si tiene índice impar

        else if (_index % 2 != 0 && _script.canTeleport)
        {
            _script.gameObject.GetComponent<PlayerController>().character_forward.SetParent(_script.transform);
            Vector3 _vectorPosition = teleport[_index - 1].transform.position;
            Debug.Log(_vectorPosition);
            Destroy(teleport[_index - 1]);
            Destroy(teleport[_index]);

            _script.canTeleport = true;

            _script.transform.position = _vectorPosition;
            _script.gameObject.GetComponent<PlayerController>().pointer.position = _vectorPosition;
            _script.gameObject.GetComponent<PlayerController>().character_forward.SetParent(null);
        }
    }
}
