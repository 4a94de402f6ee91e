/*
 * Calls onStart once, and on each frame calls onBackButtonPressed when Escape goes down and then
 * onUpdate, so subclasses fill in only these three hooks.
 */
using UnityEngine;

public abstract class BaseScene : MonoBehaviour
{
    public abstract void onStart();
    public abstract void onUpdate();
    public abstract void onBackButtonPressed();

    void Start()
    {
        onStart();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            onBackButtonPressed();
        }
        onUpdate();
    }
}
