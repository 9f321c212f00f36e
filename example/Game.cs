// The host's part: builds in code what Unity's scene 0 would hold, runs its frames and taps as a player would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// First active Visoscriptas in Host's list; after a reload it is the rebuilt one, as Host.Load
    /// clears the list first.
    /// </summary>
    public static Visoscriptas Scene => Object.FindObjectsOfType<Visoscriptas>()[0];

    public static void Build()
    {
        Application.productName = "Piano Keys! - Tap Tiles";
        var camera = new GameObject();
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var scene = camera.AddComponent<Visoscriptas>();
        scene.maincanvas = new GameObject();
        scene.maincanvas.AddComponent<CanvasGroup>();
        // Canvas children shrink by about 0.01928: the start key's y of -192.96 lands near -3.72,
        // inside Step's 5-unit band around a camera at 0.
        scene.maincanvas.transform.scale = 2.45f / 127.1f;
        // Four column centres 135 apart, symmetric about zero.
        scene.ikspozicijos = new[] { -202.5f, -67.5f, 67.5f, 202.5f };
        var start = Key(1);
        start.transform.SetParent(scene.maincanvas.transform, false);
        start.GetComponent<RectTransform>().anchoredPosition = new Vector3(scene.ikspozicijos[0], -192.96f, 0);
        scene.starttextonbbutton = Child(start);
        scene.Key = Key(0);
        // Taken out of the scene at once, so the key prefab's Start and Update never run and
        // FindObjectsOfType never returns it.
        Host.Remove(scene.Key);
        scene.uicanvas = new GameObject();
        scene.Taskai = Child(scene.uicanvas).AddComponent<Text>();
        scene.Deadcanvas = new GameObject();
        scene.score = Child(scene.Deadcanvas).AddComponent<Text>();
        scene.highscore = Child(scene.Deadcanvas).AddComponent<Text>();
        scene.MainMusicPlayer = new GameObject();
        scene.MainMusicPlayer.AddComponent<AudioSource>();
        scene.deathsound = new AudioClip();
        scene.MessageBoard = new GameObject();
        scene.IsejimoMyg = Child(scene.MessageBoard);
    }

    static GameObject Key(int number)
    {
        var key = new GameObject();
        key.AddComponent<RectTransform>();
        key.AddComponent<Image>();
        key.AddComponent<Button>();
        key.AddComponent<Animator>();
        var paspaudimas = key.AddComponent<Paspaudimas>();
        paspaudimas.number = number;
        paspaudimas.mirtiestaskas = Child(key);
        return key;
    }

    static GameObject Child(GameObject parent)
    {
        var child = new GameObject();
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    // A tap reaches a key only where Unity's input would, and calls what its button calls.
    public static bool Tap(Paspaudimas key)
    {
        // Any one of these refuses the tap: no raycast on the Image, a Button not interactable, or
        // a canvas blocking no raycasts.
        if (!key.GetComponent<Image>().raycastTarget || !key.GetComponent<Button>().interactable
            || !Scene.maincanvas.GetComponent<CanvasGroup>().blocksRaycasts) return false;
        key.disablebutton();
        return true;
    }

    // One frame of 1/60 s; then, if the player taps, a tap on the lowest untapped key on screen.
    public static bool Step(bool tap)
    {
        Host.Frame(1 / 60f);
        if (!tap) return false;
        var camera = Camera.main.transform.position.y;
        // Lowest interactable key within 5 units of the camera's height.
        var key = Object.FindObjectsOfType<Paspaudimas>()
            .Where(k => k.GetComponent<Button>().interactable && Math.Abs(k.transform.position.y - camera) <= 5)
            .OrderBy(k => k.transform.position.y).FirstOrDefault();
        // False when no key is in that band or Tap refuses, so that frame's tap is lost.
        return key != null && Tap(key);
    }

    // Closes the update notice (false where it can't), taps the start key and `taps` keys, waits for the dead canvas.
    public static bool Play(int taps)
    {
        Step(false);
        if (Scene.MessageBoard.activeSelf)
        {
            Scene.MessageButtonAction();
            // A still hidden exit button means the notice cannot be closed.
            if (!Scene.IsejimoMyg.activeSelf)
            {
                Console.WriteLine("The update is forced: the run ends at the update notice.");
                return false;
            }
            Scene.MessageCanvasExit();
        }
        // One extra for the start key: Play(2) taps three keys; a refused tap is retried next
        // frame, and after the last tap frames run untapped until the dead canvas shows.
        var left = taps + 1;
        do if (Step(left > 0)) left--;
        while (!Scene.Deadcanvas.activeSelf);
        return true;
    }

    public static void Launch()
    {
        Host.scenes = new Action[] { Build };
        Host.Load(0);
    }

    static void Main(string[] args)
    {
        Launch();
        for (var game = 0; game < args.Length; game++)
        {
            if (game > 0)
            {
                Scene.RestartTheGame();
                // Host loads a pending scene only at a frame's end, so this frame lets a reload
                // asked by RestartTheGame happen before the next Play.
                Host.Frame(1 / 60f);
            }
            // A forced update ends the whole run, leaving later games unplayed.
            if (!Play(int.Parse(args[game]))) return;
            Console.WriteLine($"Game {game + 1}: score {Scene.score.text}, best {Scene.highscore.text}");
        }
    }
}
