/*
 * Labels a button once on Start from the local social user's authentication: "Conectado" when
 * signed in, otherwise "Conectar". The label is not updated afterwards.
 */
using UnityEngine;
using TMPro;

public class ConnectButtonGooglePlay : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textButton;
    private bool connected;

    void Start()
    {
        connected = Social.localUser.authenticated;
        if (connected)
        {
            textButton.text = "Conectado";
        }
        else
        {
            textButton.text = "Conectar";
        }
    }
}
