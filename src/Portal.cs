using UnityEngine;

/// <summary>
/// Registers itself with its source zone and replaces its mesh with a flat 10x10 quad that
/// PortalCamera clips against.
/// </summary>
public class Portal : MonoBehaviour {
    public Zone source;
	public Zone destination;
    
    // Use this for initialization
	void Start () {
		// Hide the portal's original renderer
		renderer.materials = new Material[0];
        
		// Add portal to zone
        if(source != null) source.AddPortal(this);
		
		// Create portal mesh
		Vector3[] verts = new Vector3[4];
		// Corners wind around the quad's edge so consecutive vertices form its outline, which
		// ClipToPlane and CreatePortalFrustrum rely on.
		verts[0] = new Vector3(-5,0,5);
		verts[1] = new Vector3(5,0,5);
		verts[2] = new Vector3(5,0,-5);
		verts[3] = new Vector3(-5,0,-5);
        
		Vector3[] normals = new Vector3[4];
		// All normals point up in local space; CreatePortalFrustrum uses normals[0] to find which
		// side the camera is on.
		normals[0] = new Vector3(0,1,0);
		normals[1] = new Vector3(0,1,0);
		normals[2] = new Vector3(0,1,0);
		normals[3] = new Vector3(0,1,0);
		
		int[] indexs = new int[]{0, 1, 2, 2, 3, 0};
        
		// Assign mesh onto portal
		MeshFilter mf = (MeshFilter)GetComponent(typeof(MeshFilter));
		mf.mesh.Clear();
		mf.mesh.vertices = verts;
		mf.mesh.normals = normals;
		mf.mesh.triangles = indexs;
	}
}
