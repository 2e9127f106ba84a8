using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/**
 * Scene animator.
 * Fades the screen out to a colour, loads the scene and fades it back in.
 * It lives across the load, and counts unscaled time, so it also runs from a paused game.
 * */
public class SceneAnimator : MonoBehaviour
{
    private static SceneAnimator instance;
    public static bool isFading;
    private SpriteRenderer curtain;

    public static void loadLevel(int buildIndex, float fadeOut, float fadeIn, Color color)
    {
        if (instance == null)
        {
            GameObject go = new GameObject("SceneAnimator");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<SceneAnimator>();
            instance.curtain = go.AddComponent<SpriteRenderer>();
            instance.curtain.sortingOrder = 1000;
        }
        isFading = true;
        instance.StartCoroutine(instance.fade(buildIndex, fadeOut, fadeIn, color));
    }

    private IEnumerator fade(int buildIndex, float fadeOut, float fadeIn, Color color)
    {
        yield return changeAlpha(color, 0, 1, fadeOut);
        SceneManager.LoadScene(buildIndex);
        // The scene is replaced at the end of this frame.
        yield return null;
        yield return changeAlpha(color, 1, 0, fadeIn);
        isFading = false;
    }

    private IEnumerator changeAlpha(Color color, float from, float to, float seconds)
    {
        for (float time = 0; time < seconds; time += Time.unscaledDeltaTime)
        {
            color.a = Mathf.Lerp(from, to, time / seconds);
            curtain.color = color;
            yield return null;
        }
        color.a = to;
        curtain.color = color;
    }
}
