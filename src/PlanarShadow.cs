/*
 * Flattens an occluder's mesh onto a receiver plane each frame and writes the result into a
 * separate shadow mesh. Start checks that both meshes have the same vertex count. It then puts the
 * shadow object at the world origin with identity rotation and unit scale, so the world-space
 * vertices render where they are. Update rebuilds the plane and builds a projection matrix from
 * the light. It combines that matrix with the occluder's local-to-world matrix and runs every
 * vertex through the result.
 */
using UnityEngine;

public class PlanarShadow : MonoBehaviour 
{
	//adjustable
	public GameObject _occluderGameObject;
	public GameObject _shadowGameObject;
	public GameObject _receiverPlaneGameObject;	
	
	public Light _lightSource;

	public Vector3 _shadowMeshAABBMin = new Vector3(-1000.0f, -1000.0f, -1000.0f); //large numbers to try and prevent shadows clipping
	public Vector3 _shadowMeshAABBMax = new Vector3( 1000.0f,  1000.0f,  1000.0f);
	/// <summary>
	/// This is added along the plane normal to every projected vertex, so 0.01 lifts the shadow
	/// 0.01 units off the plane.
	/// </summary>
	public float _shadowBias = 0.01f; //lift up to avoid z-fighting
	
	/// <summary>
	/// True only for point lights; every other light type takes the ray-tested branch.
	/// </summary>
	private bool m_isUsingLightPositionForShadowMatrix; 
	
	private int m_nVertex;
	
	private float m_distToIntersection; //this is probably all you'd want to move elsewhere, to do smooth transitions of shadow enable/disable, etc
	private float m_receiverPlaneHeightInShadowObjectSpace;
	
	private Mesh m_originalMesh;
	private Mesh m_shadowMesh;
	
	private Vector3[] m_originalVerts;
	private Vector3[] m_shadowVerts;
	
	private Plane m_receiverPlane = new Plane();
	private Matrix4x4 m_shadow = new Matrix4x4();
	private Matrix4x4 m_adHocScale = new Matrix4x4(); //scale down to 0 as light source gets further away
	private Matrix4x4 m_final = new Matrix4x4();
	private Ray m_ray = new Ray();
	
	private Vector3 m_affineMultRet = new Vector3();
	
	private Vector4[] m_rowCache = new Vector4[4];
	private Bounds m_shadowMeshBounds = new Bounds();
	
	//timesaver, performance?
	private Vector3 AffineMult(Matrix4x4 _m, Vector3 _v)
	{
		m_affineMultRet.Set(
			_m.m00 * _v.x + _m.m01 * _v.y + _m.m02 * _v.z + _m.m03,
			_m.m10 * _v.x + _m.m11 * _v.y + _m.m12 * _v.z + _m.m13,
			_m.m20 * _v.x + _m.m21 * _v.y + _m.m22 * _v.z + _m.m23);
		
		return m_affineMultRet;
	}
	
