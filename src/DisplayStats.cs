/*
 * Refreshes the score, time and cape progress HUD every fixed step. Start looks up the game
 * manager, the Termite1 object, the text elements and the progress bar by name. FixedUpdate then
 * writes the score and the two-decimal total time. It fills the bar with the progress inside the
 * current cape tier, bounded by ManageCapes' four thresholds. Each tier has its own fill color:
 * grey, gold, red, then lavender. Once the points reach the fourth threshold, the bar is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayStats : MonoBehaviour
{
    private GameManager _gameManager;
    private Termite _termite1;
    private Text pointsTextScript;
    private Text timeTextScript;
    private Slider sliderScript;
    private Image sliderScriptFill;
    private ManageCapes capesScript;

    // Use this for initialization
    void Start()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        _termite1 = GameObject.Find("Termite1").GetComponent<Termite>();
        pointsTextScript = GameObject.Find("Points Text").GetComponent<Text>();
        timeTextScript = GameObject.Find("Time Text").GetComponent<Text>();
        sliderScript = GameObject.Find("Cape Progress Bar").GetComponent<Slider>();
        // The fill Image is found by its hierarchy path, so its color can change per tier apart
        // from the slider value.
        sliderScriptFill = GameObject.Find("Cape Progress Bar/Fill Area/Fill").GetComponent<Image>();
        capesScript = _termite1.GetComponent<ManageCapes>();
    }

    void FixedUpdate()
    {
        pointsTextScript.text = "Score: " + _termite1.TotalPoints;
        timeTextScript.text = "Time: " + _gameManager.TotalTime.ToString("F2");

        // The tiers are tested in ascending order, which assumes the four thresholds rise from
        // first to fourth.
        if(_termite1.TotalPoints < capesScript.capePointThreshold1)
        {
            Color newColor = new Color(182f/255f, 182f/255f, 182f/255f, sliderScriptFill.color.a);
            sliderScript.normalizedValue = (float)_termite1.TotalPoints / (float)capesScript.capePointThreshold1;
            sliderScriptFill.color = newColor;
        }
        else if (_termite1.TotalPoints < capesScript.capePointThreshold2)
        {
            Color newColor = new Color(201f / 255f, 167f / 255f, 32f / 255f, sliderScriptFill.color.a);
            // Progress is measured from the lower threshold of the tier. With thresholds of 100
            // and 250 and 175 points, the value is 75/150 = 0.5.
            sliderScript.normalizedValue = (float)(_termite1.TotalPoints - capesScript.capePointThreshold1) / (float)(capesScript.capePointThreshold2 - capesScript.capePointThreshold1);
            sliderScriptFill.color = newColor;
        }
        else if (_termite1.TotalPoints < capesScript.capePointThreshold3)
        {
            Color newColor = new Color(183f / 255f, 29f / 255f, 29f / 255f, sliderScriptFill.color.a);
            sliderScript.normalizedValue = (float)(_termite1.TotalPoints - capesScript.capePointThreshold2) / (float)(capesScript.capePointThreshold3 - capesScript.capePointThreshold2);
            sliderScriptFill.color = newColor;
        }
        else if (_termite1.TotalPoints < capesScript.capePointThreshold4)
        {
            Color newColor = new Color(199f / 255f, 156f / 255f, 241f / 255f, sliderScriptFill.color.a);
            sliderScript.normalizedValue = (float)(_termite1.TotalPoints - capesScript.capePointThreshold3) / (float)(capesScript.capePointThreshold4 - capesScript.capePointThreshold3);
            sliderScriptFill.color = newColor;
        }
        else
        {
            // At or past the fourth threshold, the whole bar is deactivated.
            sliderScript.gameObject.SetActive(false);
        }

    }

}
