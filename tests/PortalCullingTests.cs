/*
 * Builds small scenes of trigger zones and portals and checks which renderers and lights the
 * portal camera leaves enabled after one step. Another test follows how a culled light's culling
 * mask tracks the zones it is in. A Portal joins a source zone to a destination, and its rotation
 * decides which way it faces. Build returns the objects as a named tuple so each test reads only
 * what it checks.
 */
using UnityEngine;
using Xunit;

public class PortalCullingTests
{
    /// <summary>
    /// Makes a box-shaped trigger zone of the given size around center.
    /// </summary>
    static Zone MakeZone(string name, Vector3 center, Vector3 size)
    {
        GameObject go = Scene.Make(name, center, typeof(Collider), typeof(Zone));
        go.GetComponent<Collider>().size = size;
        go.GetComponent<Collider>().isTrigger = true;
        return go.GetComponent<Zone>();
    }

    static Renderer Mesh(string name, float x, float y, float z)
    {
        return Scene.Make(name, new Vector3(x, y, z), typeof(MeshRenderer)).GetComponent<Renderer>();
    }

    /// <summary>
    /// A camera in zone A looks down +z at a 10x10 doorway at z = 10 into zone B; zones C and D lie
    /// further off, and A is linked to D. Renderers have point bounds.
    /// </summary>
    static (Renderer through, Renderer aside, Renderer unreached, Renderer always, Renderer linked, Light light, Renderer lit) Build(Quaternion doorway)
    {
        Scene.New();
        // A spans z from -10 to 10 and B from 10 to 30, so they meet at the doorway plane. B is 40
        // wide, so Aside at x = 15, z = 25 lies in B. Seen from the camera, though, the line to
        // Aside crosses z = 10 at x = 6, outside the 10-wide opening.
        Zone a = MakeZone("A", new Vector3(0, 5, 0), new Vector3(20, 10, 20));
        Zone b = MakeZone("B", new Vector3(0, 5, 20), new Vector3(40, 10, 20));
        // C spans x 20 to 40 and D spans x -40 to -20, both over z 50 to 70. Unreached and Sign
        // lie in C, and Linked lies in D.
        MakeZone("C", new Vector3(30, 5, 60), new Vector3(20, 10, 20));
        a.linked = new[] { MakeZone("D", new Vector3(-30, 5, 60), new Vector3(20, 10, 20)) };

        GameObject door = Scene.Make("Doorway", new Vector3(0, 5, 10), typeof(MeshFilter), typeof(MeshRenderer), typeof(Portal));
        door.transform.rotation = doorway;
        door.GetComponent<Portal>().source = a;
        door.GetComponent<Portal>().destination = b;

        // alwaysOn is a layer mask. Bit 8 matches Sign's layer, so Sign is expected on although
        // its zone is never seen.
        Scene.Make("Camera", new Vector3(0, 5, 0), typeof(Camera), typeof(PortalCamera)).GetComponent<PortalCamera>().alwaysOn = 1 << 8;
        // The lamp is 1 unit ahead of the camera with range 4. Lit, at z = -0.5, is 1.5 units from
        // it and inside A.
        Light light = Scene.Make("Lamp", new Vector3(0, 5, 1), typeof(Light)).GetComponent<Light>();
        light.range = 4;
        Renderer always = Mesh("Sign", 30, 5, 62);
        always.gameObject.layer = 8;
        var scene = (Mesh("Through", 0, 5, 20), Mesh("Aside", 15, 5, 25), Mesh("Unreached", 30, 5, 60), always, Mesh("Linked", -30, 5, 60), light, Mesh("Lit", 0, 5, -0.5f));
        Engine.Step();
        return scene;
    }

    [Fact]
    public void The_camera_turns_on_what_it_sees_through_the_portal_and_nothing_else()
    {
        // Turned -90 degrees about x, the doorway shows only what lies in its opening. Sign stays
        // on by its layer, and Linked stays on through A's link to D.
        var s = Build(Quaternion.Euler(-90, 0, 0));
        Assert.True(s.through.enabled);
        Assert.False(s.aside.enabled);
        Assert.False(s.unreached.enabled);
        Assert.True(s.always.enabled);
        Assert.True(s.linked.enabled);
        Assert.True(s.light.enabled);
        Assert.True(s.lit.enabled);
    }

    [Fact]
    public void From_the_portals_back_nothing_behind_it_is_turned_on()
    {
        // Turned the other way, the doorway shows nothing of B, not even the renderer straight
        // ahead.
        var s = Build(Quaternion.Euler(90, 0, 0));
        Assert.False(s.through.enabled);
        Assert.False(s.aside.enabled);
    }

    [Fact]
    public void A_culled_light_lights_the_layers_of_the_zones_it_is_in()
    {
        Scene.New();
        Zone first = MakeZone("First", Vector3.zero, new Vector3(10, 10, 10));
        // The two zones overlap completely, with masks 0b0011 and 0b0110. While the light is in
        // both, its mask is their OR, 0b0111. Leaving one zone drops the mask to the other's, so
        // bit 1, which both zones share, stays lit until the last exit.
        first.activeLayers = 0b0011;
        Zone second = MakeZone("Second", Vector3.zero, new Vector3(10, 10, 10));
        second.activeLayers = 0b0110;
        GameObject flashlight = Scene.Make("Flashlight", Vector3.zero, typeof(Light), typeof(Collider), typeof(CulledLight));
        Collider body = flashlight.GetComponent<Collider>();
        Light light = flashlight.GetComponent<Light>();

        Engine.Step();
        // Before any trigger enter the mask is 0, so the light lights no layer.
        Assert.Equal(0, light.cullingMask);
        first.gameObject.SendMessage("OnTriggerEnter", body);
        second.gameObject.SendMessage("OnTriggerEnter", body);
        Assert.Equal(0b0111, light.cullingMask);
        first.gameObject.SendMessage("OnTriggerExit", body);
        Assert.Equal(0b0110, light.cullingMask);
        second.gameObject.SendMessage("OnTriggerExit", body);
        Assert.Equal(0, light.cullingMask);
    }
}
