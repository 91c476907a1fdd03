/*
 * Keeps an object's on-screen shape while resetting its local scale to one, by moving the scale
 * into the vertices themselves. Vertices of the render mesh, or of a new copy of the collider
 * mesh, are taken to world space under the old transform. After the scale reset they are brought
 * back to local space, then written out with normals and bounds rebuilt.
 */
using UnityEngine;

public static class NonUniformScaleFix
{
	public static void FixScale(GameObject[] gobjs,bool fixRenderMesh,bool fixPhysicsMesh)
	{
		for (int i = 0; i < gobjs.Length; i++)
		{
			FixScale(gobjs[i],fixRenderMesh,fixPhysicsMesh);
		}
	}

	public static void FixScale(GameObject gobj,bool fixRenderMesh,bool fixPhysicsMesh)
	{
		Transform gobjTransform=gobj.transform;
		MeshFilter meshFilter=gobj.GetComponent<MeshFilter>();
		MeshCollider meshCollider=gobj.GetComponent<MeshCollider>();

		Mesh mesh=null;
		Mesh sharedMesh=null;
		Mesh sharedMeshCloneForScalingFix=null;

		if(meshFilter!=null)
		{
			// Reading .mesh gives this renderer its own mesh instance, so other objects using the
			// same asset keep their vertices.
			mesh=meshFilter.mesh;
		}
		if(meshCollider!=null)
		{
			sharedMesh=meshCollider.sharedMesh;

			if(sharedMesh!=null)
			{
				// Collider edits go into this fresh copy (vertices, triangles and uv only), so the
				// shared asset is never changed.
				sharedMeshCloneForScalingFix=new Mesh();

				sharedMeshCloneForScalingFix.vertices=sharedMesh.vertices;
				sharedMeshCloneForScalingFix.triangles=sharedMesh.triangles;
				sharedMeshCloneForScalingFix.uv=sharedMesh.uv;
			}
		}
		
		Vector3[] meshVertices=null;
		Vector3[] meshVerticesOldTransform=null;
		Vector3[] colliderVertices=null;
		Vector3[] colliderVerticesOldTransform=null;

		bool shouldFixMesh= (mesh!=null && fixRenderMesh);
		bool shouldFixCollider= (sharedMeshCloneForScalingFix!=null && fixPhysicsMesh);

		//get the points
		if(shouldFixMesh)
		{
			meshVertices=mesh.vertices;
			meshVerticesOldTransform=new Vector3[mesh.vertices.Length];
			
			for(int i=0,count=meshVertices.Length;i<count;i++)
			{
				// World positions must be taken before the scale reset; with scale (2,1,1), no
				// rotation and origin position, local (1,0,0) becomes world (2,0,0).
				meshVerticesOldTransform[i]=gobjTransform.TransformPoint(meshVertices[i]);
			}
		}
		if(shouldFixCollider)
		{
			colliderVertices=sharedMeshCloneForScalingFix.vertices;
			colliderVerticesOldTransform=new Vector3[sharedMeshCloneForScalingFix.vertices.Length];
			
			for(int i=0,count=colliderVertices.Length; i<count; i++)
			{
				colliderVerticesOldTransform[i]=gobjTransform.TransformPoint(colliderVertices[i]);
			}
		}

		//translate the points to the new transform
		gobjTransform.localScale=Vector3.one;
		
		if(shouldFixMesh)
		{
			for(int i=0,count=meshVertices.Length;i<count;i++)
			{
				// With scale now one, that world (2,0,0) maps back to local (2,0,0), so the shape
				// in world space is unchanged.
				meshVertices[i]=gobjTransform.InverseTransformPoint(meshVerticesOldTransform[i]);
			}
		}
		if(shouldFixCollider)
		{
			for(int i=0,count=colliderVertices.Length;i<count;i++)
			{
				colliderVertices[i]=gobjTransform.InverseTransformPoint(colliderVerticesOldTransform[i]);
			}
		}
		
		//write the points to the meshes and recalculate the meshes
		if(shouldFixMesh)
		{
			mesh.vertices=meshVertices;
			RecalculateAndOptimize(mesh);
		}
		if(shouldFixCollider)
		{
			sharedMeshCloneForScalingFix.vertices=colliderVertices;
			RecalculateAndOptimize(sharedMeshCloneForScalingFix);
			
			// The collider is pointed at the rebuilt copy.
			meshCollider.sharedMesh=null;
			meshCollider.sharedMesh=sharedMeshCloneForScalingFix;
		}
	}
	
	public static void RecalculateAndOptimize(Mesh meshGiven)
	{
		// Normals and bounds would otherwise still describe the old vertex positions.
		meshGiven.RecalculateNormals();
		meshGiven.RecalculateBounds();
		meshGiven.Optimize();
	}
}
