/*
 * Drives one run of the game and loads its tuning. Start restores cached settings, subscribes to
 * remote-settings updates, initializes ads and spawns five platforms. Update then scrolls this
 * object upward at a speed that grows every three seconds once the game starts, and spawns a
 * platform each time the camera climbs past a threshold. When the shared death flag is set, it
 * shows the death screen and the best score. The static flags and score are shared with the
 * platform buttons, and restarting reloads scene 0 and may show an ad.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public enum AdsProvider
{
    UnityAds
}

public class Visoscriptas : MonoBehaviour
{
    float y;
    int buvusipos;
    int pos;
    public GameObject Key;
    public float[] ikspozicijos;
    public GameObject maincanvas;

    /// <summary>
    /// Set by a platform button's first press; it starts the scrolling, the music and the speed
    /// growth.
    /// </summary>
    public static bool prasidejogame;
    public static bool arMires;

    public Text Taskai;

    public static int taskusk;
    public GameObject starttextonbbutton;

    public Text score;
    public Text highscore;

    public GameObject Deadcanvas;
    public GameObject uicanvas;

    private bool onetime;
    private bool onetime2;
    public AudioClip deathsound;
    public GameObject MainMusicPlayer;

    public float MusicStartTime = 2f;

    public static int AdInt { get; private set; }
    public static bool AdOn { get; private set; }
    public static bool UpdOn { get; private set; }
    public static bool UpdOpt { get; private set; }
    public static string UpdSource { get; private set; }

    float greitisvaziavimoivirsu = 7.2f;
    float greitisvaziavimoivirsugreiteja = 0.4f;
    float pozkeyY = -192.96f;

    /// <summary>
    /// Games since the last restart-triggered ad; it is static, so it survives the scene reload in
    /// RestartTheGame.
    /// </summary>
    public static float counter = 1;

    bool CanShowLentele;

    bool ShowIsejimoMyg = true;

    public GameObject MessageBoard;
    public GameObject IsejimoMyg;
    public void RestartTheGame()
    {
        SceneManager.LoadScene(0);
        // Example: with AdInt 2 and counter at 1, a restart raises it to 2 and shows an ad if ads
        // are on and ready, then resets it to 0.
        counter++;

        if(counter >= AdInt && AdOn && AdsManager.Instance.IsVideoAdReady())
        {
            AdsManager.Instance.ShowVideoAd();
            counter = 0;
        }
    }

    void Greiciodidejimas()
    {
        // Once the speed reaches 15 it is clamped, but the last step can overshoot: from 7.2 in
        // steps of 0.4, the twentieth call gives about 15.2, and the next call sets it back to 15.
        if (greitisvaziavimoivirsu >= 15)
        {
            greitisvaziavimoivirsu = 15;
        }
        else
        {
            greitisvaziavimoivirsu += greitisvaziavimoivirsugreiteja;
        }
    }

    public void MessageButtonAction()
    {
        Application.OpenURL(UpdSource);
    }

    public void MessageCanvasExit()
    {
        MessageBoard.SetActive(false);
        IsejimoMyg.SetActive(true);
    }

    void Start()
    {
        LoadSettings();

        // HandleRemoteUpdate stores the fetched values in PlayerPrefs and reloads them through
        // LoadSettings, so they also serve as defaults on the next launch.
        RemoteSettings.Updated += HandleRemoteUpdate;
        RemoteSettings.ForceUpdate();

        if (UpdOn)
        {
            MessageBoard.SetActive(true);
            if(!UpdOpt)
            {
                IsejimoMyg.SetActive(false);
            }
        }
        else
        {
            MessageBoard.SetActive(false);
        }

        AdsManager.Instance.Initialize(AdsProvider.UnityAds);
        
        prasidejogame = false;
        Deadcanvas.SetActive(false);
        taskusk = 0;
        arMires = false;
        // Five platforms are spawned up front, each 127.1 units above the previous one; starting
        // from -192.96, the first lands at -65.86.
        for (int a = 1; a < 6; a++)
        {
            sukurkplyta();
        }

    }

    void sukurkplyta()
    {
        // Rerolls until the column differs from the previous platform's, so no two consecutive
        // platforms share a column; with pos starting at 0, the first platform is never in column
        // 0.
        buvusipos = pos;
        while (pos == buvusipos)
        {
            pos = UnityEngine.Random.Range(0, 4); // ikspozicijos Array turi 4 pozicijas.
        }
        pozkeyY += 127.1f;
        GameObject btn = Instantiate(Key);
        btn.GetComponent<RectTransform>().anchoredPosition = new Vector3(ikspozicijos[pos], pozkeyY, transform.position.z);
        btn.transform.SetParent(maincanvas.transform, false);
    }

    void Activatecanvas()
    {
        Deadcanvas.SetActive(true);
    }
    void Update()
    {
        Taskai.text = "" + taskusk;

        if (arMires)
        {
            maincanvas.GetComponent<CanvasGroup>().blocksRaycasts = false;

            Invoke("Activatecanvas", 1f);
            uicanvas.SetActive(false);

            if (!onetime)
            {
                onetime = true;
                MainMusicPlayer.GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().PlayOneShot(deathsound);
            }

            score.text = "" + taskusk;
            if (taskusk > PlayerPrefs.GetInt("best"))
            {
                PlayerPrefs.SetInt("best", taskusk);
            }
            highscore.text = "" + PlayerPrefs.GetInt("best");
        }

        // y is the next camera height that triggers a spawn; it moves up 2.45 units per spawn, so
        // at most one platform is added per frame.
        if (Camera.main.transform.position.y > y)
        {
            y = y + 2.45f;
            sukurkplyta();


        }

        if (prasidejogame && !onetime2)
        {
            onetime2 = true;
            // Starts speed growth at once and then every three seconds, and starts the music
            // MusicStartTime seconds in; onetime2 keeps this to once per scene load.
            InvokeRepeating("Greiciodidejimas", 0, 3);
            MainMusicPlayer.GetComponent<AudioSource>().time = MusicStartTime;
            MainMusicPlayer.GetComponent<AudioSource>().Play();
        }

        if (prasidejogame == true && arMires == false)
        {
            transform.Translate(Vector3.up * greitisvaziavimoivirsu * Time.deltaTime);
            starttextonbbutton.SetActive(false);
        }
    }

    void LoadSettings()
    {
        AdOn = PlayerPrefs.GetInt("AdOn") == 1;
        // A missing key falls back to the current value for AdInt and the two speeds, but to false
        // for the flags.
        AdInt = PlayerPrefs.GetInt("AdInt", AdInt);

        UpdOn = PlayerPrefs.GetInt("UpdOn") == 1;
        UpdOpt = PlayerPrefs.GetInt("UpdOpt") == 1;
        UpdSource = string.IsNullOrEmpty(PlayerPrefs.GetString("UpdSource")) ? "https://play.google.com" : PlayerPrefs.GetString("UpdSource");

        greitisvaziavimoivirsu = PlayerPrefs.GetFloat("SpeedIni", greitisvaziavimoivirsu);
        greitisvaziavimoivirsugreiteja = PlayerPrefs.GetFloat("SpeedInc", greitisvaziavimoivirsugreiteja);
    }

    private void HandleRemoteUpdate()
    {
        // Global remote keys are read first with built-in defaults; the per-game keys below then
        // override them, falling back to the global values.
        AdOn = RemoteSettings.GetBool("AdOn", true);
        AdInt = RemoteSettings.GetInt("AdInt", 2);

        UpdOn = RemoteSettings.GetBool("UpdOn", false);
        UpdOpt = RemoteSettings.GetBool("UpdOpt", false);
        UpdSource = RemoteSettings.GetString("UpdSource", "https://play.google.com");

        greitisvaziavimoivirsu = RemoteSettings.GetFloat("SpeedIni", 7.2f);
        greitisvaziavimoivirsugreiteja = RemoteSettings.GetFloat("SpeedInc", 0.2f);

        var productName = Application.productName;
        // Derives a per-game key prefix from the product name: the text before the first " - ",
        // with spaces and the characters !?&. removed. For example, "My Game! - Lite" becomes
        // "MyGame".
        var separatorIndex = productName.IndexOf(" - ", StringComparison.Ordinal);
        var gameName = (separatorIndex >= 0 ? productName.Substring(0, separatorIndex) : productName)
                                              .Replace(" ", string.Empty)
                                              .Replace("!", string.Empty)
                                              .Replace("?", string.Empty)
                                              .Replace("&", string.Empty)
                                              .Replace(".", string.Empty);

        AdOn = RemoteSettings.GetBool($"X.{gameName}.AdOn", AdOn);
        AdInt = RemoteSettings.GetInt($"X.{gameName}.AdInt", AdInt);

        UpdOn = RemoteSettings.GetBool($"X.{gameName}.UpdOn", UpdOn);
        UpdOpt = RemoteSettings.GetBool($"X.{gameName}.UpdOpt", UpdOpt);
        UpdSource = RemoteSettings.GetString($"X.{gameName}.UpdSource", UpdSource);

        greitisvaziavimoivirsu = RemoteSettings.GetFloat($"X.{gameName}.SpeedIni", greitisvaziavimoivirsu);
        greitisvaziavimoivirsugreiteja = RemoteSettings.GetFloat($"X.{gameName}.SpeedInc", greitisvaziavimoivirsugreiteja);

        // Saving to PlayerPrefs lets the next launch start from these values before any remote
        // update arrives.
        PlayerPrefs.SetInt("AdOn", AdOn ? 1 : 0);
        PlayerPrefs.SetInt("AdInt", AdInt);

        PlayerPrefs.SetInt("UpdOn", UpdOn ? 1 : 0);
        PlayerPrefs.SetInt("UpdOpt", UpdOpt ? 1 : 0);
        PlayerPrefs.SetString("UpdSource", UpdSource);

        PlayerPrefs.SetFloat("SpeedIni", greitisvaziavimoivirsu);
        PlayerPrefs.SetFloat("SpeedInc", greitisvaziavimoivirsugreiteja);

        Debug.Log($"AdOn: {AdOn} | AdInt: {AdInt} | SpeedIni: {greitisvaziavimoivirsu} | SpeedInc: {greitisvaziavimoivirsugreiteja} | UpdOn: {UpdOn} | UpdOpt: {UpdOpt}");

        LoadSettings();
    }
}
