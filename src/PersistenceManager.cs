using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the settings in a JSON file under Application.persistentDataPath; with no file, the
/// GameInfo defaults are used.
/// </summary>
public class PersistenceManager : Singleton<PersistenceManager>
{
    private const string fileName = "gameinfo.json";

    private GameInfo currentGameInfo;

    public GameInfo CurrentGameInfo
    {
        get
        {
            if (currentGameInfo == null)
            {
                currentGameInfo = LoadGameInfo();
            }
            return currentGameInfo;
        }
    }

    private string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, fileName); }
    }

    private GameInfo LoadGameInfo()
    {
        if (!File.Exists(FilePath))
        {
            return new GameInfo();
        }
        return JsonUtility.FromJson<GameInfo>(File.ReadAllText(FilePath));
    }

    public void SaveGameInfo()
    {
        File.WriteAllText(FilePath, JsonUtility.ToJson(CurrentGameInfo));
    }
}
