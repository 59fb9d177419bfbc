/// <summary>
/// Anything that reports a current integer score; ScoreHUD polls it every frame.
/// </summary>
public interface IScorable
{
    int GetScore();
}
