/*
 * Parses XML text assets into SoundMaterial objects and caches them until a new scene's manager
 * wakes. Static Load needs a woken manager, returns a cached result when there is one, and
 * otherwise has XMLLoader deserialize the XML into plain structs. XMLLoader then matches each
 * entry's physics material against the materials on colliders in the scene, resolves clip names
 * against the manager's audioClips, and builds a table keyed by physics material plus a default
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

public class SoundMaterialManager : MonoBehaviour {
	private static SoundMaterialManager THIS = null;
	/// <summary>
	/// Keyed by the TextAsset reference, so the same asset returns the same SoundMaterial until the
	/// next scene's manager clears the cache.
	/// </summary>
	private static Dictionary<TextAsset,SoundMaterial> allMaterials = new Dictionary<TextAsset,SoundMaterial>();
	
	/// <summary>
	/// Clips named in the XML are looked up here by name, and a name with no match leaves a null
	/// slot in the built material.
	/// </summary>
	public AudioClip[] audioClips;
	
	/// <summary>
	/// The first instance to wake becomes the one that Load and FindAudioClip use, and empties the
	/// cache, whose entries hold the last scene's materials and clips. Later instances only log.
	/// </summary>
	void Awake() {
		if( THIS == null ) {
			THIS = this;
			allMaterials.Clear();
		}
		else {
			Debug.Log("More than one SoundMaterialManager found. There should be only one!");
		}
	}
	
	public static SoundMaterial Load( TextAsset asset ) {
		if( THIS == null ) {
			Debug.Log( "No SoundMaterialManager exists in scene. Please create one.", null );
			return null;
		}
		
		// fetch from cache
		SoundMaterial material = null;
		// Only non-null results are cached, so an asset is parsed at most once a scene after it
		// succeeds.
		if( allMaterials.TryGetValue(asset, out material) == false ) {
			material = XMLLoader.Load(asset);
			if( material != null) {
				// add to cache
				allMaterials.Add( asset, material );
			}
		}

		return material;
	}
	
	public class XMLLoader {
		#region Data Structures
		[XmlRootAttribute("sound_material")]
		public struct SoundMaterialData {
			[XmlArray("collided_materials"), XmlArrayItem("collided_material")]
			public CollidedMaterialData[] collidedMaterials;
		}
		
		public struct CollidedMaterialData {
			[XmlElement("physics_material")]
			public string physicsMaterialName;
			public CollisionData contact;
			public CollisionData drag;
		}
		
		public struct CollisionData {
			[XmlArray("audio_clips"), XmlArrayItem("audio_clip")]
			public string[] audioClips;
			[XmlElement("reference_velocity")]
			public float referenceVelocity;
		}
		#endregion
		
		static public SoundMaterial Load( TextAsset asset ) {
			XmlSerializer serializer = new XmlSerializer( typeof(SoundMaterialData) );
			// XmlSerializer throws InvalidOperationException on XML that does not fit this struct
			// layout, and that exception escapes to the caller of Load.
			SoundMaterialData data = (SoundMaterialData)serializer.Deserialize( new StringReader(asset.text) );
		
			Dictionary<string, SoundMaterial.CollidedMaterial> materials = new Dictionary<string, SoundMaterial.CollidedMaterial>();
			// Found once, before the loop, so that each entry can be compared by reference to pick
			// the default; it stays null if no collider's material matches Default.
			PhysicMaterial defaultPhysicsMaterial = FindPhysicMaterial("Default");
			SoundMaterial.CollidedMaterial defaultSMaterial = null;
			
			foreach( CollidedMaterialData materialData in data.collidedMaterials ) {
				// find physics material
				PhysicMaterial physicsMaterial = FindPhysicMaterial(materialData.physicsMaterialName);
				if( physicsMaterial == null) {
					Debug.Log( string.Format("### Unable to locate physics material {0} for ", materialData.physicsMaterialName), asset );
					// An unmatched physics material drops the whole entry, while a missing clip
					// below only leaves a null in the clip array.
					continue;
				}
				
				SoundMaterial.CollidedMaterial material = new SoundMaterial.CollidedMaterial();
				material.contact = new SoundMaterial.Collision();
				material.contact.referenceVelocity = materialData.contact.referenceVelocity;
				material.contact.audioClips = new AudioClip[ materialData.contact.audioClips.Length ];
				for( int i = 0; i < materialData.contact.audioClips.Length; i++ ) {
					material.contact.audioClips[i] = FindAudioClip(materialData.contact.audioClips[i]);
					if( material.contact.audioClips[i] == null ) {
						Debug.Log( string.Format("### Unable to locate audio clip {0} for {1}", materialData.contact.audioClips[i], asset.name), asset );
					}
				}
				
				material.drag = new SoundMaterial.Collision();
				material.drag.referenceVelocity = materialData.drag.referenceVelocity;
				material.drag.audioClips = new AudioClip[ materialData.drag.audioClips.Length ];
				for( int i = 0; i < materialData.drag.audioClips.Length; i++ ) {
					material.drag.audioClips[i] = FindAudioClip(materialData.drag.audioClips[i]);
					if( material.drag.audioClips[i] == null ) {
						Debug.Log( string.Format("### Unable to locate audio clip {0} for {1}", materialData.drag.audioClips[i], asset.name), asset );
					}
				}
				
				// The key is the instance name, e.g. XML Wood becomes key Wood (Instance); a
				// second entry resolving to the same material makes Add throw ArgumentException.
				materials.Add( physicsMaterial.name, material );
				if( physicsMaterial == defaultPhysicsMaterial ) {
					defaultSMaterial = material;
				}
			}
			
			return new SoundMaterial( asset.name, defaultSMaterial, materials );
		}
		
		static public PhysicMaterial FindPhysicMaterial( string name ) {
			// Collider.material hands back a per-collider copy whose name carries this suffix, so
			// only such instanced names can match.
			name += " (Instance)";
			
			// loop through all colliders, and see if any of their physic materials names
			// match with the one we're looking for
			foreach( Collider collider in FindObjectsOfType(typeof(Collider)) ) {
				if( collider.material != null && collider.material.name == name ) {
					return collider.material;
				}
			}
			
			
			return null;
		}
		
		static public AudioClip FindAudioClip( string name ) {
			
			foreach( AudioClip clip in SoundMaterialManager.THIS.audioClips ) {
				if( clip != null && clip.name == name ) {
					return clip;
				}
			}
			
			return null;
		}
	}
}
