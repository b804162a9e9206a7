/*
 * Tracks score and lives for the scene and is found lazily through Instance. AddScore only
 * increments and logs. LoseLife starts from 5 and calls GameManager.GameOver exactly when lives
 * reach 0, which is after five losses; further losses go negative without a second call.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    private int _score = 0;
    private int _lives = 5;
    public GameManager _gameManager;
    private static ScoreManager _instance;

    public static ScoreManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ScoreManager>();
            }

            return _instance;
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void AddScore()
    {
        _score++;
        Debug.Log(_score);
        if(_score == 10)
        {
           
        }
    }

    public void LoseLife()
    {
        _lives--;
        Debug.Log(_lives);
        if(_lives == 0)
        {
            _gameManager.GameOver();
        }
    }
}
