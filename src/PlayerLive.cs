/*
 * Keeps the player's health as a value from 0, dead, to 1, full, lowers it from collision speed
 * and obstacle damage, and copies every change made through damageOnCollision or addLive into
 * PlayerStats.
 */
using UnityEngine;

/**
 * Class for calculate live based on posibilities of live 
 */
public class PlayerLive
{
    /**
     * Player battery, liv
     */
    private float playerLive = 1.000f;

    private PlayerStats playerStats;

    private bool dead = false;
    /**
     * Enable or disable the live
     */
    private bool enable = true;

    public PlayerLive(PlayerStats playerStats, GameType gameType)
    {
        this.playerStats = playerStats;
        switch (gameType)
        {
            case GameType.MINIMUM_LIVE:
            break;
            case GameType.TIME_CHALANGE:
            break;
            case GameType.LIVE_CHALLENGE:
            break;
        }
    }

    /**
     * Valorare de la 0 la 1 -> Daca e 1 = full live, 0 dead
     */
    public bool damageOnCollision(float obstacleDamage, Vector2 relativeVelocity)
    {
        // Returns whether damage was applied. Example: relative velocity (5, 2) and obstacle
        // damage 1 give 5/50 + 2/100 + 1/50 = 0.14, so health drops from 1 to 0.86; velocity (2,
        // 1) with damage 0.5 gives 0.06, below 0.07, so nothing changes and false is returned.
        if (enable)
        {
            float damage = (System.Math.Abs(relativeVelocity.x) / 50f + System.Math.Abs(relativeVelocity.y) / 100f + obstacleDamage / 50f);
            if (damage < 0.07f)
            {
                return false;
            }
            playerLive -= damage;
            playerLive = validateLive(playerLive);
            playerStats.setPlayerLive(playerLive);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only a value below zero marks the player dead; a result of exactly 0 is kept without setting
    /// dead.
    /// </summary>
    private float validateLive(float live)
    {
        if (live < 0f)
        {
            live = 0f;
            dead = true;
        }
        return live;
    }

    public bool isDead()
    {
        return dead;
    }

    public void setEnable(bool enable)
    {
        this.enable = enable;
    }

    public void addLive()
    {
        playerLive = Mathf.Clamp(playerLive += .2f, 0f, 1f);
        playerStats.setPlayerLive(playerLive);
    }

    public void setPlayerLive(float playerLive)
    {
        this.playerLive = playerLive;
    }

    public float getPlayerLive()
    {
        return this.playerLive;
    }
}
