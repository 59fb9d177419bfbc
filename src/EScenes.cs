/// <summary>
/// Scene names; CutsceneHUD casts build indices to these values, so their order matters.
/// </summary>
public enum EScenes
{
    MenuInicial, Game_Silvestre, Game_Rural, Game_Domestico, Minigame, Victory, Loading
}
