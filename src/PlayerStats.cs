/*
 * Builds and drives a world-space HUD made of a time readout, a coin counter with bar, icon and
 * hidden coin particle, and a life bar, all parented under Camera.main so they move with the
 * camera. The constructor creates the three groups and seeds them with zeroes. setPlayerTime and
 * setPlayerMoney write the HUD text and forward the values to the pause controller. setPlayerLive
 * only stores a target and raises a flag, and onUpdate, called every frame, eases the inner life
 * bar's x scale toward it.
 */
using UnityEngine;
using System;

public class PlayerStats{
    /// <summary>
    /// Half extents of the view in world units; the generate methods treat (6.4, 3.6) as the
    /// top-right corner when placing the HUD.
    /// </summary>
    private static readonly float halfScreenHeight = 3.6f;
    private static readonly float halfScreenWidth = 6.4f;
    private readonly Font font;
    public PauseController pauseController;
    public PlayerObstacleInteractionController playerObstacleInteractionController;

    private GameObject playerLive;
    private TextMesh playerTime;
    private TextMesh playerMoney;
    private GameObject moneyStats;
    private GameObject moneyParticle;

    /// <summary>
    /// True only while onUpdate still has to animate the bar toward liveToBe.
    /// </summary>
    private bool live = false;
    private float liveToBe = 1f;
    
    public PlayerStats(GameAreaObjects gameAreaObjects, PlayerObstacleInteractionController playerObstacleInteractionController,
                        PauseController pauseController)
    {
        this.pauseController = pauseController;
        this.playerObstacleInteractionController = playerObstacleInteractionController;
        // Loaded before the generate methods run, because they assign this font and its material
        // to every text mesh.
        font = Fonts.getFontFromResources("impact");

        playerTime = generatePlayerTime(gameAreaObjects, halfScreenWidth, halfScreenHeight);
        playerMoney = generatePlayerMoney(gameAreaObjects, halfScreenWidth, halfScreenHeight);
        playerLive = generatePlayerLive(gameAreaObjects, halfScreenWidth, halfScreenHeight);
        // These calls go through pauseController, so it must be assigned first;
        // generatePlayerMoney above also fills the moneyStats and moneyParticle fields as a side
        // effect.
        setPlayerTime("00:00", 0f, "00:00:00");
        setPlayerMoney(0);
    }

    /// <summary>
    /// time goes to the HUD text and pauseTime, with seconds, to the pause controller; the caller
    /// decides which format each one gets.
    /// </summary>
    public void setPlayerTime(string time, float seconds, string pauseTime)
    {
        playerTime.text = time;
        pauseController.setTime(pauseTime, seconds);
    }

    public void setPlayerMoney(int money)
    {
        playerMoney.text = money.ToString();
        pauseController.setCoins(money);
    }

    public void setPlayerLive(float liveToBe)
    {
        // Only records the target; the bar reaches it over several frames in onUpdate.
        this.liveToBe = liveToBe;
        playerObstacleInteractionController.resolvePlayerParticle(liveToBe);
        this.live = true;
        pauseController.setLive(liveToBe);
    }

    public void onUpdate()
    {
        if (!live)
        {
            return;
        }
        
        // Lerp clamps t to 1, so below 8 fps the bar jumps straight to the target. At 60 fps t is
        // about 0.133: going from 1 toward 0.5, the first frame gives 1 + (0.5 - 1) * 0.133 ≈
        // 0.933, closing about 13% of the gap each frame.
        float deltaSpeed = Time.deltaTime * 8f;
        float currentX = playerLive.transform.localScale.x;
        
        float newX = Mathf.Lerp(currentX, liveToBe, deltaSpeed);
        
        playerLive.transform.localScale = new Vector3(newX, 1f, 1f);

        // Lerp only approaches the target, so within 0.001 the scale is snapped exactly and the
        // flag cleared to stop further updates.
        if (Math.Abs(liveToBe - newX) < 0.001f)
        {
            newX = liveToBe;
            playerLive.transform.localScale = new Vector3(newX, 1f, 1f);
            live = false;
        }
    }

    private TextMesh generatePlayerTime(GameAreaObjects gameAreaObjects, float screenWidth, float screenHeight)
    {
        GameObject timeStats = new GameObject("timeStats");
        GameObject timeIcon = new GameObject("timeIcon");
        
        SpriteRenderer timeIconSpriteRenderer = timeIcon.AddComponent<SpriteRenderer>();
        timeIconSpriteRenderer.sprite = gameAreaObjects.gui.timeIcon;
        timeIconSpriteRenderer.sortingOrder = 100;
        
        float margin = 0.1f;
        // Keeps a 0.1 margin from the top-right corner: x = 6.4 - width/2 - 0.1, and y likewise
        // with 3.6 and the icon height.
        timeIcon.transform.position = new Vector3(screenWidth - gameAreaObjects.gui.timeIcon.bounds.size.x/2 - margin,
            screenHeight - gameAreaObjects.gui.timeIcon.bounds.size.y/2 - margin);        
        
        TextMesh timeStatsTextMesh = timeStats.AddComponent<TextMesh>();
        MeshRenderer meshRenderer = timeStats.GetComponent<MeshRenderer>();
        meshRenderer.material = font.material;
        meshRenderer.sortingOrder = 110;
        
        timeStatsTextMesh.font = font;
        timeStatsTextMesh.fontSize = 90;
        timeStatsTextMesh.anchor = TextAnchor.MiddleRight;
        
        // SetParent keeps world position by default, so the icon stays where it was placed and
        // from then on follows the camera.
        timeIcon.transform.SetParent(Camera.main.transform);
        timeStats.transform.SetParent(timeIcon.transform);
        // Scale 0.05 shrinks the size-90 glyphs to HUD size; with the MiddleRight anchor the text
        // grows leftward from a point 0.3 left of the icon, and z -1 puts it in front.
        timeStats.transform.localScale = new Vector3(0.05f, 0.05f);
        timeStats.transform.localPosition = new Vector3(-0.3f, 0.0f, -1f);
        
        return timeStatsTextMesh;
    }

