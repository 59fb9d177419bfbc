/// <summary>
/// Holds compile-time string identifiers for seven achievements and two leaderboards. Callers can
/// use these names instead of literal strings, and changing an identifier here changes every caller
/// after recompiling.
/// </summary>
public static class GPGSIds
{

    // achievements

    public const string achievement_muy_amigo = "YOUR_ACHIEVEMENT_MUY_AMIGO_ID";
    public const string achievement_caador = "YOUR_ACHIEVEMENT_CAADOR_ID";
    public const string achievement_ligeirinho = "YOUR_ACHIEVEMENT_LIGEIRINHO_ID";
    public const string achievement_perigoso = "YOUR_ACHIEVEMENT_PERIGOSO_ID";
    public const string leaderboard_pontuao_geral = "YOUR_LEADERBOARD_PONTUAO_GERAL_ID";
    public const string achievement_bom_de_mira = "YOUR_ACHIEVEMENT_BOM_DE_MIRA_ID";
    public const string achievement_sniper = "YOUR_ACHIEVEMENT_SNIPER_ID";
    public const string achievement_defensor = "YOUR_ACHIEVEMENT_DEFENSOR_ID";
    public const string leaderboard_pontuao_minigame = "YOUR_LEADERBOARD_PONTUAO_MINIGAME_ID";
}
