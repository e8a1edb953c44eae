/*
 * Each frame places the object 10% of the screen width from the left and 5% of the height from the
 * bottom, in world space with z set to 0.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{

    public FollowCamera()
    {
    }

    void Update()
    {
        var pos = Camera.main.ScreenToWorldPoint(
                                    new Vector3(Screen.width * 0.1f,
                                                Screen.height - Screen.height * 0.95f,
                                                Camera.main.nearClipPlane));
        pos.z = 0;
        transform.position = pos;
    }
}
