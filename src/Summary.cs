/*
 * Serializable tree of worlds and their levels' results, which PlayerPrefsManager saves as a
 * single JSON string through JsonUtility.
 */
using System.Collections.Generic;

[System.Serializable]
public class LevelJson
{
    public int number;
    public float result;
    public float time;
    public float live;
    public float money;
    public int stars;
    public GameType gameType;
}

/*World Element */
[System.Serializable]
public class WorldJson 
{
    public int number;
    public List<LevelJson> levels;
}

[System.Serializable]
public class Summary 
{
    public List<WorldJson> worlds;
}
