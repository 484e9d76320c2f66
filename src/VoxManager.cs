using UnityEngine;

/// <summary>
/// Its Start and Update methods hold no code.
/// </summary>
public class VoxManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
