/// <summary>
/// Names of game events, from level loading to holding and releasing the player.
/// </summary>
public enum EEvents { OnLevelLoaded, OnExitLevel,OnEnemySpawn,OnTimeChanged,OnGameOver,OnEnemyKilled,OnEnemyDied,OnLifeChanged,OnScoreChanged,OnRestartMinigame,OnReleasePlayer,OnHoldingPlayer };
