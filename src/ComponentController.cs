/*
 * Activates obstacles and coins by their x distance from the player. Items wait in pending lists.
 * onUpdate ticks every active obstacle each frame and runs one housekeeping step per frame in
 * turn. These steps activate items once they are less than 20 units ahead and drop them once they
 * fall far enough behind. Obstacles also get looped audio, coordinated by GameObject name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ComponentController
{
    /// <summary>
    /// Obstacles whose looped audio may run. Only disableSound empties this, separately from
    /// activeObstacles.
    /// </summary>
    private List<Obstacle> obstaclesToPlaySound = new List<Obstacle>();

    private List<Obstacle> obstacles;
    private List<Obstacle> activeObstacles = new List<Obstacle>();
    
    private List<Coin> coins = new List<Coin>();
    private List<Coin> activeCoins = new List<Coin>();
    private Transform player;
    private short counter;

    private List<string> activeObstacleNames = new List<string>();

    public ComponentController(List<Obstacle> obstacles, List<Coin> coins, Transform player)
    {
        this.obstacles = obstacles;
        this.coins = coins;
        this.player = player;

        obstacles = obstacles.OrderBy(o => o.getXPosition()).ToList();
        coins = coins.OrderBy(o => o.getXPosition()).ToList();

        // Every coin is hidden up front; enableCoin shows each one as it comes in range.
        coins.ForEach(o => { o.setDisable();});

        enableObstacle();
        enableCoin();
    }

    public void onUpdate()
    {
        for(int i = 0; i < activeObstacles.Count; i++)
        {
            activeObstacles[i].onUpdate();
        }

        // Each housekeeping task runs once every five frames, so only one runs per frame; the
        // counter cycles from 0 to 4.
        switch (counter % 5)
        {
            case 0:
                enableObstacle();
                break;
            case 1:
                enableCoin();
                break;
            case 2:
                disableObstacle();
                break;
            case 3:
                disableCoin();
                break;
            case 4:
                enableSound();
                disableSound();
                break;
        }

        counter = (short)((counter + 1) % 5);
    }

    public List<Coin> getActiveCoins()
    {
        return activeCoins;
    }

    public List<Obstacle> getActiveObstacles()
    {
        return activeObstacles;
    }

	private void enableCoin()
	{
		// ToList copies the matches first, so removing them from coins inside ForEach never alters
		// a list being enumerated. A coin already behind the player also passes this test.
		var enablingItems = coins.Where (item => item.getXPosition () - player.position.x < 20).ToList();
		enablingItems.ForEach (item => {
			item.setEnable ();
			coins.Remove (item);
		});

		activeCoins.AddRange(enablingItems);
	}
		
	private void disableCoin()
	{
		// A coin more than 10 units behind is hidden and not returned to the pending list, so it
		// never shows again.
		var disablingItems = activeCoins.Where (item => item.getXPosition () - player.position.x < -10).ToList();
		disablingItems.ForEach (item => {
			activeCoins.Remove (item);
            item.setDisable();
        });
	}

    private void enableObstacle()
    {
        // Obstacles are not switched on here. Joining activeObstacles only makes onUpdate tick
        // them, and each is also queued for sound.
        var enablingItems = obstacles.Where(item => item.getXPosition() - player.position.x < 20).ToList();

        enablingItems.ForEach(item => {
            obstaclesToPlaySound.Add(item);
            obstacles.Remove(item);
        });

        activeObstacles.AddRange(enablingItems);
    }

    private void disableObstacle()
    {
        var disablingItems = activeObstacles.Where(item => item.getXPosition() - player.position.x < -15).ToList();

        disablingItems.ForEach(item => {
            activeObstacles.Remove(item);
            item.setDisable();
        });
    }

    private void enableSound()
    {
        // The name check uses the list from the previous pass, so an obstacle skips playLooped
        // when its name was already in range there. The list is then rebuilt from those within 10
        // units.
        var enablingSoundItems = obstaclesToPlaySound.Where(item => item.getXPosition() - player.position.x < 10).ToList();

        enablingSoundItems.ForEach(item => {
            resolveAddingAudio(item); 
        });

        activeObstacleNames = enablingSoundItems.Select(e => e.getComponent().name).ToList();
    }

    private void disableSound()
    {
        // The names are rebuilt before stopLooped is tried. A shared sound therefore keeps playing
        // while another queued obstacle with the same name remains.
        var disablingSoundItems = obstaclesToPlaySound.Where(item => item.getXPosition() - player.position.x < -5).ToList();

        disablingSoundItems.ForEach(item => {
            obstaclesToPlaySound.Remove(item);
            activeObstacleNames = obstaclesToPlaySound.Select(e => e.getComponent().name).ToList();
            resolveRemovingAudio(item);
        });
    }

    private void resolveAddingAudio(Obstacle obstacle)
    {
        if (!activeObstacleNames.Contains(obstacle.getComponent().name))
        {
            obstacle.playLooped();
        }
    }

    private void resolveRemovingAudio(Obstacle obstacle)
    {
        if (!activeObstacleNames.Contains(obstacle.getComponent().name))
        {
            obstacle.stopLooped();
        }
    }
}
