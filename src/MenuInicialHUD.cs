/*
 * Main menu buttons. Credits and settings show their panel through its static Instance and hide
 * this one, and play loads the Game_Silvestre scene through the level manager.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MenuInicialHUD : HUD<MenuInicialHUD>
{
    public void BtnCreditos()
    {
        HUD<CreditosHUD>.Instance.EnableHUD();
        DisableHUD();
    }

    public void BtnAjustes()
    {
        HUD<AjustesHUD>.Instance.EnableHUD();
        DisableHUD();
    }

    public void BtnJogar()
    {
        StartGame();
    }

    public void StartGame()
    {
        Singleton<LevelManager>.Instance.LoadScene(EScenes.Game_Silvestre);
    }


}
