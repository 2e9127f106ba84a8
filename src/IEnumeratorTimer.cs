/*
 * Runs timed waits as coroutines on a MonoBehaviour. pauseForSeconds keeps a busy flag up for a
 * span of unscaled time, so it advances even when the time scale is 0. callAfterSeconds calls a
 * delegate after a WaitForSeconds, which uses scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IEnumeratorTimer : MonoBehaviour
{
    public delegate void DoAfterSpecifiedTime();

    private float timer;

    private bool inProcess;

    public void pauseForSeconds(float seconds)
    {
        // Calls made while a wait is running are ignored.
        if (!this.inProcess)
        {
            this.inProcess = true;
            StartCoroutine(resumeAfterSeconds(seconds));
        }
    }

    public bool getInProcess()
    {
        return this.inProcess;
    }

    public void callAfterSeconds(DoAfterSpecifiedTime doAfterSpecifiedTime, float seconds)
    {
        StartCoroutine(doAfterSeconds(doAfterSpecifiedTime, seconds));
    }


    private IEnumerator doAfterSeconds(DoAfterSpecifiedTime doAfterSpecifiedTime, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        doAfterSpecifiedTime();
    }

    private IEnumerator resumeAfterSeconds(float seconds)
    {
        // Each frame adds unscaled delta time and starts a new coroutine until the total reaches
        // the target. It then resets the timer and clears the busy flag.
        yield return new WaitForEndOfFrame();
        this.timer += Time.unscaledDeltaTime;
        if (this.timer < seconds)
        {
            StartCoroutine(resumeAfterSeconds(seconds));
        }
        else
        {
            this.timer = 0;
            this.inProcess = false;
        }
    }
}
