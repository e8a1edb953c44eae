/*
 * Scrolls the Scroll Content object upward each fixed step at a speed that ramps up, and stops for
 * good once it reaches maxPositionY.
 */
using UnityEngine;

public class ScrollAchievements : MonoBehaviour {

    GameObject scrollContent;
    public float scrollSpeed;
    public float maxScrollSpeed = 50;
    public float speedIncrease = 0.5f;
    public bool stopScript;
    public float maxPositionY = 6110;
    float lastPositionY;

	// Use this for initialization
	void Start () 
    {
        scrollContent = GameObject.Find("Scroll Content");
    }
	
	// Update is called once per frame
    void FixedUpdate()
    {
        if (scrollSpeed < maxScrollSpeed)
        {
            // Speed rises by speedIncrease per step until it reaches maxScrollSpeed; from 0 with
            // the defaults that takes 100 steps.
            scrollSpeed += speedIncrease;
        }

        RectTransform scrollContentRT = scrollContent.GetComponent<RectTransform>();

        if (scrollContentRT.position.y < maxPositionY && !stopScript)
        {
            scrollContentRT.position = new Vector3(scrollContentRT.position.x, scrollContentRT.position.y + scrollSpeed, scrollContentRT.position.z);
        }
        else
        {
            // stopScript latches: once set, the content never moves again, even if its position
            // later drops below the limit.
            stopScript = true;
        }
    }
}
