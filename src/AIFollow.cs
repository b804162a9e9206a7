/*
 * Moves this object along its own x axis at speed units per second. It moves only after StartGame
 * has been called, and only while it is more than 2 units from the object named Player, measured
 * in x and y only. Player must exist when Start runs, because its Transform is found once by name
 * and cached.
 */
using UnityEngine;

public class AIFollow : MonoBehaviour
{
    public float speed;
    public float floatRange;
    public float height;

    private Transform playerTarget;
    private bool startedGame;

    void Start()
    {
        playerTarget = GameObject.Find("Player").GetComponent<Transform>();
    }

    void Update()
    {
        if (startedGame)
        {
            Vector3 currentPos = transform.position;
            Vector3 targetPos = playerTarget.position;
            float distance = Vector2.Distance(currentPos, targetPos);

            if (distance > 2)
            {
                transform.Translate(new Vector2(speed * Time.deltaTime, 0), transform);
            }
        }
    }

    public void StartGame()
    {
        Debug.Log("StartedGame");
        startedGame = true;
    }
}
