/*
 * Stacks banners in up to five slots at the top right of the "Stats Canvas" object, each created
 * from the prefab. When no prefab is set, it reuses instantiatedFlashPanel instead. The positions
 * map links each slot index to the banner that owns it. ShowMessage claims the first free slot,
 * and RemovePanel frees it and destroys the banner after the duration. Start must run before
 * ShowMessage, because positions is null until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlashPanelController : MonoBehaviour
{

    public GameObject flashPanelPrefab;
    public GameObject instantiatedFlashPanel;

    /// <summary>
    /// Keyed by float even though the slots are 0 to 4. Int indexes convert to float implicitly
    /// when used as keys.
    /// </summary>
    private Dictionary<float, GameObject> positions;

    void Start()
    {
        positions = new Dictionary<float, GameObject>();
        for (var i = 0; i < 5; i++)
        {
            positions.Add(i, null);
        }
    }

    public void ShowMessage(string message, FlashPanel.MessageType type, float duration)
    {
        GameObject panel;
        float y = 0;

        if (null != flashPanelPrefab)
        {
            // Sizes scale with the screen: 80 high at 500 px tall and 160 at 1000 px, and 350 wide
            // at 1458 px.
            var height = 80 * (Screen.height / 500f);
            var width = 350 * (Screen.width / 1458f);

            panel = Instantiate(flashPanelPrefab);

            RectTransform rect = panel.GetComponent<RectTransform>();
            rect.SetParent(GameObject.Find("Stats Canvas").transform);
            rect.localScale = Vector3.one;

            // The pivot and anchors are at the top-right corner, so a negative y in
            // anchoredPosition stacks banners downward from that corner.
            rect.pivot = Vector2.one;
            rect.anchorMax = Vector2.one;
            rect.anchorMin = Vector2.one;

            // When all five slots are taken, y stays 0. The banner is then drawn over slot 0
            // without owning it.
            for (var i = 0; i < positions.Count; i++)
            {
                if (positions[i] == null)
                {
                    positions[i] = panel;
                    y = i;
                    break;
                }
            }

            // Slot 2 with height 80 gives an anchored y of -160.
            rect.anchoredPosition = new Vector2(0, y * (-height));
            rect.sizeDelta = new Vector2(width, height);

            rect.SetAsFirstSibling();
        }
        else
        {
            // The fallback panel is not given a slot and is never destroyed.
            panel = instantiatedFlashPanel;
        }

        FlashPanel flashPanel = panel.GetComponent<FlashPanel>();
        flashPanel.ShowMessage(message, type, duration);

        if (null != flashPanelPrefab)
        {
            StartCoroutine(RemovePanel(panel, y, duration));
        }
    }

    /// <summary>
    /// Frees the slot it owns and destroys the banner after duration seconds. This matches
    /// FlashPanel's own hide timer only to within frame timing.
    /// </summary>
    IEnumerator RemovePanel(GameObject instance, float y, float duration)
    {
        yield return new WaitForSeconds(duration);
        // An overflow panel placed at 0 does not own that slot, so only the owner frees it.
        if (positions[y] == instance)
        {
            positions[y] = null;
        }
        Destroy(instance);
    }
}
