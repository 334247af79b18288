using UnityEngine;

/// <summary>
/// Switches the screens, shows the sign-in state and the options, and holds the button handlers
/// that a scene button cannot reach directly.
/// </summary>
public class UIController : SingletonComponent<UIController>
{
    /// <summary>
    /// Shows this panel and hides the other panels.
    /// </summary>
    public void Panel(GameObject panel)
    {
        GameObject[] panels = {
            SingletonComponent<Objects>.Instance.WaitPanel,
            SingletonComponent<Objects>.Instance.MainPanel,
            SingletonComponent<Objects>.Instance.OptionsPanel,
            SingletonComponent<Objects>.Instance.GamePanel,
            SingletonComponent<Objects>.Instance.GameEndPanel
        };
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(panels[i] == panel);
        }
    }

    /// <summary>
    /// Sign-in has resolved: the main menu replaces the wait panel, with the signed-in or signed-out image.
    /// </summary>
    public void Login_Status(bool status)
    {
        Panel(SingletonComponent<Objects>.Instance.MainPanel);
        SingletonComponent<Objects>.Instance.LoginOn.SetActive(status);
        SingletonComponent<Objects>.Instance.LoginOff.SetActive(!status);
    }

    public void SetOptionsUI()
    {
        bool[] states = { Options.Music, Options.SoundEffect, Options.IceLevel, Options.Endless, Options.Wind };
        for (int i = 0; i < states.Length; i++)
        {
            SingletonComponent<Objects>.Instance.OptionMarks[i].SetActive(states[i]);
        }
    }

    // Options screen toggles

    public void SetMusic(bool on)
    {
        Options.Music = on;
        OptionsChanged();
    }

    public void SetSoundEffect(bool on)
    {
        Options.SoundEffect = on;
        OptionsChanged();
    }

    public void SetIceLevel(bool on)
    {
        Options.IceLevel = on;
        OptionsChanged();
    }

    public void SetEndless(bool on)
    {
        Options.Endless = on;
        OptionsChanged();
    }

    public void SetWind(bool on)
    {
        Options.Wind = on;
        OptionsChanged();
    }

    private void OptionsChanged()
    {
        SingletonComponent<Controller>.Instance.WriteOptions();
        SetOptionsUI();
    }

    public void SetChallengeMode(bool on)
    {
        SingletonComponent<Controller>.Instance.ChallengeMode = on;
    }

    // End screen's rewarded-ad button
    public void ShowRewarded()
    {
        AdsController.Rewarded();
    }
}
