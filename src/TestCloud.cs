/*
 * Once the fall starts, pulses this sprite's alpha in steps of 0.001 per frame between 0.001 and
 * 0.998. It restarts on ColorManager's current color whenever any of r, g or b changes. Because
 * the steps are per frame, a full fade at 60 fps lasts about 17 seconds.
 */
using UnityEngine;

public class TestCloud : MonoBehaviour
{
    [SerializeField] private SpriteRenderer _image;
    public ColorManager _cManager;
    public bool fadeIn = false;
    private Color currentColor;
    private SpriteRenderer sRenderer;

    void Start()
    {
        sRenderer = GetComponent<SpriteRenderer>();
        // Start records currentColor without touching the sprite, so the sprite keeps its own
        // color until the manager's color first changes.
        currentColor = _cManager._presentColor;
    }
   
    void Update()
    {
        if (SkyManager.GlobalVariables.fallStarted)
        {
            if (fadeIn)
            {
                FadeIn();
                if (sRenderer.color.a >= 0.998f)
                    fadeIn = false;
            }
            else
            {
                FadeOut();
                if (sRenderer.color.a <= 0.001f)
                    fadeIn = true;
            }
            // Switches when any of r, g and b differs.
            if (_cManager._presentColor.g != currentColor.g || _cManager._presentColor.r != currentColor.r || _cManager._presentColor.b != currentColor.b)
                ChangeColor();
        }
    }

    public void ChangeColor()
    {
        currentColor = _cManager._presentColor;
        fadeIn = true;
        // The new color carries the manager's alpha, and setting fadeIn makes the pulse rise from
        // there.
        sRenderer.color = currentColor;
    }

    public void FadeIn()
    {
        Color newColor = sRenderer.color;
        newColor.a += 0.001f;
        sRenderer.color = newColor;
    }

    public void FadeOut()
    {
        Color newColor = sRenderer.color;
        newColor.a -= 0.001f;
        sRenderer.color = newColor;
    }
}
