/// <summary>
/// Empty base type shared by the event message classes.
/// </summary>
public abstract class EventMessage
{
}

/// <summary>
/// These messages differ only by type, letting listeners choose which enemy event to handle.
/// </summary>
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
