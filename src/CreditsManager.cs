/*
 * Builds the credits scroll list at start. For each entry in the credits array it adds a category
 * header whenever the credit type differs from the previous entry. It then adds a panel filled
 * through CreditPanel.UpdateValues. Items are stacked downward by a running negative offset, and
 * the content area is finally sized to the total height.
 */
using UnityEngine;
using CyteNo.Identity;

public class CreditsManager : MonoBehaviour {

    public GameObject scrollContentArea;
    public GameObject creditPanel;
    public GameObject creditCategory;

    public Credit[] credits;

    public enum CreditType {Internal, Music, SoundEffects}

    [System.Serializable]
    public struct Credit
    {
        public string name;
        public string description;
        public Sprite imageIcon;
        public string url;
        public CreditType type;
    }

    // Use this for initialization
    void Start () {
        RectTransform scrollContentAreaComponent = scrollContentArea.GetComponent<RectTransform>();

        // Starting from Internal means no header appears before leading Internal entries. Each
        // type change adds a header, so an array not grouped by type repeats headers.
        var previousCreditType = CreditType.Internal;
        var currentOffset = 0.0f;
        foreach (var currentCredit in credits)
        {
            if (currentCredit.type != previousCreditType)
            {
                var creditCategoryObject = Instantiate(creditCategory);
                creditCategoryObject.GetComponentInChildren<UnityEngine.UI.Text>().text = currentCredit.type.ToString();
                creditCategoryObject.transform.SetParent(scrollContentArea.transform);

                // Example: after two Internal panels the offset is -400, so a first Music header
                // sits at -420 and its first panel at -500, leaving the offset at -700.
                currentOffset -= 20;
                RectTransform currentScrollviewItemTransform = creditCategoryObject.GetComponent<RectTransform>();
                currentScrollviewItemTransform.offsetMin = new Vector2(0, 0);
                currentScrollviewItemTransform.offsetMax = new Vector2(0, currentOffset);
                currentScrollviewItemTransform.sizeDelta = new Vector2(0, 60);
                currentOffset -= 80;
                previousCreditType = currentCredit.type;
            }

            var creditPanelObject = Instantiate(creditPanel);
            creditPanelObject.GetComponent<CreditPanel>().UpdateValues(currentCredit.name, currentCredit.description, currentCredit.url, currentCredit.imageIcon);
            creditPanelObject.transform.SetParent(scrollContentArea.transform);

            RectTransform currentScrollviewItemTransform2 = creditPanelObject.GetComponent<RectTransform>();
            currentScrollviewItemTransform2.offsetMin = new Vector2(0, 0);
            currentScrollviewItemTransform2.offsetMax = new Vector2(0, currentOffset);
            currentScrollviewItemTransform2.sizeDelta = new Vector2(0, 200);
            currentOffset -= 200;
        }

        // The offset is negative, so negating it gives the height of all items, 700 in that
        // example.
        scrollContentAreaComponent.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (currentOffset * -1));
    }
}
