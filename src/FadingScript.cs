/*
 * Fades a canvas group through two coroutines, started by FadeIn and FadeOut. One lowers alpha to
 * zero at ten units per second, taking about a tenth of a second. The other raises alpha to one
 * over about a second. Awake publishes the latest instance as a static reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadingScript : MonoBehaviour
{
    public CanvasGroup fadeInGroup;

    public static FadingScript instance;

    private void Awake()
    {
        instance = this;
    }

    IEnumerator EndFadeIn()
    {
        print("End");

        while (fadeInGroup.alpha > 0)
        {
            fadeInGroup.alpha -= Time.deltaTime * 10;
            yield return null;
        }
		yield return null;
    }

    IEnumerator StartFadeOut()
    {
        print("Start");

        while (fadeInGroup.alpha < 1)
        {
            fadeInGroup.alpha += Time.deltaTime;
            yield return null;
        }
        yield return null;
    }

    public void FadeIn()
    {
        StartCoroutine(EndFadeIn());
    }

    public void FadeOut()
    {
        StartCoroutine(StartFadeOut());
    }
}
