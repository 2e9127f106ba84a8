/*
 * Builds coroutines that wait a number of seconds, then set a GameObject active or inactive or
 * call a delegate; they do nothing until passed to StartCoroutine.
 */
using System.Collections;
using UnityEngine;

public static class CoroutineUtils
{
    public delegate void MyFunction(PowerUpBar.PowerUpEnum powerUpEnum);

    public delegate void MyFunctionWithoutParameter();

    /// <summary>
    /// isActive defaults to false, so a call with two arguments hides the object after the wait.
    /// </summary>
    public static IEnumerator isActiveAfterTime(GameObject go, float time, bool isActive = false)
    {
        yield return new WaitForSeconds(time);
        go.SetActive(isActive);
    }

    public static IEnumerator callAfterTime(float time, MyFunctionWithoutParameter myFunction)
    {
        yield return new WaitForSeconds(time);
        myFunction();
    }

    public static IEnumerator callAfterTime(float time, MyFunction myFunction,
        PowerUpBar.PowerUpEnum powerUpEnum)
    {
        yield return new WaitForSeconds(time);
        myFunction(powerUpEnum);
    }
}
