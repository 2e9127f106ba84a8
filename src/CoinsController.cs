/*
 * Keeps a running coin total, each addition scaled by the current multiplier and pushed to
 * PlayerStats. With multiplier 2, addAmount(3) adds 6.
 */
using UnityEngine;

public class CoinsController
{

    private PlayerStats playerStats;
    private int amount;
    private int multiplier = 1;


    public CoinsController(PlayerStats playerStats)
    {
        this.playerStats = playerStats;
    }


    public void addAmount(int amount)
    {
        this.amount += amount * multiplier;
        playerStats.setPlayerMoney(this.amount);
    }

    public void setMultiplier(int multiplier)
    {
        this.multiplier = multiplier;
    }

    public int getCoinNumber()
    {
        return amount;
    }
}
