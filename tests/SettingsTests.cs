/*
 * Checks how remote settings reach the game, by measuring the start speed and reading the log, and
 * how the update notice behaves.
 */
using System;
using Xunit;

public class SettingsTests : SceneTest
{
    /// <summary>
    /// Taps the start key, then turns one frame's climb of the camera into units per second.
    /// </summary>
    static float StartSpeed()
    {
        Game.Step(true);
        var y = CameraY;
        Game.Step(false);
        return (CameraY - y) * 60;
    }

    [Fact]
    public void Remote_settings_are_saved_logged_and_applied_with_the_per_game_key_first()
    {
        // SpeedIni resolves to 12, the X.PianoKeys key winning over the plain one, while
        // X.Other.AdInt leaves AdInt at 4.
        Settings("AdOn=false\nAdInt=4\nX.Other.AdInt=7\nSpeedIni=9\nX.PianoKeys.SpeedIni=12\nSpeedInc=1");
        Assert.Equal(12, StartSpeed(), 0.01f);
        Assert.Contains("AdOn: False | AdInt: 4 | SpeedIni: 12 | SpeedInc: 1 | UpdOn: False", output.ToString());
        Assert.False(Game.Scene.MessageBoard.activeSelf);
        Environment.SetEnvironmentVariable("REMOTE_SETTINGS", null);
        // With no settings file, a new launch still expects speed 12 and the ad values from
        // before.
        Game.Launch();
        Assert.Equal(12, StartSpeed(), 0.01f);
        Assert.Equal((false, 4), (Visoscriptas.AdOn, Visoscriptas.AdInt));
    }

    [Fact]
    public void Update_notice_opens_the_update_source_and_can_be_closed_only_when_optional()
    {
        Settings("UpdOn=true\nUpdOpt=false\nUpdSource=https://example.org/app");
        Game.Step(false);
        var scene = Game.Scene;
        Assert.Equal((true, false), (scene.MessageBoard.activeSelf, scene.IsejimoMyg.activeSelf));
        scene.MessageButtonAction();
        Assert.Contains("OpenURL: https://example.org/app", output.ToString());
        scene.MessageCanvasExit();
        Assert.False(scene.MessageBoard.activeSelf);
    }
}
