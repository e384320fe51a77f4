/*
 * Checks the race's visual and sound effects on a freshly loaded scene: the speed-line textures on
 * the player's car, the parked car's engine sound and lights as the camera passes it, and the
 * opening camera show. Each test calls Race.Load first, advances time with Host.Step or Host.Run,
 * and reads renderer, material, camera and GUI state between steps.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectTests
{
    /// <summary>
    /// The line is looked up again on each call, so a check sees the renderer and material as they
    /// are after the latest step.
    /// </summary>
    static Renderer Line(string name)
    {
        return Race.Find("Player/carE/" + name).renderer;
    }

    [Fact]
    public void TextureMove_LinesShowWhileDrivingAndBoosting_FramesAt15_FrozenAtGameOver()
    {
        Race.Load();
        // invincible2 is made on its own with a TextureMove, so its renderer can be checked
        // alongside the car's lines.
        Renderer invincible2 = GameScene.Make("invincible2", null, typeof(Renderer), typeof(TextureMove)).renderer;
        // 3.15 s passes the 3.1 s countdown that Race.Start runs, so the car is driving and only
        // line03 is on.
        Host.Run(3.15f);
        Assert.True(Line("line03").enabled);
        Assert.False(Line("line01").enabled || Line("line02").enabled || invincible2.enabled);

        // The test records the texture's v offset after each step and counts the steps where it
        // differs from the one before. Over 40 steps, which Race.Until counts as one second, the
        // offset must cycle through the four quarters and change 13 to 15 times.
        HashSet<float> frames = new HashSet<float>();
        int changes = 0;
        float y = Line("line03").material.GetTextureOffset("_MainTex").y;
        for (int i = 0; i < 40; i++)
        {
            Host.Step();
            float now = Line("line03").material.GetTextureOffset("_MainTex").y;
            changes += now != y ? 1 : 0;
            frames.Add(y = now);
        }
        Assert.Equal(new HashSet<float> { 0, 0.25f, 0.5f, 0.75f }, frames);
        Assert.InRange(changes, 13, 15);

        MainGameUI.self.GetInvincible_reward();
        Host.Step();
        Assert.True(Line("line01").enabled && Line("line02").enabled && invincible2.enabled);

        // The offset and enabled flag are taken at game over and must be the same a second later,
        // so the animation stops where it is.
        Race.Until(() => Player.gameState == Constant.State_Gameover);
        Vector2 offset = Line("line03").material.GetTextureOffset("_MainTex");
        bool shown = Line("line03").enabled;
        Host.Run(1);
        Assert.Equal(offset, Line("line03").material.GetTextureOffset("_MainTex"));
        Assert.Equal(shown, Line("line03").enabled);
    }

    [Fact]
    public void CarLights_EngineThenLightsWhenTheCameraIsNear_DarkWhenItLeaves()
    {
        Race.Load();
        Transform parked = Race.Find("ParkedCar"), camera = Race.Find("Main Camera");
        GameObject light = parked.FindChild("Point_L").gameObject;
        // The opening show takes the camera out of the window at once, and then back in.
        Host.Run(0.05f);
        // Clearing lastOneShot means only a sound played once the camera is within 12 units
        // counts.
        SoundsManager.self.audio.lastOneShot = null;
        Race.Until(() => parked.position.z - camera.position.z < 12, 5);
        Host.Step();
        Assert.Equal("fadongji2", Race.LastSound());
        // The lights must still be off 0.55 s after the engine sound and on by 0.65 s.
        Host.Run(0.55f);
        Assert.False(light.activeSelf);
        Host.Run(0.1f);
        Assert.True(light.activeSelf && parked.FindChild("Point_R").gameObject.activeSelf);
        Race.Until(() => parked.position.z < camera.position.z, 5);
        Host.Step();
        Assert.False(light.activeSelf);
    }

    [Fact]
    public void OpeningShow_StartsAtThePairsStartAndGlidesToItsTarget_FadeWithin0To1()
    {
        Race.Load();
        Host.Run(0.05f);
        ReadyCameraFollow.instance.OpeningShow(2);
        Transform camera = Race.Find("Main Camera");
        Assert.Equal(Race.Find("show2_start").position, camera.position);
        Vector3 target = Race.Find("show2_target").position;
        float gap = Vector3.Distance(camera.position, target), alpha = 1;
        for (int i = 0; i < 100; i++)
        {
            Host.Step();
            // Each step the remaining gap shrinks by the fraction 1.5 × deltaTime. For example, a
            // gap of 10 with a deltaTime of 0.025 becomes 9.625. The check is made to three
            // decimals.
            Assert.Equal(gap * (1 - 1.5f * Time.deltaTime), Vector3.Distance(camera.position, target), 3);
            gap = Vector3.Distance(camera.position, target);
            // Over the 100 steps the fade alpha must never rise, and it must end at 0.
            Assert.InRange(GUI.color.a, 0, alpha);
            alpha = GUI.color.a;
        }
        Assert.Equal(0, alpha);
        Assert.Equal(Constant.State_Ready, Player.gameState);
    }
}
