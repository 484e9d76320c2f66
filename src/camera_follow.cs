using UnityEngine;

/// <summary>
/// Smoothly moves the camera so the chosen target sits at the viewport centre.
/// </summary>
public class camera_follow : MonoBehaviour
{
    public GameObject[] followTarget;
    public GameObject alien, astronaut;
    public int target;

    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;
    private float cameraZ = 0;
    private Camera camera;
    // Start is called before the first frame update
    void Start()
    {
        // Index 0 is the alien and 1 the astronaut; GameManager flips target with these numbers.
        followTarget = new GameObject[2];
        followTarget[0] = alien;
        followTarget[1] = astronaut;
        target = 0;
        cameraZ = transform.position.z;
        camera = GetComponent<Camera>();
    }

    /// <summary>
    /// Runs only while both targets exist.
    /// </summary>
    private void FixedUpdate()
    {
        // Only update the camera if target != null
        if (followTarget[0] && followTarget[1])
        {
            // Get pos difference between this camera and the target
            Vector3 delta = followTarget[target].transform.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, cameraZ));

            // Get target pos
            Vector3 destination = transform.position + delta;
            // Keeps the camera's original depth so only x and y follow the target.
            destination.z = cameraZ;

            // Lerp to the target pos
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
        }
    }
}
