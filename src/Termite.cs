/*
 * Holds the termite's running score, set to zero when the component starts; HitObject reads it and
 * adds to it.
 */
using UnityEngine;


public class Termite : MonoBehaviour
{
    private int _totalPoints;

    public int TotalPoints
    {
        get { return _totalPoints; }
        set { _totalPoints = value; }
    }

    // Use this for initialization
    void Start()
    {
        Reset();
    }

    public void Reset()
    {
        _totalPoints = 0;
    }

}