    private TextMesh generatePlayerMoney(GameAreaObjects gameAreaObjects, float screenWidth, float screenHeight)
    {
        moneyStats = new GameObject("moneyStats");
        GameObject moneyIcon = new GameObject("moneyIcon");
        GameObject moneyText = new GameObject("moneyText");

        moneyParticle = PrefabUtils.getParticleFromResources("Coin_01");
        moneyParticle.transform.SetParent(moneyStats.transform);
        moneyParticle.transform.localPosition = new Vector3(.2f, -0.4f, 0);
        moneyParticle.SetActive(false);

        SpriteRenderer spriteRendererBar = moneyStats.AddComponent<SpriteRenderer>();
        SpriteRenderer spriteRendererCoin = moneyIcon.AddComponent<SpriteRenderer>();
        spriteRendererCoin.sortingOrder = 101;
        spriteRendererBar.sortingOrder = 100;
        
        spriteRendererBar.sprite = gameAreaObjects.gui.moneyWhiteBar;
        spriteRendererCoin.sprite = gameAreaObjects.gui.coinIcon;

        float margin = 0.1f;
        // The bar's top sits the time icon's height plus 0.2 below the top edge, and its right
        // edge touches the right edge of the view.
        moneyStats.transform.position = new Vector3(screenWidth - gameAreaObjects.gui.moneyWhiteBar.bounds.size.x/2,
                                                screenHeight - gameAreaObjects.gui.timeIcon.bounds.size.y-
                                                gameAreaObjects.gui.moneyWhiteBar.bounds.size.y/2 - margin*2);
        
        // Uses the time icon's width, so the coin lines up in one column with the time icon and
        // shares the bar's y.
        moneyIcon.transform.position = new Vector3(screenWidth - gameAreaObjects.gui.timeIcon.bounds.size.x/2 - margin,
                                                moneyStats.transform.position.y);

        TextMesh moneyTextMesh = moneyText.AddComponent<TextMesh>();
        moneyTextMesh.font = font;
        moneyTextMesh.fontSize = 90;
        moneyTextMesh.anchor = TextAnchor.MiddleRight;
        var meshRenderer = moneyText.GetComponent<MeshRenderer>();
        meshRenderer.material = font.material;
        meshRenderer.sortingOrder = 110;
        // Color takes channels in 0..1, so RGB 255, 196, 29 is divided by 255.
        moneyTextMesh.color = new Color(255f/255, 196f/255, 29f/255);

        moneyText.transform.SetParent(moneyStats.transform);
        moneyIcon.transform.SetParent(moneyStats.transform);
        moneyStats.transform.SetParent(Camera.main.transform);

        moneyText.transform.localScale = new Vector3(0.05f, 0.05f);
        // Set after parenting, so this is relative to moneyStats: 0.45 right of the bar's centre
        // and in front of it.
        moneyText.transform.localPosition = new Vector3(0.45f, 0.0f, -1f);
        
        return moneyTextMesh;
    }

    private GameObject generatePlayerLive(GameAreaObjects gameAreaObjects, float screenWidth, float screenHeight)
    {
        GameObject playerLiveBar = new GameObject("playerLiveBar");
        GameObject playerLiveBarExternal = new GameObject("playerLiveBarExternal");

        SpriteRenderer spriteRendererBar = playerLiveBar.AddComponent<SpriteRenderer>();
        SpriteRenderer spriteRendererBarExternal = playerLiveBarExternal.AddComponent<SpriteRenderer>();

        spriteRendererBar.sprite = gameAreaObjects.gui.playerInternalLiveBar;
        spriteRendererBarExternal.sprite = gameAreaObjects.gui.playerExternalLiveBar;
        spriteRendererBarExternal.sortingOrder = 110;
        spriteRendererBar.sortingOrder = 109;

        float margin = 0.1f;
        // The frame's x is 6.4 - frame width + 0.3 and its y matches the time icon's centre,
        // putting the life bar on the same row as the time.
        playerLiveBarExternal.transform.position = new Vector3(screenWidth - gameAreaObjects.gui.playerExternalLiveBar.bounds.size.x + 3*margin,
                                                screenHeight - gameAreaObjects.gui.timeIcon.bounds.size.y/2 - margin);
        playerLiveBarExternal.transform.SetParent(Camera.main.transform);
        playerLiveBar.transform.SetParent(playerLiveBarExternal.gameObject.transform);
        // The inner bar is shifted left by half its own width inside the frame; it is the object
        // returned and scaled by onUpdate, and sorts at 109, just under the frame.
        playerLiveBar.transform.localPosition = new Vector3(-gameAreaObjects.gui.playerInternalLiveBar.bounds.size.x/2,0);
        return playerLiveBar;
    }

    /// <summary>
    /// Expose the coin group and the inactive coin particle that generatePlayerMoney created.
    /// </summary>
    public Transform getMoneyStats()
    {
        return moneyStats.transform;
    }

    public GameObject getMoneyParticle()
    {
        return moneyParticle;
    }
}
