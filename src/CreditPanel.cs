/*
 * Fills one credit entry. It finds its child Text and Image components by child name and sets the
 * name and description text. It then either shows the icon and stores the link for OpenUrl, or
 * hides the icon when none is given.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditPanel : MonoBehaviour 
{

    private Text name;
    private Text description;
    private Image icon;

    private string url;

    public void UpdateValues(string name, string description, string url, Sprite icon)
    {
        // The lookup runs on every call. Children not named exactly Name, Description or Button
        // are ignored, and a missing child leaves its field unset.
        for (int i = 0; i < transform.childCount; i++)
        {
            var childGameObject = transform.GetChild(i).gameObject;
            if ("Name" == childGameObject.name)
            {
                this.name = childGameObject.GetComponent<Text>();
            }
            else if ("Description" == childGameObject.name)
            {
                this.description = childGameObject.GetComponent<Text>();
            }
            else if ("Button" == childGameObject.name)
            {
                this.icon = childGameObject.GetComponentInChildren<Image>();
            }
        }

        this.name.text = name;
        this.description.text = description;
        // The link is stored only when an icon is given.
        if(icon == null)
        {
            this.icon.enabled = false;
        }
        else
        {
            this.url = url;
            this.icon.sprite = icon;
        }
    }

    public void OpenUrl()
    {
        // Only a non-empty link is opened.
        if (url.Length > 0)
        {
            Application.OpenURL(url);
        }
    }
}
