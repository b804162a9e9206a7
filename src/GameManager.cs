/*
 * Waits for the first Space press, then calls StartFall on the assigned SkyManager once;
 * _gamestarted ignores any later presses. DontDestroyOnLoad keeps this object across scene loads.
 * GameOver only writes a log line.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    private bool _gamestarted = false;
    private ColorManager _colorManager;

    public SkyManager _skyManager;

    void Start()
    {
        DontDestroyOnLoad(this);
        _colorManager = ColorManager.Instance;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && !_gamestarted)
        {
            Debug.Log("começou");
            _gamestarted = true;
            _skyManager.StartFall();
        }
    }

    public void GameOver()
    {
        Debug.Log("GameOver");
    }

}
