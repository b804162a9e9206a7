/*
 * Picks a random color index from _colors and a random hold time between _minTime and _maxTime,
 * then picks again each time that hold time runs out. Other scripts read _randomColor and
 * _presentColor through Instance, which is found lazily.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour
{
    public int _randomColor;

    private float _randomTime;

    private float _startTime;

    [SerializeField] private Color[] _colors;

    public Color _presentColor;

    [Header("Time Change Limit")]

    [SerializeField] private float _minTime;

    [SerializeField] private float _maxTime;

    private static ColorManager _instance;

    public static ColorManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ColorManager>();
            }

            return _instance;
        }
    }


    void Start()
    {
        CreateRandoms();
        _startTime = Time.time;
    }
   
    void Update()
    {
        // Until the first timeout, _presentColor keeps its Inspector value, because Start picks an
        // index without copying its color. A new pick may also repeat the previous index.
        if (Time.time - _startTime > _randomTime)
        {
            CreateRandoms();
            _presentColor = _colors[_randomColor];
            _startTime = Time.time;
        }
    }

    private void CreateRandoms()
    {
        // The int overload excludes the upper bound, so with 3 colors the index is 0, 1 or 2.
        _randomColor = Random.Range(0, _colors.Length);
        _randomTime = Random.Range(_minTime, _maxTime);
    }

   
}
