/*
 * Static helpers: bool and Vector3 values kept in PlayerPrefs, sprite scaling against the screen
 * half-sizes held by GameManager, faded ghost copies of sprites, and prefab loading from
 * Resources.
 */
using UnityEngine;

namespace com.zenmevio.constructioncity2
{
    public static class Utils
    {
        /// <summary>
        /// A bool is stored as the int 1 or 0. Any other stored int reads as false, and a missing
        /// key returns the default.
        /// </summary>
        public static bool getPrefsBool(string key, bool defaultValue)
        {
            int defaultInt = 0;
            if (defaultValue)
            {
                defaultInt = 1;
            }
            return PlayerPrefs.GetInt(key, defaultInt) == 1;
        }

        public static void setPrefsBool(string key, bool value)
        {
            if (value)
            {
                PlayerPrefs.SetInt(key, 1);
            }
            else
            {
                PlayerPrefs.SetInt(key, 0);
            }
        }

        public static Vector3 getPrefsVector3(string key, Vector3 defaultValue)
        {
            // Each component has its own key, e.g. key "cam" uses "camX", "camY" and "camZ". Each
            // one falls back to its default on its own.
            return new Vector3(PlayerPrefs.GetFloat(key + "X", defaultValue.x), PlayerPrefs.GetFloat(key + "Y", defaultValue.y),
                PlayerPrefs.GetFloat(key + "Z", defaultValue.z));
        }

        public static void setPrefsVector3(string key, Vector3 value)
        {
            PlayerPrefs.SetFloat(key + "X", value.x);
            PlayerPrefs.SetFloat(key + "Y", value.y);
            PlayerPrefs.SetFloat(key + "Z", value.z);
        }

        public static void ResizeSpriteToScreen(SpriteRenderer spriteRenderer)
        {
            Vector3 size = spriteRenderer.sprite.bounds.size;
            GameManager gameManager = GameManager.getInstance;
            // Each axis is scaled by screen size over sprite size, so aspect ratio is not kept.
            // For example, a half width of 6.4 and a sprite 3.2 wide give an x scale of 4.
            spriteRenderer.transform.localScale = new Vector3(gameManager.screenHalfWidth * 2 / size.x, gameManager.screenHalfHeight * 2 / size.y, 1);
        }

        public static void ResizeSpriteWidthToScreen(SpriteRenderer spriteRenderer)
        {
            Vector3 scale = spriteRenderer.transform.localScale;
            // Only x changes; y and z keep their current scale.
            scale.x = GameManager.getInstance.screenHalfWidth * 2 / spriteRenderer.sprite.bounds.size.x;
            spriteRenderer.transform.localScale = scale;
        }

        public static void createGhost(SpriteRenderer original, float x, float y)
        {
            // The ghost is neither parented nor returned, so nothing here moves or removes it.
            GameObject ghost = new GameObject(original.name + "Ghost");
            ghost.transform.position = new Vector3(x, y, original.transform.position.z + 0.1f);
            SpriteRenderer ghostRenderer = ghost.AddComponent<SpriteRenderer>();
            ghostRenderer.sprite = original.sprite;
            ghostRenderer.color = new Color(1, 1, 1, 0.4f);
        }

        public static GameObject getPrefabFromResources(string name)
        {
            return Resources.Load<GameObject>(name);
        }

        public static GameObject getPrefabFromResources(string folder, string name)
        {
            // For example, ("props", "box") loads "props/box". Resources.Load returns null when no
            // such prefab exists.
            return getPrefabFromResources(folder + "/" + name);
        }
    }
}
