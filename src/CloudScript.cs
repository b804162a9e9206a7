/*
 * Drives a rising pickup that either scores or costs a life on trigger contact. Update raises it
 * by 0.02 × SkyManager.GlobalVariables.currentSpeed each frame and destroys it above y = 10. On a
 * trigger, its tag is matched against ColorManager's current _randomColor index: Violin to 0,
 * Brush to 1, Book to 2. A match adds score through ScoreManager and fades the sprite. A mismatch
 * with the Player calls SkyManager.Hit, loses a life and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudScript : MonoBehaviour
{
    [SerializeField] private SpriteRenderer _sprite;
    [SerializeField] private Color[] _colors;

    public Color _presentColor;

    private float speed = 1f;
    ColorManager _cManager;
    ScoreManager _sManager;
    SkyManager _skyManager;

    void Start()
    {
        _cManager = ColorManager.Instance;
        _sManager = ScoreManager.Instance;
        var randomColor = Random.Range(0, 3);
        _sprite = GetComponent<SpriteRenderer>();
        _presentColor = _sprite.color;
        speed *= Random.Range(0.2f, 2f);
    }

    void Update()
    {
        transform.Translate(0, 0.1f * SkyManager.GlobalVariables.currentSpeed* 0.2f, 0);
        if (transform.position.y > 10)
            Destroy(gameObject);
    }

    /// <summary>
    /// A matching object scores on its first trigger contact, with anything, then stops colliding.
    /// Only a mismatch checks that the other collider is the Player.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if ((gameObject.tag == "Violin" && _cManager._randomColor == 0)
            || (gameObject.tag == "Brush" && _cManager._randomColor == 1)
            || (gameObject.tag == "Book" && _cManager._randomColor == 2))
        {
            Debug.Log("acertou");
            _sManager.AddScore();
            GetComponent<Collider>().enabled = false;
            StartCoroutine(FadeCloud());
        }
        else
        {
            if (other.gameObject.tag == "Player")
            {
                Debug.Log("Hit: " + other.gameObject.tag);
                // SkyManager is looked up by name on each hit, so a GameObject with that exact
                // name must be in the scene.
                _skyManager = GameObject.Find("SkyManager").GetComponent<SkyManager>();
                _skyManager.Hit();
                _sManager.LoseLife();
                Destroy(gameObject);
            }
        }    
    }

    /// <summary>
    /// Alpha falls from 1 by twice the frame time, so the fade lasts about half a second. The
    /// sprite is tinted yellow rather than keeping its own color, and the object stays until Update
    /// destroys it above y = 10.
    /// </summary>
    IEnumerator FadeCloud()
    {
        for (float i = 1; i >= 0; i -= Time.deltaTime * 2)
        {
            _sprite.color = new Color(1, 1, 0, i);
            yield return null;
        }
    }
}
