using UnityEngine;

public class ClampProjectorRange : MonoBehaviour 
{
	//adjustable
	public float _minRange = 0.001f; //units the smallest distance the projector will effect, 
	public float _maxRange = 100.0f; //units the largest distance the projector will effect; the distance of the furthest plane the projector will care about
	public float _rangeBias = 0.5f; //units to push away from the surface we're hitting
	
	private Ray m_ray;
	private RaycastHit m_raycastHitInfo;
	
	private Projector m_projector;
	
	// Use this for initialization
	void Start () 
	{		
		m_ray = new Ray();
		m_raycastHitInfo = new RaycastHit();
		
		m_projector = (Projector)gameObject.GetComponent(typeof(Projector));
		if(null == m_projector)
		{
			Debug.LogError("ClampProjectorRange::Start(): Script must be attached to a Projector");	
		}
		
		if(_minRange > _maxRange)
		{
			Debug.LogWarning("ClampProjectorRange::Start(): minRange needs to be less than or equal to max range");
		}
		
		// The near plane is set once; only the far plane follows the raycast.
		m_projector.nearClipPlane = _minRange;
		m_projector.farClipPlane = _maxRange;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The ray starts at the projector's position and follows its forward axis, so only
		// surfaces straight ahead count.
		m_ray.origin = m_projector.transform.position;
		m_ray.direction = m_projector.transform.forward;
		
		//if we didn't hit anything, that means the projector is infinite and we have to clamp it ourselves	
		if (Physics.Raycast(m_ray, out m_raycastHitInfo, _maxRange))
		{
			// The far plane sits just past the hit: a hit at 3 units with bias 0.5 gives 3.5, kept
			// within min and max.
			m_projector.farClipPlane = Mathf.Clamp(m_raycastHitInfo.distance + _rangeBias, _minRange,_maxRange);
		}
		else
		{
			m_projector.farClipPlane = _maxRange;
		}
	}
}
