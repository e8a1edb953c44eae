/*
 * Gradually darkens the level. It collects the first SpriteRenderer of every object tagged
 * Background or Foreground, then lowers their RGB by one step out of 255 each second of fixed
 * time, keeping alpha. The darkening stops after the value drops from 255 to 199, about 56
 * seconds, leaving colors at roughly 78% brightness.
 */
using System.Collections;
using UnityEngine;

public class DarkenLevel : MonoBehaviour
{
    private float timer;
    private float defaultTimer = 1f;
    private float colorValue = 255f;

    private ArrayList spriteRenderers;

    public void Start()
    {
        setTimer();
        spriteRenderers = new ArrayList();
        GameObject[] backgrounds = GameObject.FindGameObjectsWithTag("Background");
        foreach (GameObject background in backgrounds)
        {
            // GetComponentsInChildren includes the object itself, so index 0 is its own renderer
            // when it has one.
            spriteRenderers.Add(background.GetComponentsInChildren<SpriteRenderer>()[0]);
        }
        GameObject[] foregrounds = GameObject.FindGameObjectsWithTag("Foreground");
        foreach (GameObject foreground in foregrounds)
        {
            spriteRenderers.Add(foreground.GetComponentsInChildren<SpriteRenderer>()[0]);
        }

    }

    private void FixedUpdate()
    {
        timer -= Time.fixedDeltaTime;

        // The check is at least 200, so the last step goes from 200 to 199. After that, the timer
        // keeps falling but nothing changes.
        if (colorValue >= 200f && timer <= 0f)
        {
            colorValue--;
            setTimer();
            float colorScale = colorValue / 255f;
            foreach (SpriteRenderer spriteRenderer in spriteRenderers)
            {
                // All three channels share one scale, which keeps the tint grey, and the current
                // alpha is preserved.
                spriteRenderer.color = new Color(colorScale, colorScale, colorScale, spriteRenderer.color.a);
            }

        }

    }

    private void setTimer()
    {
        timer = defaultTimer;
    }

}
