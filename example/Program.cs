// The engine's part, over the stand-ins in stubs/: builds one scene of the game's components with
// the settings a scene file would hold, steps frames, sends what physics, the keyboard and
// animation events would, and prints what the game's code did.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Components are added in the order given, after the position is set.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// The zone's collider is a trigger of the given size, centred on the object's position.
    /// </summary>
    static Zone MakeZone(string name, Vector3 center, Vector3 size)
    {
        GameObject go = Make(name, center.x, center.y, center.z, typeof(Collider), typeof(Zone));
        go.GetComponent<Collider>().size = size;
        go.GetComponent<Collider>().isTrigger = true;
        return go.GetComponent<Zone>();
    }

    /// <summary>
    /// Time is right-aligned in six characters with two decimals, e.g. "[  1.50s]".
    /// </summary>
    static void Say(string what) { Console.WriteLine("[{0,6:0.00}s] {1}", Time.time, what); }

    static void Run(int frames) { for (int i = 0; i < frames; i++) Engine.Step(); }

    /// <summary>
    /// Both the press and the release come before the one frame stepped here.
    /// </summary>
    static void Tap(string key)
    {
        Input.SetKey(key, true);
        Input.SetKey(key, false);
        Engine.Step();
    }

    /// <summary>
    /// Names of the enabled components of type T, comma-separated; empty when none is enabled.
    /// </summary>
    static string On<T>() where T : Behaviour
    {
        return string.Join(", ", UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().Where(b => b.enabled).Select(b => b.name));
    }

    static void Main()
    {
        // The player carries the camera; its flashlight follows it.
        GameObject player = Make("Player", 0, 8, 0, typeof(CharacterController), typeof(MouseLook), typeof(FPSInputController), typeof(CharacterMotor),
            typeof(Camera), typeof(PortalCamera), typeof(AudioListener), typeof(Escape));
        player.tag = "Player";
        // Look and movement start off; the later prints show whether the title screen turned them
        // back on.
        foreach (Behaviour b in new Behaviour[] { player.GetComponent<MouseLook>(), player.GetComponent<FPSInputController>(), player.GetComponent<CharacterMotor>() })
            b.enabled = false;
        GameObject flashlight = Make("Flashlight", 0, 8, 0, typeof(Light), typeof(Collider), typeof(CulledLight));
        // Player and flashlight are moved together to one point, then one frame is stepped.
        void Walk(float y, float z)
        {
            player.transform.position = flashlight.transform.position = new Vector3(0, y, z);
            Engine.Step();
        }

        // Downstairs and upstairs, joined by the stairwell's portal.
        Zone downstairs = MakeZone("Downstairs", new Vector3(0, 8, 0), new Vector3(20, 16, 20));
        // One layer bit per zone: downstairs is mask 1, upstairs mask 2.
        downstairs.activeLayers = 1 << 0;
        Zone upstairs = MakeZone("Upstairs", new Vector3(0, 20, 25), new Vector3(20, 16, 30));
        upstairs.activeLayers = 1 << 1;
        GameObject stairwell = Make("Stairwell", 0, 10, 10, typeof(MeshFilter), typeof(MeshRenderer), typeof(Portal));
        // Turns the portal quad's local up normal to face -Z, toward the downstairs side where the
        // player starts, so the facing test in CreatePortalFrustrum can pass from there.
        stairwell.transform.rotation = Quaternion.Euler(-90, 0, 0);
        stairwell.GetComponent<Portal>().source = downstairs;
        stairwell.GetComponent<Portal>().destination = upstairs;
        GameObject redLight = Make("Red light", 0, 12, -5, typeof(Light));
        // PortalCamera tests a cube as wide as the range, so 6 reaches 3 units each way from the
        // light.
        redLight.GetComponent<Light>().range = 6;
        Make("Upstairs light", 0, 22, 30, typeof(Light)).GetComponent<Light>().range = 8;
        Make("Boiler", 5, 2, -5, typeof(MeshRenderer));
        Make("Chair", 0, 16, 30, typeof(MeshRenderer));

        // Sound areas.
        GameObject boilerRoom = Make("Boiler room", 0, 2, -5, typeof(ColliderOcclusion), typeof(LightFlickerSound));
        boilerRoom.GetComponent<ColliderOcclusion>().playEventName = "Play_BoilerHumContainer";
        boilerRoom.GetComponent<ColliderOcclusion>().stopEventName = "Stop_BoilerHumContainer";
        boilerRoom.GetComponent<LightFlickerSound>().playEventName = "Play_BoilerRoomRedLightContainer";
        boilerRoom.GetComponent<LightFlickerSound>().playOnGameObj = redLight;
        DownstairsOnlyOcclusion down = Make("Room tone", 0, 2, 0, typeof(DownstairsOnlyOcclusion)).GetComponent<DownstairsOnlyOcclusion>();
        down.playEventName = "Play_RoomToneErrieContainer";
        down.stopEventName = "Stop_RoomToneErrieContainer";
        UpstairsOnlyOcclusion up = Make("Blue sphere", 0, 20, 30, typeof(UpstairsOnlyOcclusion)).GetComponent<UpstairsOnlyOcclusion>();
        up.playEventName = "Play_BlueSphereUpstairsContainer";
        up.stopEventName = "Stop_BlueSphereUpstairsContainer";

        // Title screen, splash and logos.
        GUIFunctions gui = Make("GUI", 0, 0, 0, typeof(GUIFunctions)).GetComponent<GUIFunctions>();
        gui.timeBeforeFade = 1;
        gui.TitleBackground = new Texture();
        gui.AstoundLogo = new Texture();
        gui.LANLETRALogo = new Texture();
        // Alpha of the latest draw of the texture; Last throws if it was never drawn.
        float Drawn(Texture t) => GUI.drawn.Last(d => d.texture == t).color.a;
        GameObject splash = Make("Splash", 0, 8, 1, typeof(MeshRenderer), typeof(SplashTransition));
        splash.GetComponent<SplashTransition>().timeBeforeFade = 1;
        MeshRenderer logo = Make("LANLETRA Logo", 0, 8, 1, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        MeshRenderer astound = Make("Astound Logo", 0, 8, 1, typeof(MeshRenderer), typeof(AstoundSoundToggler)).GetComponent<MeshRenderer>();

        // Collision sounds, the optimized hum, and the rest.
        Make("Sound materials", 0, 0, 0, typeof(SoundMaterialManager)).GetComponent<SoundMaterialManager>().audioClips =
            new[] { new AudioClip("hit_default", 0.5f), new AudioClip("drag_default", 2) };
        // The XML names its clips, and they are looked up among the clips above. Their lengths,
        // 0.5 s and 2 s, set how long each one-shot object lives.
        Collider floor = Make("Floor", 0, 0, 0, typeof(Collider)).GetComponent<Collider>();
        // Named "Default" so the loader's search for "Default (Instance)" through
        // Collider.material finds this floor and makes its entry the default set.
        floor.sharedMaterial = new PhysicMaterial("Default");
        GameObject box = Make("Box", 3, 1, 3, typeof(Collider), typeof(SoundCollider));
        // Read from the src folder next to the executable. The asset name appears in the loader's
        // log lines and becomes the sound material's name.
        box.GetComponent<SoundCollider>().soundMaterialFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "src", "SoundMaterial.xml"))) { name = "SoundMaterial" };
        GameObject hum = Make("Generator hum", 0, 2, -8, typeof(AudioSource), typeof(SoundOptimizer));
        hum.GetComponent<AudioSource>().clip = new AudioClip("generator", 10);
        // The player starts 10 units from the hum (6 up, 8 across). At the top of the stairs, (0,
        // 20, 30), it is about 42 away (18 up, 38 across).
        hum.GetComponent<SoundOptimizer>().disableDistance = 30;
        GameObject fan = Make("Fan", 4, 14, -4, typeof(Animation), typeof(AnimLoop));
        GameObject smoke = Make("Smoke", -4, 1, -4, typeof(ParticleEmitter), typeof(EmitParticles));

        Engine.Step();
        Say("quality " + QualitySettings.currentLevel + "; player can move: " + player.GetComponent<CharacterController>().enabled
            + "; fan animation " + fan.GetComponent<Animation>().wrapMode + ", playing " + fan.GetComponent<Animation>().isPlaying);
        Say("lights on: " + On<Light>() + "; renderers on: " + On<Renderer>());
        smoke.SendMessage("OnSignal");
        Say("smoke emitting: " + smoke.GetComponent<ParticleEmitter>().emit);

        Run(49);
        Say("title alpha " + Drawn(gui.TitleBackground) + ", splash alpha " + splash.GetComponent<MeshRenderer>().material.color.a);
        Run(30);
        Say("title alpha " + Drawn(gui.TitleBackground).ToString("0.00") + ", splash alpha " + splash.GetComponent<MeshRenderer>().material.color.a.ToString("0.00"));
        Run(80);
        Say("title alpha " + Drawn(gui.TitleBackground).ToString("0.00") + "; player can move: " + player.GetComponent<CharacterController>().enabled
            + ", looks: " + player.GetComponent<MouseLook>().enabled);

        for (int i = 0; i < 2; i++)
        {
            Tap("o");
            Say("pressed o: Astound logo drawn at alpha " + Drawn(gui.AstoundLogo) + ", logo meshes at " + astound.material.color.a + " and " + logo.material.color.a);
        }

        // Into the boiler room and out, while the red light's animation fires its clip events.
        Collider body = player.GetComponent<Collider>();
        // TimeClip is sent before entering, while inside and after leaving, so each of the three
        // states is covered.
        boilerRoom.SendMessage("TimeClip");
        boilerRoom.SendMessage("OnTriggerEnter", body);
        boilerRoom.SendMessage("TimeClip");
        boilerRoom.SendMessage("OnTriggerStay", body);
        boilerRoom.SendMessage("OnTriggerExit", body);
        boilerRoom.SendMessage("TimeClip");

        // Puts the flashlight in the downstairs zone before its culling mask is printed.
        downstairs.gameObject.SendMessage("OnTriggerEnter", flashlight.GetComponent<Collider>());
        Say("flashlight culling mask " + flashlight.GetComponent<Light>().cullingMask);

        // The box falls onto the floor and slides.
        box.SendMessage("OnCollisionEnter", new Collision { collider = floor, contacts = new[] { new ContactPoint { point = new Vector3(3, 0, 3) } }, relativeVelocity = new Vector3(0, -4, 0) });
        box.SendMessage("OnCollisionStay", new Collision { collider = floor, contacts = new[] { new ContactPoint { point = new Vector3(3, 0, 3) } }, relativeVelocity = new Vector3(1, 0, 0) });
        foreach (AudioSource s in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(s => s.isPlaying))
            Say("sound " + s.clip.name + " playing at volume " + s.volume.ToString("0.00") + " on " + s.name);
        // Sent with no argument, matching the parameterless handler.
        box.SendMessage("OnCollisionExit");

        // Up the stairs, looking through the stairwell.
        Say("at the stairs foot: lights on: " + On<Light>() + "; renderers on: " + On<Renderer>());
        // Climbs from (0, 9, 2.5) to (0, 20, 30), ending inside the upstairs zone.
        for (int step = 1; step <= 12; step++) Walk(8 + step, step * 2.5f);
        // Entering upstairs before leaving downstairs keeps the flashlight in at least one zone
        // throughout.
        upstairs.gameObject.SendMessage("OnTriggerEnter", flashlight.GetComponent<Collider>());
        downstairs.gameObject.SendMessage("OnTriggerExit", flashlight.GetComponent<Collider>());
        Say("upstairs: flashlight culling mask " + flashlight.GetComponent<Light>().cullingMask + "; hum playing: " + hum.GetComponent<AudioSource>().isPlaying);
        Say("lights on: " + On<Light>() + "; renderers on: " + On<Renderer>());

        // Back down, near the hum.
        Run(100);
        // Walks back down to (0, 8, 0), the starting point.
        for (int step = 11; step >= 0; step--) Walk(8 + step, step * 2.5f);
        Say("downstairs again: hum playing: " + hum.GetComponent<AudioSource>().isPlaying + " at " + hum.GetComponent<AudioSource>().time.ToString("0.00") + "s");

        // Escape stays held and frames are stepped until Step returns false. The last print shows
        // the quality level left after that.
        Input.SetKey("escape", true);
        while (Engine.Step()) { }
        Say("quit; quality " + QualitySettings.currentLevel);
    }
}
