using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each frame disables every zone light and renderer, then turns back on only what the camera or
/// portal-narrowed frustums can see.
/// </summary>
public class PortalCamera : MonoBehaviour {
	/// <summary>
	/// Layers that are always on
	/// </summary>
    public LayerMask alwaysOn;

	/// <summary>
	/// Layers that are always off
	/// </summary>
    public LayerMask alwaysOff;

	/// <summary>
	/// Flash light
	/// </summary>
	public Light flashLight;
    
	// Use this for initialization
	void Start () {
		// Use high quality mode
		QualitySettings.currentLevel = QualityLevel.Fantastic;
	}

	void OnApplicationQuit() {
		// Resets quality on quit, because the level set in Start is a global setting.
		QualitySettings.currentLevel = QualityLevel.Fastest;
	}
    
    // Update is called once per frame
    void LateUpdate () {
		// Deactivate all lights and renderers
        foreach (Zone zone in Zone.allZones) {
            foreach (KeyValuePair<Light, List<Renderer>> pair in zone.lights) {
                // All lights start off, so the l.enabled == false checks below mean each light is
                // enabled at most once per frame.
                pair.Key.enabled = false;
            }
			
            foreach (Renderer r in zone.meshes) {
                if (((1 << r.gameObject.layer) & alwaysOn) == 0) {
                    r.enabled = false;
                }
            }
        }
        
		// Get frustum
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        
        // create bounds to the point
        Bounds cameraBounds = new Bounds(camera.transform.position, new Vector3(1, 1, 1));
               
		// Process zone
		foreach(Zone zone in Zone.allZones) {
			// Treats the camera as a 1x1x1 box; each zone it overlaps is processed along with its
			// linked zones.
			if(Zone.Overlap(cameraBounds, zone.collider.bounds)) {
				ProcessZone(camera, planes, zone);
                foreach(Zone z in zone.linked) {
                    ProcessZone(camera, planes, z);
                }
			}
		}
    }
    
    /// <summary>
    /// Enables lights, meshes and portals in a zone that the given frustum can see.
    /// </summary>
    void ProcessZone(Camera camera, Plane[] frustum, Zone zone) {
        // Turn on lights
        foreach(KeyValuePair<Light, List<Renderer>> pair in zone.lights) {
            Light l = pair.Key;
            
            // Create bounds
            Bounds bounds = new Bounds(l.transform.position, new Vector3(l.range, l.range, l.range));
            
            // Check for intersection or even just just falling within the light range
            if(GeometryUtility.TestPlanesAABB(frustum, bounds) && l.enabled == false) {
                l.enabled = true;
            
                // Renderers tied to a light are enabled with it even when they are outside the
                // frustum.
                foreach(Renderer r in pair.Value) {
                    r.enabled = true;
                }
            }
        }
        
        // Turn on meshaes
        foreach(Renderer r in zone.meshes) {
            if(GeometryUtility.TestPlanesAABB(frustum, r.bounds)) {
                r.enabled = true;
            }
        }
		
		// Process portals in zone
		foreach(Portal p in zone.portals) {
	        // Test portal against frustum
			if(GeometryUtility.TestPlanesAABB(frustum, p.renderer.bounds)) {
				// Each visible portal narrows the frustum to what can be seen through it.
				LookThroughPortal(p, frustum);
			}
		}
    }
    
	/// <summary>
	/// Recurses through portal chains; stops when a portal faces away or clips away entirely.
	/// Portals that see each other both ways rely on those checks to end the recursion.
	/// </summary>
	void LookThroughPortal(Portal sourcePortal, Plane[] frustum) {
		// Create destination frustum
        Plane[] destFrustum = CreatePortalFrustrum(camera, frustum, sourcePortal);
        if(destFrustum == null) {
            return;
        }
        
		// Turn on lights that can be seen
        foreach(KeyValuePair<Light, List<Renderer>> pair in sourcePortal.destination.lights) {
            Light l = pair.Key;
            
            // Create bounds
            Bounds bounds = new Bounds(l.transform.position, new Vector3(l.range, l.range, l.range));
            
            // Check for intersection or even just just falling within the light range
            if(GeometryUtility.TestPlanesAABB(destFrustum, bounds) && l.enabled == false) {
                l.enabled = true;
            
                foreach(Renderer r in pair.Value) {
                    r.enabled = true;
                }
            }
        }
        
        // Turn on meshaes
        foreach(Renderer r in sourcePortal.destination.meshes) {
            if(GeometryUtility.TestPlanesAABB(destFrustum, r.bounds)) {
                r.enabled = true;
            }
        }
        
		// Process portals in destination zone
        foreach(Portal p in sourcePortal.destination.portals) {
            if(GeometryUtility.TestPlanesAABB(destFrustum, p.renderer.bounds)) {
		        LookThroughPortal(p, destFrustum);
            }
		}
	}
    
