/*
 * Game state asset that holds the score, blood level, stage and scene, and tracks which levels
 * remain. It also wraps the music and sound toggle variables. AddToScore sends score and
 * high-score messages through EventManager, and ResetState restores the starting values for a new
 * run.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "NewGameState", menuName = "GameState")]
public class GameState : ScriptableObject, IScorable
{
    [Header("General Info")]
    [SerializeField]
    private int score;
    [SerializeField]
    private int percentScore;
    [SerializeField]
    private float bloodLevel;
    [SerializeField]
    private Stage currentStage;
    [SerializeField]
    private Stage initialStage;
    [SerializeField]
    private EScenes currentScene;
    [Header("Settings Info")]
    [SerializeField]
    private BoolVariableSO music;
    [SerializeField]
    private BoolVariableSO sounds;
    /// <summary>
    /// This list holds the levels still to be played: GetRandomNextLevel draws from it and
    /// SetCompletedLevel shrinks it.
    /// </summary>
    public List<EScenes> avaiableLevels = new List<EScenes>() { EScenes.Game_Silvestre, EScenes.Game_Rural, EScenes.Game_Domestico };
 
    public int Score {
		get {
            return score;
        }
		set {
            score = value;
        }
	}

    /// <summary>
    /// This is not a serialized field, and ResetState does not clear it.
    /// </summary>
    public int HighScore {
		get;
		set;
	}

    public int PercentScore {
		get {
            return percentScore;
        }
		set {
            percentScore = value;
        }
	}

    public float BloodLevel {
		get {
            return bloodLevel;
        }
		set {
            bloodLevel = value;
        }
	}

    public Stage CurrentStage {
		get {
            return currentStage;
        }
		set {
            currentStage = value;
        }
	}

    public EScenes CurrentScene {
		get {
            return currentScene;
        }
		set {
            currentScene = value;
        }
	}

    public List<EScenes> AvaiableLevels {
		get {
            return avaiableLevels;
        }
		set {
            avaiableLevels = value;
        }
	}

    public bool OnlyGrabbedHumans {
		get; set;
	}

    public bool OnlyGrabbedAnimals {
		get; internal set;
	}

    public bool MissedJump {
		get; set;
	}

    /// <summary>
    /// Each time the asset is enabled, both grab flags start true and MissedJump starts false;
    /// ResetState does not touch these flags.
    /// </summary>
    public void OnEnable(){
        OnlyGrabbedHumans = true;
        OnlyGrabbedAnimals = true;
        MissedJump = false;
    }

    public void SetCompletedLevel(EScenes level){
        AvaiableLevels.Remove(level);
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so with 3 levels the index is 0, 1
    /// or 2. An empty list returns Victory.
    /// </summary>
    public EScenes GetRandomNextLevel(){
        if(avaiableLevels.Count > 0){
            int random = Random.Range(0, avaiableLevels.Count);
            return avaiableLevels[random];
        }
        return EScenes.Victory;
    }

    public void OnApplicationQuit(){
        ResetState();
    }

    /// <summary>
    /// Assigns a new list instead of clearing the old one. percentScore and HighScore keep their
    /// values.
    /// </summary>
    public void ResetState(){
        score = 0;
        bloodLevel = 0f;
        currentStage = initialStage;
        AvaiableLevels = new List<EScenes>() { EScenes.Game_Silvestre, EScenes.Game_Rural, EScenes.Game_Domestico };
    }

    public int GetScore()
    {
        return this.score;
    }
 
    /// <summary>
    /// Example: with score 90 and HighScore 100, adding 20 gives 110. The score message carries
    /// 110, then HighScore becomes 110 and its own message is sent.
    /// </summary>
    public void AddToScore(int _value)
    {
        this.Score += _value;
        EventManager.TriggerEvent(new OnScoreChangedMsg(Score));
        
        if (Score > HighScore) {
            HighScore = Score;
            EventManager.TriggerEvent(new OnHighScoreMsg(HighScore));
        }
    }
 
    public void RemoveFromScore(int _value)
    {
        // Clamped at zero: a score of 5 minus 8 gives 0.
        this.Score = Mathf.Max(0, this.Score - _value);
    }

    public void ToggleMusic(bool value) {
        music.Value = value;
    }

    public void ToggleSounds(bool value){
        sounds.Value =  value;
    }
}
