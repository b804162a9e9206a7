/*
 * Each frame eases the camera toward Target, raised by PosY, with z fixed at -100, by a fraction
 * of Time.deltaTime × Smoothvalue; at 60 fps with Smoothvalue 2, that is about 3% of the gap per
 * frame.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController Instance;
    public GameObject Target;
    public int Smoothvalue = 2;
    public float PosY = 1;
    public Coroutine my_co;

    void Start()
    {
        
    }

    void Update()
    {
        Vector3 targetPos = new Vector3(Target.transform.position.x, Target.transform.position.y + PosY, -100f);
        transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * Smoothvalue);
        
    }
}
