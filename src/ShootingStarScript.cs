using UnityEngine;

/// <summary>
/// Removes the star once it has fallen to y = -10 or lower.
/// </summary>
public class ShootingStarScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y <= -10)
            Destroy(this.gameObject);
    }

    public void Direction()
    {
    }
}
