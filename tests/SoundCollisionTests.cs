/*
 * Checks the sound-material pipeline. SoundMaterialManager.Load parses the shipped
 * SoundMaterial.xml against the physic materials and audio clips present in the scene, and
 * SoundCollider turns collision messages into AudioSource objects. Helpers build surfaces, a
 * manager holding named one-second clips, a box stepped once, and a Collision with one contact and
 * a downward relative velocity. Tests then count the scene's AudioSource objects and read their
 * clip and volume.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundCollisionTests
{
    /// <summary>The shipped sound-material file, as a new asset.</summary>
    static TextAsset File() => new TextAsset(System.IO.File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "src", "SoundMaterial.xml"))) { name = "SoundMaterial" };

    static Collider Surface(string name, string material)
    {
        Collider c = Scene.Make(name, Vector3.zero, typeof(Collider)).GetComponent<Collider>();
        // A null material leaves the collider without a sharedMaterial, which the cushion uses to
        // play nothing.
        if (material != null) c.sharedMaterial = new PhysicMaterial(material);
        return c;
    }

    static void Manager(params string[] clips)
    {
        Scene.Make("Sounds", Vector3.zero, typeof(SoundMaterialManager)).GetComponent<SoundMaterialManager>().audioClips =
            clips.Select(c => new AudioClip(c, 1)).ToArray();
    }

    static GameObject Box()
    {
        GameObject box = Scene.Make("Box", new Vector3(0, 1, 0), typeof(Collider), typeof(SoundCollider));
        box.GetComponent<SoundCollider>().soundMaterialFile = File();
        // The box is stepped once after its file is set and before any collision message reaches
        // it.
        Engine.Step();
        return box;
    }

    /// <summary>
    /// The relative velocity points straight down with magnitude speed, and the single contact sits
    /// halfway between the box and the origin.
    /// </summary>
    static Collision Hit(Collider other, float speed) => new Collision {
        collider = other, contacts = new[] { new ContactPoint { point = new Vector3(0, 0.5f, 0) } }, relativeVelocity = new Vector3(0, -speed, 0) };

    static AudioSource[] Sources() => UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().ToArray();

    [Fact]
    public void Loading_reads_the_file_against_the_scenes_materials_and_clips()
    {
        Scene.New();
        // With no manager in the scene, Load returns null.
        Assert.Null(SoundMaterialManager.Load(File()));

        Manager("hit_default", "drag_default");
        Surface("Floor", "Default");
        TextAsset file = File();
        SoundMaterial material = SoundMaterialManager.Load(file);
        // A second Load of the same asset in the same scene returns the same object.
        Assert.Same(material, SoundMaterialManager.Load(file));
        // No collider uses Wood: its entry is dropped and Wood falls back to Default.
        Assert.True(material.getContact(new PhysicMaterial("Wood (Instance)"), 0, out AudioClip clip, out float velocity));
        Assert.Equal(("hit_default", 10f), (clip.name, velocity));
        Assert.True(material.getDrag(new PhysicMaterial("Wood (Instance)"), 0, out clip, out velocity));
        Assert.Equal(("drag_default", 5f), (clip.name, velocity));

        // A new scene parses the same file again, against its own materials. Wood's contact clip
        // is missing: no contact sound, and a collision with wood plays nothing.
        Scene.New();
        Manager("hit_default", "drag_default");
        Collider table = Surface("Table", "Wood");
        // After Scene.New the same TextAsset is parsed afresh, not reused from the earlier scene.
        material = SoundMaterialManager.Load(file);
        Assert.False(material.getContact(new PhysicMaterial("Wood (Instance)"), 0, out clip, out velocity));
        // getContact returns false with a null clip but still reports Wood's velocity of 4.
        Assert.Equal(4f, velocity);
        Assert.Null(clip);
        Box().SendMessage("OnCollisionEnter", Hit(table, 2));
        Assert.Empty(Sources());
    }

    [Fact]
    public void A_contact_plays_one_sound_at_a_time_louder_with_speed()
    {
        Scene.New();
        Manager("hit_default", "drag_default", "hit_wood", "drag_wood");
        Collider floor = Surface("Floor", "Default"), table = Surface("Table", "Wood"), rug = Surface("Rug", "Stone"), cushion = Surface("Cushion", null);
        GameObject box = Box();

        // The expected volumes fit speed over the material's contact velocity, capped at 1. The
        // floor gives 5 / 10 = 0.5, wood gives 2 / 4 = 0.5, and stone falls back to Default, so 20
        // / 10 is capped to 1. The table hit in the same instant adds no second source.
        box.SendMessage("OnCollisionEnter", Hit(floor, 5));
        box.SendMessage("OnCollisionEnter", Hit(table, 2));
        Assert.Equal(("hit_default", 0.5f), Sources().Select(s => (s.clip.name, s.volume)).Single());

        // Steps of 1.01 seconds outlast the one-second clips, so each earlier source is gone
        // before the next hit.
        Engine.Step(1.01f);
        box.SendMessage("OnCollisionEnter", Hit(table, 2));
        Assert.Equal(("hit_wood", 0.5f), Sources().Select(s => (s.clip.name, s.volume)).Single());

        Engine.Step(1.01f);
        box.SendMessage("OnCollisionEnter", Hit(rug, 20));
        Assert.Equal(("hit_default", 1f), Sources().Select(s => (s.clip.name, s.volume)).Single());

        Engine.Step(1.01f);
        // A collider without a physic material plays nothing.
        box.SendMessage("OnCollisionEnter", Hit(cushion, 5));
        Assert.Empty(Sources());
    }

    [Fact]
    public void Sliding_plays_one_drag_sound_until_the_contact_ends()
    {
        Scene.New();
        Manager("hit_default", "drag_default");
        Collider floor = Surface("Floor", "Default");
        GameObject box = Box();

        // Two stays give a single drag source at full volume, matching a speed of 5 over the
        // default drag velocity of 5.
        box.SendMessage("OnCollisionStay", Hit(floor, 5));
        box.SendMessage("OnCollisionStay", Hit(floor, 5));
        AudioSource drag = Sources().Single();
        Assert.Equal(("drag_default", 1f), (drag.clip.name, drag.volume));
        // Exit stops the drag and removes its source from the scene.
        box.SendMessage("OnCollisionExit", Hit(floor, 5));
        Assert.False(drag.isPlaying);
        Assert.Empty(Sources());
    }
}
