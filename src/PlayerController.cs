/*
 * Moves a character one grid cell at a time. The character glides toward a detached pointer
 * transform. Only when it is within 0.05 units does the axis input move the pointer on to the next
 * cell. The move is skipped if an impassable-layer collider sits at the target. Horizontal input
 * is tried before vertical, and the animator's walk integers block switching axis mid-walk.
 * character_forward marks the cell ahead of the facing direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public playerType player;
    public Transform pointer, character_forward;
    public float speed;
    public bool canMove;
    public LayerMask impassable_Terrain;
    public Animator anim;
    public int lastDir;

    [Header("Input Dir")]
    public float axisX = 0;
    public float axisY = 0;

    private void Start()
    {
        // Unparenting keeps the pointer and marker fixed in the world. Otherwise, moving the
        // character toward the pointer would drag the pointer along with it.
        pointer.parent = null;
        character_forward.parent = null;
    }

    // Update is called once per frame
    void Update()
    {
        if (!canMove) return;

        // Speed is recomputed every frame, so a change of astronaut type applies right away.
        SetSpeed();
        if (canMove) Movement();


    }

    private void Movement()
    {
        transform.position = Vector3.MoveTowards(transform.position, pointer.position, speed * Time.deltaTime);

        // New input is read only once the character has reached the pointer, which keeps movement
        // on the grid.
        if (Vector3.Distance(transform.position, pointer.position) <= 0.05f)
        {
            FlipCharacter(axisX, axisY);

            if (axisX != 0f && anim.GetInteger("VerticalWalk") == 0)
            {
                GetCharacterDirectionX(axisX);

                // This probes a tiny circle at the target cell. For example, with the pointer at
                // (3,2) and axisX 1, it checks (4,2), and a wall there leaves the pointer in
                // place.
                if (!Physics2D.OverlapCircle(pointer.position + new Vector3(axisX, 0f, 0f), 0.02f, impassable_Terrain))
                {
                    pointer.position += new Vector3(axisX, 0f, 0f);

                    // This runs again after the step so the marker sits one cell beyond the new
                    // pointer position.
                    GetCharacterDirectionX(axisX);
                }
            }
            else if (axisY != 0f && anim.GetInteger("LateralWalk") == 0)
            {
                GetCharacterDirectionY(axisY);

                if (!Physics2D.OverlapCircle(pointer.position + new Vector3(0f, axisY, 0f), 0.02f, impassable_Terrain))
                {
                    pointer.position += new Vector3(0f, axisY, 0f);

                    GetCharacterDirectionY(axisY);
                }
            }
            if (anim.GetInteger("LateralWalk") == 0)
            {
                anim.SetInteger("LastDir", lastDir);
                // The cast truncates the input, so 0.5 becomes 0 and -1 stays -1.
                anim.SetInteger("VerticalWalk", (int)axisY);
            }
            if (anim.GetInteger("VerticalWalk") == 0)
            {
                anim.SetInteger("LastDir", lastDir);
                anim.SetInteger("LateralWalk", (int)axisX);
            }
        }
    }

    void FlipCharacter(float _value, float _value2)
    {
        // Left input mirrors the sprite child on x, and right input restores it.
        if (_value == -1)
        {
            transform.GetChild(0).transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (_value == 1)
        {
            transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
        }

        // Any vertical input resets the sprite to unflipped.
        if (_value2 != 0)
        {
            transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public void GetCharacterDirectionX(float _axisX)
    {
        // A zero axis matches neither branch and leaves the marker where it was.
        if (_axisX > 0)
        {
            character_forward.position = new Vector3(pointer.position.x + _axisX, pointer.position.y, 0);
        }
        if (_axisX < 0)
        {
            character_forward.position = new Vector3(pointer.position.x + _axisX, pointer.position.y, 0);
        }
    }

    public void GetCharacterDirectionY(float _axisY)
    {
        if (_axisY > 0)
        {
            character_forward.position = new Vector3(pointer.position.x, pointer.position.y + _axisY, 0);
        }
        if (_axisY < 0)
        {
            character_forward.position = new Vector3(pointer.position.x, pointer.position.y + _axisY, 0);
        }
    }

    public void SetSpeed()
    {
        if (player == playerType.Astronaut)
        {
            // The faster astronaut type moves at 8 and the other types at 4.
            speed = transform.GetComponent<AstronautController>().astronaut == astronautType.faster ? 8 : 4;
        }
        else if (player == playerType.Alien)
            speed = 8;
    }
}