    /// <summary>
    /// One clipping step of a convex polygon against one plane, keeping points on the plane's
    /// positive side. Each edge adds at most two points, hence the doubled buffer. Example: a
    /// square with one corner cut off becomes five points.
    /// </summary>
    Vector3[] ClipToPlane(Plane plane, Vector3[] verts) {
        Vector3[] newVerts = new Vector3[verts.Length * 2];
        
        int count = 0;
        for(int i=0; i<verts.Length; ++i) {
            //get a line between points
            Vector3 s = verts[i];
            Vector3 e = verts[(i + 1) % verts.Length];
            
            //if our start is in front add it
            if(plane.GetSide(s)) {
                newVerts[count++] = s;
            }
            
            if(plane.GetSide(s) != plane.GetSide(e)) {
                //if we are on different sides then get the new point and add it
                Ray r = new Ray(s, e - s);
                
                float distance;
                // The Raycast result is unused; when the start point is on the negative side the
                // distance comes back negative, which GetPoint still handles.
                plane.Raycast(r, out distance);
                
                newVerts[count++] = r.GetPoint(distance);
            }
        }
        
        verts = new Vector3[count];
        
        for(int i=0; i<count; ++i)
            verts[i] = newVerts[i];
        
        return verts;
    }
    
    /// <summary>
    /// Builds a frustum from the camera position through each edge of the portal after it is
    /// clipped to the incoming frustum. Returns null when the portal faces away or nothing of it is
    /// left.
    /// </summary>
    Plane[] CreatePortalFrustrum(Camera camera, Plane[] frustum, Portal portal) {          
        // Get portal vertices
		MeshFilter mf = (MeshFilter)portal.GetComponent(typeof(MeshFilter));
		Mesh mesh = mf.mesh;
		Vector3[] verts = mesh.vertices;
		Vector3[] norms = mesh.normals;
        
        //get out vector...or we could just test the camera's forward vector...
        Vector3 toCamera = camera.transform.position - portal.transform.TransformPoint(verts[0]);
        toCamera.Normalize();
        
        //get out dot product
        float dot = Vector3.Dot(toCamera, portal.transform.TransformDirection(norms[0]));
        
        //if 0 we are at 90 degrees which basically means we are on the plane
        //if we are negative then we are behind and too far up/down to see it
        if(dot <= 0)
            return null;
        
        
        
        // Create array of transformed verts
		Vector3[] wsPortalVerts = new Vector3[verts.Length];
		for(int i = 0; i < verts.Length; ++i) {
			wsPortalVerts[i] = portal.transform.TransformPoint(verts[i]);
		}
		
		// Clip portal to camera frustum
        foreach(Plane p in frustum) {
            // Clipping repeatedly against every plane leaves the part of the portal inside the
            // whole frustum.
            wsPortalVerts = ClipToPlane(p, wsPortalVerts);
            
            if(wsPortalVerts.Length == 0) {
                return null;
            }
        }
       	
        
		// Debug lines
        for(int i = 0; i < wsPortalVerts.Length; ++i) {
            Debug.DrawLine(wsPortalVerts[i], wsPortalVerts[(i+1) % wsPortalVerts.Length]);
        }
        
        
        // Create frustum planes
		Plane[] planes = new Plane[wsPortalVerts.Length];
        for (int i = 0; i < wsPortalVerts.Length; ++i) {
			Vector3 A = wsPortalVerts[i];
            Vector3 B = wsPortalVerts[(i + 1) % wsPortalVerts.Length];
			
			//normal down -> up clockwise, W->E this goes in a clockwise direction even up the E->W.
            planes[i] = new Plane(camera.transform.position, B, A);
		}
        
		return planes;
    }
}
