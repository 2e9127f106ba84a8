/*
 * Builds a level from an XML text asset stored under Resources. The document is flattened into
 * lists of attribute dictionaries, one per child of each level-info, obstacles, coins and pups
 * element. Level-info entries set the game type, length and medal thresholds that the getters
 * expose. Power-ups are placed in the scene directly, while obstacles and coins are built into
 * lists for other controllers. Finally, the coin total is counted from the coin objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public class LevelLoader
{
    #region controller fields

    private GameType gameType;

    private int gameLength;

    private float goldTime;

    private float silverTime;

    private float bronzeTime;

    private int numberOfCoins;

    /// <summary>
    /// The level number as parsed from the level string.
    /// </summary>
    private int levelNumner;

    #endregion controller fields

    /// <summary>
    /// Static field that the code shown here never reads or writes.
    /// </summary>
    private static Dictionary<string, int> bp;

    private List<Obstacle> obstacles = new List<Obstacle>();

    private readonly List<Coin> coins = new List<Coin>();

    /// <summary>
    /// Loads the asset "levels/&lt;word&gt;/&lt;level&gt;", so word is the scene folder name. The
    /// order of steps matters: coins must exist before calculateNumberOfCoins counts them.
    /// </summary>
    public LevelLoader(string word, string level)
    {
        this.levelNumner = int.Parse(level);
        TextAsset result = Resources.Load("levels/" + word + "/" + level) as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(result.text);
        IList<Dictionary<string, string>> levelInfoData = this.prepareObjectDictionary(xmlDoc, "level-info");
        IList<Dictionary<string, string>> obstaclesData = this.prepareObjectDictionary(xmlDoc, "obstacles");
        IList<Dictionary<string, string>> coinsData = this.prepareObjectDictionary(xmlDoc, "coins");
        IList<Dictionary<string, string>> powerUpsData = this.prepareObjectDictionary(xmlDoc, "pups");
        this.prepareLevel(levelInfoData);
        this.createPowerUps(powerUpsData);
        this.createObstacles(obstaclesData);
        this.createCoins(coinsData);
        this.calculateNumberOfCoins();
    }

    /// <summary>
    /// Overload for callers that have the level as an int; the number is turned into text for the
    /// resource path.
    /// </summary>
    public LevelLoader(string word, int level) : this(word, level.ToString()) { }

    public int getLevelNumber()
    {
        return this.levelNumner;
    }

    public List<Coin> getCoins()
    {
        return this.coins;
    }

    public List<Obstacle> getObstacles()
    {
        return this.obstacles;
    }

    public GameType getGameType()
    {
        return this.gameType;
    }

    public int getGameLength()
    {
        return this.gameLength;
    }

    public int getNumberOfCoins()
    {
        return this.numberOfCoins;
    }

    public float getGoldTime()
    {
        return this.goldTime;
    }

    public float getSilverTime()
    {
        return this.silverTime;
    }

    public float getBronzeTime()
    {
        return this.bronzeTime;
    }

    /// <summary>
    /// A Coin entry can hold several coins. Every transform named exactly "coin" in its hierarchy
    /// is counted, including the root, because GetComponentsInChildren includes the object itself.
    /// </summary>
    private void calculateNumberOfCoins()
    {
        this.numberOfCoins = 0;
        foreach (Coin item in this.coins)
        {
            Transform[] children = item.getComponent().GetComponentsInChildren<Transform>();
            foreach (Transform child in children)
            {
                if (child.name.Equals("coin"))
                {
                    this.numberOfCoins++;
                }
            }
        }
    }

    /// <summary>
    /// Every element with the tag contributes each of its child nodes as one dictionary of
    /// attribute name to text. Values stay as strings until the create methods parse them.
    /// Attributes from several matching elements are merged into one list.
    /// </summary>
    private List<Dictionary<string, string>> prepareObjectDictionary(XmlDocument xmlDoc, string tag)
    {
        XmlNodeList components = xmlDoc.GetElementsByTagName(tag);
        List<Dictionary<string, string>> objectsDictionary = new List<Dictionary<string, string>>();
        foreach (XmlNode item in components)
        {
            XmlNodeList childnodes = item.ChildNodes;
            foreach (XmlNode childNode in childnodes)
            {
                Dictionary<string, string> data = new Dictionary<string, string>();
                foreach (XmlAttribute attribute in childNode.Attributes)
                {
                    data.Add(attribute.Name, attribute.InnerText);
                }
                objectsDictionary.Add(data);
            }
        }
        return objectsDictionary;
    }

    private void createCoins(IList<Dictionary<string, string>> coinsData)
    {
        foreach (Dictionary<string, string> coinData in coinsData)
        {
            Coin coin = this.createCoin(coinData);
            this.coins.Add(coin);
        }
    }

    private void createObstacles(IList<Dictionary<string, string>> obstaclesData)
    {
        foreach (Dictionary<string, string> obstacleData in obstaclesData)
        {
            Obstacle obstacle = this.createObstacle(obstacleData);
            this.obstacles.Add(obstacle);
        }
    }

    private void createPowerUps(IList<Dictionary<string, string>> powerUpsData)
    {
        foreach (Dictionary<string, string> powerUpData in powerUpsData)
        {
            this.createPowerUp(powerUpData);
        }
    }

    private void prepareLevel(IList<Dictionary<string, string>> levelInfoData)
    {
        foreach (Dictionary<string, string> levelInfo in levelInfoData)
        {
            this.prepareLevel(levelInfo);
        }
    }

    /// <summary>
    /// Each level-info entry needs "name" and "value" keys. Names not listed below are ignored, and
    /// a later entry with the same name overwrites an earlier one.
    /// </summary>
    private void prepareLevel(Dictionary<string, string> levelInfo)
    {
        string name = levelInfo["name"];
        string value = levelInfo["value"];

        switch (name)
        {
            case "game-type":
                this.gameType = this.createGameType(value);
                break;
            case "length":
                this.gameLength = int.Parse(value);
                break;
            case "gold":
                // The thresholds are parsed with the invariant culture, so "12.5" reads the same
                // on devices whose locale uses a comma decimal separator.
                this.goldTime = float.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "silver":
                this.silverTime = float.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "bronze":
                this.bronzeTime = float.Parse(value, CultureInfo.InvariantCulture);
                break;
        }
    }

    /// <summary>
    /// Any value other than "live-challenge" gives TIME_CHALANGE.
    /// </summary>
    private GameType createGameType(string value)
    {
        switch (value)
        {

            case "live-challenge":
                return GameType.LIVE_CHALLENGE;
            case "time-chalange":
                return GameType.TIME_CHALANGE;
            default:
                return GameType.TIME_CHALANGE;
        }
    }

    /// <summary>
    /// The power-up object is only positioned in the scene here; the loader keeps no reference to
    /// it.
    /// </summary>
    private void createPowerUp(Dictionary<string, string> powerUpData)
    {
        string name = powerUpData["name"];
        float posX = float.Parse(powerUpData["posX"], CultureInfo.InvariantCulture);
        float posY = float.Parse(powerUpData["posY"], CultureInfo.InvariantCulture);
        GameObject goPowerUp = PrefabUtils.getPowerUpFromResources(name);
        Vector2 position = new Vector2(posX, posY);
        goPowerUp.transform.position = position;
    }

    private Coin createCoin(Dictionary<string, string> coinData)
    {
        string name = coinData["name"];
        float posX = float.Parse(coinData["posX"], CultureInfo.InvariantCulture);
        float posY = float.Parse(coinData["posY"], CultureInfo.InvariantCulture);
        Vector2 position = new Vector2(posX, posY);
        return new Coin(name, position);
    }

    /// <summary>
    /// Every entry needs name, posX and posY. Extra attributes depend on the name, and a missing
    /// one throws from the dictionary lookup.
    /// </summary>
    private Obstacle createObstacle(Dictionary<string, string> obstacleData)
    {
        Obstacle obstacle = null;
        string name = obstacleData["name"];
        float posX = float.Parse(obstacleData["posX"], CultureInfo.InvariantCulture);
        float posY = float.Parse(obstacleData["posY"], CultureInfo.InvariantCulture);
        Vector2 position = new Vector2(posX, posY);
        switch (name)
        {
            case "windmill":
                // Unlike the float fields, integer fields are parsed with the current culture.
                int speed = int.Parse(obstacleData["speed"]);
                int dir = int.Parse(obstacleData["dir"]);
                obstacle = new Windmill(position, speed, dir);
                break;
            case "white-laser":
                float rot = float.Parse(obstacleData["rot"], CultureInfo.InvariantCulture);
                obstacle = new WhiteLaser(position, rot);
                break;
            // A portal carries two extra points besides its own position: an enter point and an
            // exit point.
            case "portal":
                float enterPosX = float.Parse(obstacleData["enterPosX"], CultureInfo.InvariantCulture);
                float enterPosY = float.Parse(obstacleData["enterPosY"], CultureInfo.InvariantCulture);
                Vector2 enterPosition = new Vector2(enterPosX, enterPosY);
                float exitPosX = float.Parse(obstacleData["exitPosX"], CultureInfo.InvariantCulture);
                float exitPosY = float.Parse(obstacleData["exitPosY"], CultureInfo.InvariantCulture);
                Vector2 exitPosition = new Vector2(exitPosX, exitPosY);
                obstacle = new Portal(position, enterPosition, exitPosition);
                break;
            case "glue-platform":
                obstacle = new GluePlatform(position);
                break;
            case "box":
                obstacle = new StaticObstacle(name, position);
                break;
            case "fire":
            // "fire" and "big-box" share a branch because both read a "rot" rotation.
            case "big-box":
                float rotation = float.Parse(obstacleData["rot"], CultureInfo.InvariantCulture);
                obstacle = new StaticObstacle(name, position, rotation);
                break;
            case "weight":
                float forceX = float.Parse(obstacleData["forceX"], CultureInfo.InvariantCulture);
                float forceY = float.Parse(obstacleData["forceY"], CultureInfo.InvariantCulture);
                Vector2 forceVector = new Vector2(forceX, forceY);
                obstacle = new Weight(position, forceVector);
                break;
            case "stone":
                int number = int.Parse(obstacleData["number"]);
                obstacle = new Stone(position, number);
                break;
            case "gate":
                float keyPosX = float.Parse(obstacleData["keyPosX"], CultureInfo.InvariantCulture);
                float keyPosY = float.Parse(obstacleData["keyPosY"], CultureInfo.InvariantCulture);
                Vector2 keyPosition = new Vector2(keyPosX, keyPosY);
                obstacle = new Gate(position, keyPosition);
                break;
            case "magnetic":
                float width = float.Parse(obstacleData["width"], CultureInfo.InvariantCulture);
                obstacle = new Magnetic(position, width);
                break;
            case "magnes":
                float magnesRot = float.Parse(obstacleData["rot"], CultureInfo.InvariantCulture);
                obstacle = new Magnes(position, magnesRot);
                break;
            case "rocket":
                obstacle = new Rocket(position);
                break;
            case "boomerang":
                float bPosX = float.Parse(obstacleData["backPosX"], CultureInfo.InvariantCulture);
                float bPosY = float.Parse(obstacleData["backPosY"], CultureInfo.InvariantCulture);
                Vector2 boomerangBackPosition = new Vector2(bPosX, bPosY);
                obstacle = new Boomerang(position, boomerangBackPosition);
                break;
            case "pendulum":
                int force = int.Parse(obstacleData["force"]);
                obstacle = new Pendulum(position, force);
                break;
            // Any unlisted name becomes a static obstacle that carries that name.
            default:
                obstacle = new StaticObstacle(name, position);
                break;
        }
        if (obstacle == null)
        {
            throw new ArgumentException("Argument cannot be null! Error in level xml file.", "obstacle");
        }
        return obstacle;
    }
}
