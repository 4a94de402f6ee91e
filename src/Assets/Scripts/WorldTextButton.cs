/*
 * Gives a world-space button press feedback. While pressed it shrinks to 90% of the scale saved in
 * Awake, and release restores that scale. While pressed, each finger move raycasts at the pointer
 * position, and sliding off this object's own collider counts as a release.
 */
using UnityEngine;

public class WorldTextButton : MonoBehaviour
{
    private Vector3 normalScale;
    private bool pressed;

    void Awake()
    {
        normalScale = transform.localScale;
    }

    public void onFingerPressed()
    {
        pressed = true;
        transform.localScale = normalScale * 0.9f;
    }

    public void onFingerMoved()
    {
        if (pressed)
        {
            Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(wp.x, wp.y), Vector2.zero);
            if (hit.collider == null || hit.collider.gameObject != gameObject)
            {
                onFingerReleased();
            }
        }
    }

    public void onFingerReleased()
    {
        pressed = false;
        transform.localScale = normalScale;
    }
}
