/// <summary>
/// Defines the message types passed through the event system: an empty abstract base, an
/// enemy-carrying branch, and concrete messages that hold their data in properties set once by the
/// constructor, so listeners can only read them. Several messages carry no fields and are told
/// apart purely by their type; the spawned, killed and died enemy messages likewise hold the same
/// data and differ only in type.
/// </summary>
public abstract class EventMessage
{
}

public class OnEnemySpawnedMsg : EnemyMessage
{
    public OnEnemySpawnedMsg(Enemy _enemy) : base(_enemy)
    {
        Enemy = _enemy;
    }
}

public class OnEnemyKilledMsg : EnemyMessage
{
    public OnEnemyKilledMsg(Enemy _enemy) : base(_enemy)
    {
        Enemy = _enemy;
    }
}

public class OnEnemyDiedMsg : EnemyMessage
{
    public OnEnemyDiedMsg(Enemy _enemy) : base(_enemy)
    {
        Enemy = _enemy;
    }
}

/// <summary>
/// Base of the messages that carry an enemy.
/// </summary>
public abstract class EnemyMessage : EventMessage
{
    /// <summary>
    /// The protected setter lets derived enemy messages assign Enemy as well as the base
    /// constructor.
    /// </summary>
    public Enemy Enemy { get; protected set; }

    public EnemyMessage(Enemy _enemy)
    {
        Enemy = _enemy;
    }
}

public class OnGrabInfectedAnimalEvent : EventMessage
{
}

public class OnGrabUnprotectedHumanEvent : EventMessage
{
}

public class OnBloodChangeMsg : EventMessage
{
    /// <summary>
    /// Both levels are passed as given; nothing checks that the current level stays below the level
    /// to evolve.
    /// </summary>
    public float CurrentBloodLevel { get; private set; }
    public float BloodLevelToEvolve { get; private set; }

    public OnBloodChangeMsg(float _currentBloodLevel, float _bloodLevelToEvolve)
    {
        CurrentBloodLevel = _currentBloodLevel;
        BloodLevelToEvolve = _bloodLevelToEvolve;
    }
}

public class OnStageChangeMsg : EventMessage
{
    public Stage CurrentStage { get; private set; }

    public OnStageChangeMsg(Stage _currentStage)
    {
        CurrentStage = _currentStage;
    }
}

/// <summary>
/// Old and current stage are the same when the last stage's cycle ended.
/// </summary>
public class PlayerEvolvedEvent : EventMessage
{
    public Stage OldStage { get; private set; }
    public Stage CurrentStage { get; private set; }

    public PlayerEvolvedEvent(Stage _oldStage, Stage _currentStage)
    {
        OldStage = _oldStage;
        CurrentStage = _currentStage;
    }
}

public class LastCutsceneEndedEvent : EventMessage
{
    public EScenes Scene { get; private set; }

    public LastCutsceneEndedEvent(EScenes _scene)
    {
        Scene = _scene;
    }
}

public class GrabEvent : EventMessage
{
    public Grabbable Grabbable { get; private set; }
    public float GrabbingTime { get; private set; }

    public GrabEvent(Grabbable _grabbable, float _grabbingTime)
    {
        Grabbable = _grabbable;
        GrabbingTime = _grabbingTime;
    }
}

public class UnGrabEvent : EventMessage
{
}

public class ResetPlayerEvent : EventMessage
{
    /// <summary>
    /// Carries the GameObject to reset, such as the colliding object sent by
    /// TriggerResetPlayerEventOnTriggerEnter.
    /// </summary>
    public UnityEngine.GameObject Player { get; private set; }

    public ResetPlayerEvent(UnityEngine.GameObject _player)
    {
        Player = _player;
    }
}

public class AchievementProgressMsg : EventMessage
{
    public string Id { get; private set; }
    /// <summary>
    /// Id and progress are stored unchanged; no range or format is enforced on either.
    /// </summary>
    public double Progress { get; private set; }

    public AchievementProgressMsg(string _id, double _progress)
    {
        Id = _id;
        Progress = _progress;
    }
}

public class OnScoreChangedMsg : EventMessage
{
    public int Score { get; private set; }

    public OnScoreChangedMsg(int _score)
    {
        Score = _score;
    }
}

public class OnHighScoreMsg : EventMessage
{
    public int HighScore { get; private set; }

    public OnHighScoreMsg(int _highScore)
    {
        HighScore = _highScore;
    }
}

/// <summary>
/// These input messages, like the grab and ungrab markers above, carry no data, so a listener
/// learns only that the event happened.
/// </summary>
public class OnInputPlayerHoldedMsg : EventMessage
{
}

public class OnInputPlayerReleasedMsg : EventMessage
{
}
