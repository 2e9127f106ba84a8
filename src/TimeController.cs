/*
 * Counts scaled time while not stopped and each frame pushes it, formatted, to PlayerStats.
 */
using UnityEngine;

public class TimeController
{
    private PlayerStats playerStats;

    private float time;
    private bool stop;

    public TimeController(PlayerStats playerStats)
    {
        this.playerStats = playerStats;
    }

    public void onUpdate()
    {
        if (!stop)
        {
            // stopTime and resetTime are independent: stopping keeps the count, resetting does not
            // stop it.
            time += Time.deltaTime;
            setTimeOnPlayerStats(time);
        }
    }

    public void stopTime()
    {
        stop = true;
    }

    public void startTime()
    {
        stop = false;
    }

    public void resetTime()
    {
        time = 0;
    }

    public void substractTime()
    {
        // Takes 2 seconds off with no lower bound.
        time -= 2;
    }

    public float getTime()
    {
        return time;
    }
    
    private void setTimeOnPlayerStats(float seconds)
    {
        System.TimeSpan ts = System.TimeSpan.FromSeconds(seconds);
        // Hundredths cut from milliseconds, e.g. 1236 ms gives 23.
        var timeString = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Minutes,ts.Seconds,ts.Milliseconds/10);
        // E.g. 75.236 s gives "01:15" as the first argument and "01:15:23" as the third.
        var pauseTime = string.Format("{0:D2}:{1:D2}", ts.Minutes,ts.Seconds);
        playerStats.setPlayerTime(pauseTime, seconds, timeString);
    }
}
