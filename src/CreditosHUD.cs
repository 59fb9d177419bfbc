/*
 * Handles the credits panel buttons. Going back shows the main menu HUD through its static
 * Instance and hides this panel, and each of the other buttons opens an external web page.
 */
using UnityEngine;

public class CreditosHUD : HUD<CreditosHUD>
{

    public void BtnVoltar()
    {
        HUD<MenuInicialHUD>.Instance.EnableHUD();
        DisableHUD();
    }

    public void BtnAbrirSiteMinisterio()
    {
        Application.OpenURL("http://www.health-ministry.example/");
    }

    public void BtnAbrirSiteGalmerix()
    {
        Application.OpenURL("https://www.research-foundation.example/");
    }

    public void BtnAbrirSiteNORSAREN()
    {
        Application.OpenURL("http://www.research-center.example/");
    }
}
