/*
 * Fades a coloured curtain in over fadeOut seconds, loads the scene once the screen is fully
 * covered, then fades the curtain out over fadeIn seconds and destroys itself. The static isFading
 * flag makes loadLevel ignore calls while a fade runs. The animator object survives the load, so
 * one instance spans both halves of the fade.
 */
using com.zenmevio.constructioncity2;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAnimator : MonoBehaviour
{
    public static bool isFading;

    private SpriteRenderer curtain;
    private int scene;
    private float fadeOut;
    private float fadeIn;
    private float secondsElapsed;
    private bool sceneLoaded;

    public static void loadLevel(int scene, float fadeOut, float fadeIn, Color color)
    {
        if (isFading)
        {
            return;
        }
        isFading = true;

        GameObject o = new GameObject("sceneAnimator");
        DontDestroyOnLoad(o);
        SceneAnimator animator = o.AddComponent<SceneAnimator>();
        animator.scene = scene;
        animator.fadeOut = fadeOut;
        animator.fadeIn = fadeIn;
        animator.curtain = o.AddComponent<SpriteRenderer>();
        animator.curtain.sprite = Resources.Load<Sprite>("gfx/curtain");
        Utils.ResizeSpriteToScreen(animator.curtain);
        color.a = 0;
        animator.curtain.color = color;
    }

    void Update()
    {
        // Unscaled time keeps the fade moving when the time scale is 0.
        secondsElapsed += Time.unscaledDeltaTime;
        // The curtain is placed one unit in front of the main camera on every frame, so it follows
        // whichever camera the loaded scene brings.
        transform.position = Camera.main.transform.position + Camera.main.transform.forward;
        Color color = curtain.color;
        if (!sceneLoaded)
        {
            // With fadeOut 0.5, alpha is 0.5 after 0.25 s.
            color.a = Mathf.Clamp(secondsElapsed / fadeOut, 0, 1);
            if (secondsElapsed >= fadeOut)
            {
                SceneManager.LoadScene(scene);
                sceneLoaded = true;
                // Zeroed so that the fade-in is timed from the load.
                secondsElapsed = 0;
            }
        }
        else
        {
            color.a = 1 - Mathf.Clamp(secondsElapsed / fadeIn, 0, 1);
            if (secondsElapsed >= fadeIn)
            {
                isFading = false;
                Destroy(gameObject);
            }
        }
        curtain.color = color;
    }
}
