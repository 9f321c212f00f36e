/*
 * Plays the scene built by Game through whole frames and taps and checks its visible results: the
 * opening layout, the start key, speed and scoring during play, the end of a game with its best
 * score, and restarting. Keys() lists keys from lowest to highest, which the index-based
 * assertions rely on.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void Launch_lays_out_five_keys_above_the_start_key_never_twice_in_a_column()
    {
        for (var launch = 0; launch < 10; launch++)
        {
            Game.Launch();
            Game.Step(false);
            var keys = Keys();
            // Sorted by height, the start key comes first as the only one numbered 1.
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, keys.Select(k => k.number));
            for (var i = 1; i < keys.Length; i++)
                Assert.NotEqual(keys[i - 1].transform.position.x, keys[i].transform.position.x);
        }
        Assert.Equal(("0", false), (Game.Scene.Taskai.text, Game.Scene.Deadcanvas.activeSelf));
    }

    [Fact]
    public void Tapping_the_start_key_starts_the_game()
    {
        Game.Step(false);
        Game.Step(false);
        // Before the start key is tapped, the key above it refuses the tap.
        Assert.False(Game.Tap(Keys()[1]));
        Assert.True(Game.Tap(Keys()[0]));
        Game.Step(false);
        var scene = Game.Scene;
        var music = scene.MainMusicPlayer.GetComponent<AudioSource>();
        Assert.Equal("1", scene.Taskai.text);
        Assert.Equal((true, scene.MusicStartTime), (music.isPlaying, music.time));
        Assert.False(scene.starttextonbbutton.activeSelf);
        Assert.True(CameraY > 0);
    }

    [Fact]
    public void Play_counts_each_key_once_speeds_up_to_15_and_keeps_keys_coming()
    {
        PlayerPrefs.SetFloat("SpeedIni", 14.5f);
        PlayerPrefs.SetFloat("SpeedInc", 0.4f);
        var taps = Game.Step(true) ? 1 : 0;
        for (var frame = 0; frame < 660; frame++)
        {
            var y = CameraY;
            if (Game.Step(true)) taps++;
            // Speed in units per second, sampled at frames 90, 270, 450 and 630 (frame/180 gives
            // indexes 0 to 3): 14.9, 15.3, then 15 twice.
            if (frame % 180 == 90) Assert.Equal(new[] { 14.9f, 15.3f, 15, 15 }[frame / 180], (CameraY - y) * 60, 0.01f);
        }
        var tapped = Keys().Last(k => !k.GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(Game.Tap(tapped));
        // A direct disablebutton on an already tapped key must leave the count equal to the taps
        // made.
        tapped.disablebutton();
        Assert.Equal(taps, Visoscriptas.taskusk);
        Assert.All(Keys(), k => Assert.True(k.transform.position.y > CameraY - 10));
        Assert.True(Keys().Last().transform.position.y > CameraY + 5);
    }

    [Fact]
    public void A_missed_key_ends_the_game_and_the_best_score_is_kept()
    {
        Game.Step(true);
        while (!Visoscriptas.arMires) Game.Step(false);
        var missed = Keys().Single(k => k.GetComponent<Animator>().trigger == "Pressed");
        var scene = Game.Scene;
        // The dead canvas stays hidden a full second of frames after the miss and shows within the
        // next two.
        for (var frame = 0; frame < 60; frame++) Game.Step(false);
        Assert.False(scene.Deadcanvas.activeSelf);
        Game.Step(false);
        Game.Step(false);
        Assert.True(scene.Deadcanvas.activeSelf);
        Assert.False(scene.MainMusicPlayer.GetComponent<AudioSource>().isPlaying);
        Assert.Same(scene.deathsound, scene.GetComponent<AudioSource>().oneShot);
        Assert.False(Game.Tap(missed));
        Assert.False(scene.uicanvas.activeSelf);
        Assert.Equal(("1", "1"), (scene.score.text, scene.highscore.text));
        Game.Launch();
        // PlayerPrefs keeps the best across launches: three taps give a best of 3, then a one-tap
        // game scores 1 with best 3.
        Game.Play(2);
        Game.Launch();
        Game.Play(0);
        Assert.Equal(("1", "3"), (Game.Scene.score.text, Game.Scene.highscore.text));
    }

    [Fact]
    public void Restart_reloads_the_scene_into_a_fresh_game()
    {
        Game.Play(1);
        Game.Scene.RestartTheGame();
        Game.Step(false);
        Game.Step(false);
        Assert.Equal(("0", 6, false), (Game.Scene.Taskai.text, Keys().Length, Game.Scene.Deadcanvas.activeSelf));
    }
}
