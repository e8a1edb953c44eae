/*
 * On Start, checks that the encryption key and the API credentials are not empty. It then sets up
 * cheat detection on a new player service, passes the credentials to the static Identity class and
 * tests the connection. Login is scheduled half a second later. Login tries a player login only
 * when Identity reports a connection, then shows a welcome or failure banner once per run.
 */
using UnityEngine;
using CyteNo.Identity;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class AuthenticationController : MonoBehaviour
{
    public ObscuredString GameApiKey;
    public ObscuredString GameApiSecret;
    public ObscuredString CryptoKey;
    
    public FlashPanel flashPanel;

    private PlayerService playerService;

    void Start()
    {
        InitializeClient();
    }

    public void InitializeClient()
    {
        if (CryptoKey.ToString().Length == 0)
        {
            // An exception here stops the rest of the setup, so Login is never scheduled.
            throw new Exception("Missing encryption key");
        }

        playerService = new PlayerService();
        // Cheat detection is set up before the credentials are checked, so it runs even when the
        // credentials check later throws.
        playerService.SetupCheatDetection(CryptoKey);

        if (GameApiKey.ToString().Length == 0 || GameApiSecret.ToString().Length == 0)
        {
            throw new Exception("Missing API credentials");
        }

        Identity.GameApiKey = GameApiKey;
        Identity.GameApiSecret = GameApiSecret;

        Identity.TestConnection();
        // Invoke finds the method by its name as a string, so renaming Login stops it from being
        // called. Identity.Connected is read when Login runs, half a second later.
        Invoke("Login", 0.5f);
    }

    /// <summary>
    /// This field is static, so it is shared by all instances and kept across scene loads. If
    /// flashPanel is null, the flag stays true and a later Login can still show the banner.
    /// </summary>
    private static bool showLogin = true;
    private void Login()
    {
        CyteNo.Identity.Player player = null;
        if (Identity.Connected)
        {
            player = playerService.Login();
        }

        if (showLogin == true && flashPanel != null)
        {
            if (player != null)
            {
                flashPanel.ShowMessage("Welcome, " + player.DisplayName + "!\n(You can change your name in the settings)", FlashPanel.MessageType.Success, 5f);
            }
            else
            {
                flashPanel.ShowMessage("Hey! We can't connect to the leaderboards and stuff.\nFor now, that'll be disabled. Sorry!", FlashPanel.MessageType.Error, 10f);
            }
            showLogin = false;
        }
    }
}
