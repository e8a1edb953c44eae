/*
 * Shows one banner with a text message and a background color chosen by message type. Update
 * counts the display time down each frame and hides the banner when it runs out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class FlashPanel : MonoBehaviour
{
    public enum MessageType
    {
        Success,
        Error,
        Info,
        Warning
    }

    public Color success;
    public Color error;
    public Color info;
    public Color warning;
    public Image background;
    public Text currentMessage;

    /// <summary>
    /// Seconds left to show the message. Each ShowMessage call resets it, so a new message replaces
    /// the current one and restarts the timer. A duration of 0 or less hides the banner on the next
    /// Update.
    /// </summary>
    private float currentMessageTime;

    public void ShowMessage(string message, MessageType type, float duration)
    {
        currentMessageTime = duration;
        currentMessage.text = message;
        // There is no default case, so an unlisted value keeps the previous color.
        switch (type)
        {
            case MessageType.Success:
                background.color = success;
                break;
            case MessageType.Error:
                background.color = error;
                break;
            case MessageType.Info:
                background.color = info;
                break;
            case MessageType.Warning:
                background.color = warning;
                break;
        }
        background.enabled = true;
        currentMessage.enabled = true;
    }

    void Update()
    {
        if (currentMessageTime > 0)
        {
            // With a duration of 5 at 60 fps, about 0.0167 is subtracted each frame. The banner
            // hides on the first frame after the count reaches 0 or less.
            currentMessageTime -= Time.deltaTime;
        }
        else if (background.enabled == true)
        {
            background.enabled = false;
            currentMessage.enabled = false;
        }
    }
}
