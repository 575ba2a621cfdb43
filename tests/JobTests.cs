/*
 * Each test drives scene components through the stepped engine and checks the visible result:
 * animation settings, emitter flags, quality level, the alpha of textures drawn by the GUI,
 * behaviour enablement, and the ordered log of sound-engine calls. Scene.New clears the engine,
 * the zones and AkSoundEngine.calls at the start of every test, so the whole-list assertions on
 * the log see only that test's posts. Time advances through Engine.Step, with or without an
 * explicit delta in seconds. Keys arrive through Input.SetKey or Scene.Tap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    static readonly Vector3 Origin = Vector3.zero;

    [Fact]
    public void AnimLoop_loops_its_animation_from_the_start()
    {
        Scene.New();
        Animation animation = Scene.Make("Fan", Origin, typeof(Animation), typeof(AnimLoop)).GetComponent<Animation>();
        // A single frame must be enough for the loop mode and playback to be in place.
        Engine.Step();
        Assert.Equal(WrapMode.Loop, animation.wrapMode);
        Assert.True(animation.isPlaying);
    }

    [Fact]
    public void EmitParticles_turns_emission_on_at_a_signal()
    {
        Scene.New();
        GameObject smoke = Scene.Make("Smoke", Origin, typeof(ParticleEmitter), typeof(EmitParticles));
        // The signal is sent straight to the object rather than raised by gameplay, so only the
        // handler's effect on emit is under test.
        smoke.SendMessage("OnSignal");
        Assert.True(smoke.GetComponent<ParticleEmitter>().emit);
    }

    [Fact]
    public void Escape_quits_and_PortalCamera_puts_the_quality_back()
    {
        Scene.New();
        Scene.Make("Camera", Origin, typeof(Camera), typeof(PortalCamera), typeof(Escape));
        // Engine.Step returns true while the game keeps running. The first frame is expected to
        // raise quality to Fantastic, and the frame that sees escape held returns false and leaves
        // quality at Fastest.
        Assert.True(Engine.Step());
        Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
        Input.SetKey("escape", true);
        Assert.False(Engine.Step());
        Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
    }

    [Fact]
    public void GUIFunctions_fades_the_title_then_toggles_the_spatial_sound()
    {
        Scene.New();
        GUIFunctions gui = Scene.Make("GUI", Origin, typeof(GUIFunctions)).GetComponent<GUIFunctions>();
        gui.timeBeforeFade = 1;
        gui.TitleBackground = new Texture();
        gui.AstoundLogo = new Texture();
        gui.LANLETRALogo = new Texture();
        // Reads the colour alpha of the latest GUI.drawn entry for that texture. Last throws if
        // the texture was never drawn, so each texture checked must have been drawn at least once.
        // The textures are fresh objects, so the match is by reference.
        float Alpha(Texture t) => GUI.drawn.Last(d => d.texture == t).color.a;

        // With timeBeforeFade at 1, 40 frames leave the title fully opaque and 20 more start its
        // fade, so the default step length must put the fade's start between those frame counts.
        Scene.Run(40);
        Assert.Equal(1, Alpha(gui.TitleBackground));
        Scene.Run(20);
        Assert.True(Alpha(gui.TitleBackground) < 1);
        // A tap while the title is fading posts nothing, and the call log stays empty.
        Scene.Tap("o");
        Assert.Empty(AkSoundEngine.calls);

        // After 120 more frames the toggle is live. Taps alternate Off then On, posted on the GUI
        // object, and the Astound logo's alpha goes to 0.2 and then back to 1.
        Scene.Run(120);
        Scene.Tap("o");
        Assert.Equal(new[] { "PostEvent Set_AstoundSoundOff on GUI" }, AkSoundEngine.calls);
        Assert.Equal(0.2f, Alpha(gui.AstoundLogo));
        Scene.Tap("o");
        Assert.Equal(new[] { "PostEvent Set_AstoundSoundOff on GUI", "PostEvent Set_AstoundSoundOn on GUI" }, AkSoundEngine.calls);
        Assert.Equal(1, Alpha(gui.AstoundLogo));
    }

    [Fact]
    public void AstoundSoundToggler_dims_and_restores_both_logos()
    {
        Scene.New();
        // The other logo is tied to the toggler only by its name, "LANLETRA Logo". It is created
        // before the first step, so the toggler can find it when it starts.
        MeshRenderer logo = Scene.Make("LANLETRA Logo", Origin, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        MeshRenderer own = Scene.Make("Astound Logo", Origin, typeof(MeshRenderer), typeof(AstoundSoundToggler)).GetComponent<MeshRenderer>();
        Engine.Step();
        Scene.Tap("o");
        // One tap dims both logos to an alpha of 0.2, and the next restores both to 1.
        Assert.Equal(0.2f, own.material.color.a);
        Assert.Equal(0.2f, logo.material.color.a);
        Scene.Tap("o");
        Assert.Equal(1, own.material.color.a);
        Assert.Equal(1, logo.material.color.a);
    }

    [Fact]
    public void SplashTransition_holds_the_player_until_the_splash_has_faded()
    {
        Scene.New();
        GameObject player = Scene.Player(Origin, typeof(CharacterController), typeof(MouseLook), typeof(FPSInputController), typeof(CharacterMotor));
        Behaviour[] controls = { player.GetComponent<MouseLook>(), player.GetComponent<FPSInputController>(), player.GetComponent<CharacterMotor>() };
        // The controls start disabled, and the splash is expected to hold the CharacterController
        // off as well after the first step.
        foreach (Behaviour b in controls) b.enabled = false;
        Scene.Make("Splash", Origin, typeof(MeshRenderer), typeof(SplashTransition)).GetComponent<SplashTransition>().timeBeforeFade = 1;

        Engine.Step();
        Assert.False(player.GetComponent<CharacterController>().enabled);
        // With timeBeforeFade at 1, 160 frames are enough for the fade to finish and for the
        // controller and all three controls to be back on.
        Scene.Run(160);
        Assert.True(player.GetComponent<CharacterController>().enabled);
        Assert.All(controls, b => Assert.True(b.enabled));
    }

    [Fact]
    public void ColliderOcclusion_plays_while_the_player_is_inside()
    {
        Scene.New();
        GameObject area = Scene.Make("Boiler", Origin, typeof(ColliderOcclusion));
        ColliderOcclusion occlusion = area.GetComponent<ColliderOcclusion>();
        occlusion.playEventName = "Play_Boiler";
        occlusion.stopEventName = "Stop_Boiler";
        Collider player = Scene.Player(Origin, typeof(CharacterController)).GetComponent<Collider>();
        Collider crate = Scene.Make("Crate", Origin, typeof(Collider)).GetComponent<Collider>();

        // Only the collider tagged Player counts, so the crate's enter and exit are ignored. The
        // player's second enter posts no second play, which leaves exactly one play and one stop
        // in the log.
        area.SendMessage("OnTriggerEnter", crate);
        area.SendMessage("OnTriggerEnter", player);
        area.SendMessage("OnTriggerEnter", player);
        area.SendMessage("OnTriggerExit", crate);
        area.SendMessage("OnTriggerExit", player);
        Assert.Equal(new[] { "PostEvent Play_Boiler on Boiler", "PostEvent Stop_Boiler on Boiler" }, AkSoundEngine.calls);
    }

    [Fact]
    public void Downstairs_and_upstairs_sounds_follow_the_players_floor()
    {
        Scene.New();
        GameObject player = Scene.Player(new Vector3(0, 10, 0));
        DownstairsOnlyOcclusion down = Scene.Make("Down", Origin, typeof(DownstairsOnlyOcclusion)).GetComponent<DownstairsOnlyOcclusion>();
        down.playEventName = "Play_Down";
        down.stopEventName = "Stop_Down";
        UpstairsOnlyOcclusion up = Scene.Make("Up", Origin, typeof(UpstairsOnlyOcclusion)).GetComponent<UpstairsOnlyOcclusion>();
        up.playEventName = "Play_Up";
        up.stopEventName = "Stop_Up";

        // At y = 10 the downstairs sound plays, and at y = 20 the upstairs one does. Each move
        // gets two frames. Down was created before Up, and in every change the expected log lists
        // Down's post before Up's.
        Scene.Run(2);
        player.transform.position = new Vector3(0, 20, 0);
        Scene.Run(2);
        player.transform.position = new Vector3(0, 10, 0);
        Scene.Run(2);
        Assert.Equal(new[] {
            "PostEvent Play_Down on Down",
            "PostEvent Stop_Down on Down", "PostEvent Play_Up on Up",
            "PostEvent Play_Down on Down", "PostEvent Stop_Up on Up" }, AkSoundEngine.calls);
    }

    [Fact]
    public void LightFlickerSound_posts_at_each_clip_event_only_while_the_player_is_inside()
    {
        Scene.New();
        GameObject area = Scene.Make("Flicker", Origin, typeof(LightFlickerSound));
        LightFlickerSound flicker = area.GetComponent<LightFlickerSound>();
        flicker.playEventName = "Play_Flicker";
        flicker.playOnGameObj = Scene.Make("Lamp", Origin);
        Collider body = Scene.Player(Origin, typeof(CharacterController)).GetComponent<Collider>();

        // TimeClip posts only while the player is inside. Before entry and after exit it posts
        // nothing, and OnTriggerStay counts as being inside again. The two posts land on the Lamp
        // object, not on the area.
        area.SendMessage("TimeClip");
        area.SendMessage("OnTriggerEnter", body);
        area.SendMessage("TimeClip");
        area.SendMessage("OnTriggerExit", body);
        area.SendMessage("TimeClip");
        area.SendMessage("OnTriggerStay", body);
        area.SendMessage("TimeClip");
        Assert.Equal(new[] { "PostEvent Play_Flicker on Lamp", "PostEvent Play_Flicker on Lamp" }, AkSoundEngine.calls);
    }

    [Fact]
    public void SoundOptimizer_stops_a_far_source_and_resumes_it_where_it_would_be()
    {
        Scene.New();
        Scene.Make("Listener", Origin, typeof(AudioListener));
        GameObject hum = Scene.Make("Hum", Origin, typeof(AudioSource), typeof(SoundOptimizer));
        AudioSource source = hum.GetComponent<AudioSource>();
        source.clip = new AudioClip("hum", 10);

        // The first two steps total 3 seconds and the two steps taken while far off total 26. On
        // the 10-second clip, the expected resume point is (3 + 26) % 10 = 9, the position the
        // source would have reached had it kept playing.
        Engine.Step(1);
        Engine.Step(2);
        // 200 units from the listener at the origin counts as far. One step later the source has
        // stopped.
        hum.transform.position = new Vector3(200, 0, 0);
        Engine.Step(1);
        Assert.False(source.isPlaying);
        Engine.Step(25);
        hum.transform.position = Origin;
        Engine.Step(1);
        Assert.True(source.isPlaying);
        // The time is compared to 3 decimal places.
        Assert.Equal((3 + 26) % 10, source.time, 3);
    }

    [Fact]
    public void SoundOptimizer_with_no_listener_turns_itself_off()
    {
        Scene.New();
        SoundOptimizer optimizer = Scene.Make("Hum", Origin, typeof(AudioSource), typeof(SoundOptimizer)).GetComponent<SoundOptimizer>();
        // With no AudioListener in the scene, the first step is expected to turn the optimizer
        // off.
        Engine.Step();
        Assert.False(optimizer.enabled);
    }
}