	// Use this for initialization
	void Start () 
	{
		m_originalMesh = _occluderGameObject.GetComponent<MeshFilter>().mesh;
		m_shadowMesh = _shadowGameObject.GetComponent<MeshFilter>().mesh;
		
		if(m_shadowMesh.vertexCount != m_originalMesh.vertexCount)
		{
			Debug.LogError("Shadow mesh needs to be the same size as the original mesh!");
			// Returning here leaves m_nVertex at 0 and m_shadowVerts unallocated.
			return;
		}
		
		m_nVertex = m_shadowMesh.vertexCount;
		m_shadowVerts = new Vector3[m_nVertex];		
		
		m_receiverPlane.normal = _receiverPlaneGameObject.transform.up;
		// Unity planes satisfy Dot(normal, p) + distance = 0, so distance is the negated
		// projection onto the normal of any point on the plane.
		m_receiverPlane.distance = -Vector3.Dot(
			m_receiverPlane.normal, 
			_receiverPlaneGameObject.transform.position);
		
		// The projected vertices are already in world space, so any transform on the shadow object
		// would move them a second time.
		_shadowGameObject.transform.localScale = new Vector3(1,1,1);
		_shadowGameObject.transform.localRotation = new Quaternion(0,0,0,1);
		_shadowGameObject.transform.rotation = new Quaternion(0,0,0,1);
		_shadowGameObject.transform.localPosition = new Vector3(0,0,0);
		_shadowGameObject.transform.position = new Vector3(0,0,0);
		
		if(0.0f != m_distToIntersection)
		{
			m_distToIntersection = 0.0f;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_isUsingLightPositionForShadowMatrix =(LightType.Point == _lightSource.type);
		
		m_receiverPlane.normal = _receiverPlaneGameObject.transform.up;
		m_receiverPlane.distance = -Vector3.Dot(
			m_receiverPlane.normal, 
			_receiverPlaneGameObject.transform.position);
		
		Vector3 v3RecvPlaneNorm = m_receiverPlane.normal;
		
		// This is re-enabled every frame because the other branch hides it when its ray misses the
		// plane.
		_shadowGameObject.SetActive(true);
		if(m_isUsingLightPositionForShadowMatrix)
		{
			Vector3 v3LightDir = _lightSource.transform.position - transform.position;
			v3LightDir.Normalize();
			float recvPlaneDist = m_receiverPlane.distance;
			
			// The rows fill the matrix Dot(P,L)·I − L·Pᵀ, with plane P = (normal, distance) and L
			// = (v3LightDir, 1). Row 3 ends up as Dot(normal, v3LightDir) because the distance
			// terms cancel.
			m_rowCache[0].Set(Vector3.Dot(v3RecvPlaneNorm, v3LightDir) + recvPlaneDist - v3RecvPlaneNorm.x * v3LightDir.x, -v3RecvPlaneNorm.y * v3LightDir.x, -v3RecvPlaneNorm.z * v3LightDir.x, -v3LightDir.x * recvPlaneDist);
			m_rowCache[1].Set(-v3RecvPlaneNorm.x * v3LightDir.y, Vector3.Dot(v3RecvPlaneNorm, v3LightDir) + recvPlaneDist - v3RecvPlaneNorm.y * v3LightDir.y, -v3RecvPlaneNorm.z * v3LightDir.y, -v3LightDir.y * recvPlaneDist);
			m_rowCache[2].Set(-v3RecvPlaneNorm.x * v3LightDir.z, -v3RecvPlaneNorm.y * v3LightDir.z, Vector3.Dot(v3RecvPlaneNorm, v3LightDir) + recvPlaneDist - v3RecvPlaneNorm.z * v3LightDir.z, -v3LightDir.z * recvPlaneDist);
			m_rowCache[3].Set(-v3RecvPlaneNorm.x, -v3RecvPlaneNorm.y, -v3RecvPlaneNorm.z, Vector3.Dot(v3RecvPlaneNorm, v3LightDir));
			
			m_shadow.SetRow(0, m_rowCache[0]);
			m_shadow.SetRow(1, m_rowCache[1]);
			m_shadow.SetRow(2, m_rowCache[2]);
			m_shadow.SetRow(3, m_rowCache[3]);
			
			Vector3 lightToOccluder = _lightSource.transform.position - _occluderGameObject.transform.position;
			float lightToOccluderDist2 = Vector3.Dot(lightToOccluder, lightToOccluder); 
			
			float lightRange2 = _lightSource.range * _lightSource.range;
			// Squared values skip a square root. With a range of 10, the range squared is 100. A
			// squared distance of 150 gives 1 − 50/100 = 0.5, and 200 or more gives 0 after
			// clamping.
			float scaleFactor = (lightToOccluderDist2 < lightRange2) ? 
				1.0f :
				1.0f - (lightToOccluderDist2 - lightRange2) / lightRange2;
			
			scaleFactor = Mathf.Clamp(scaleFactor, 0.0f, 1.0f);
			
			m_adHocScale.SetRow(0, new Vector4(scaleFactor, 0, 0, 0));
			m_adHocScale.SetRow(1, new Vector4(0, scaleFactor, 0, 0));
			m_adHocScale.SetRow(2, new Vector4(0, 0, scaleFactor, 0));
			m_adHocScale.SetRow(3, new Vector4(0, 0, 0, 1));
			
			// Read right to left: each vertex goes to world space, is scaled toward the world
			// origin, and is then projected.
			m_final = m_shadow * m_adHocScale * _occluderGameObject.renderer.localToWorldMatrix;
		}
		else
		{
			m_ray.origin = new Vector3(
							_occluderGameObject.transform.position.x,
							_occluderGameObject.transform.position.y,
							_occluderGameObject.transform.position.z);
			
			m_ray.direction = new Vector3(
								_lightSource.transform.forward.x,
								_lightSource.transform.forward.y,
								_lightSource.transform.forward.z);
			
			// The ray is cast from the occluder's position along the light's forward. If it misses
			// the plane, the shadow object is hidden and the mesh keeps its last vertices.
			bool bIntersectionExists = m_receiverPlane.Raycast(m_ray, out m_distToIntersection);
			if(!bIntersectionExists)
			{
				_shadowGameObject.SetActive(false);
				return; 
			}
			
			// The negated forward points back toward the light. It feeds the same matrix, but here
			// no range scale is applied.
			Vector3 v3LightDir = -_lightSource.transform.forward;
			
			float recvPlaneDist = m_receiverPlane.distance;
			
			m_rowCache[0].Set(Vector3.Dot(v3RecvPlaneNorm, v3LightDir) + recvPlaneDist - v3RecvPlaneNorm.x * v3LightDir.x, -v3RecvPlaneNorm.y * v3LightDir.x, -v3RecvPlaneNorm.z * v3LightDir.x, -v3LightDir.x * recvPlaneDist);
			m_rowCache[1].Set(-v3RecvPlaneNorm.x * v3LightDir.y, Vector3.Dot(v3RecvPlaneNorm, v3LightDir) + recvPlaneDist - v3RecvPlaneNorm.y * v3LightDir.y, -v3RecvPlaneNorm.z * v3LightDir.y, -v3LightDir.y * recvPlaneDist);
			m_rowCache[2].Set(-v3RecvPlaneNorm.x * v3LightDir.z, -v3RecvPlaneNorm.y * v3LightDir.z, Vector3.Dot(v3RecvPlaneNorm, v3LightDir) + recvPlaneDist - v3RecvPlaneNorm.z * v3LightDir.z, -v3LightDir.z * recvPlaneDist);
			m_rowCache[3].Set(-v3RecvPlaneNorm.x, -v3RecvPlaneNorm.y, -v3RecvPlaneNorm.z, Vector3.Dot(v3RecvPlaneNorm, v3LightDir));
			
			m_shadow.SetRow(0, m_rowCache[0]);
			m_shadow.SetRow(1, m_rowCache[1]);
			m_shadow.SetRow(2, m_rowCache[2]);
			m_shadow.SetRow(3, m_rowCache[3]);
			
			m_final = m_shadow * _occluderGameObject.renderer.localToWorldMatrix;
		}

		// The vertices are read again every frame, so the shadow follows any changes to the
		// occluder mesh.
		m_originalVerts = _occluderGameObject.GetComponent<MeshFilter>().mesh.vertices;
		
		for(int vertNum = 0; vertNum < m_nVertex; ++vertNum)
		{
			m_shadowVerts[vertNum] = AffineMult(m_final, m_originalVerts[vertNum]);
			m_shadowVerts[vertNum] += v3RecvPlaneNorm * _shadowBias;
		}
		
		m_shadowMesh.vertices = m_shadowVerts;
		
		m_shadowMeshBounds.SetMinMax(_shadowMeshAABBMin, _shadowMeshAABBMax);
		m_shadowMesh.bounds = m_shadowMeshBounds;
	}
}
