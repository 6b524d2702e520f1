using UnityEngine;

public class ClampLightRange : MonoBehaviour
{
	//adjustable
	public float _minRange = 4.0f; //units the smallest distance the light will effect, 
	public float _maxRange = 100.0f; //units the largest distance the light will effect; the distance of the furthest plane the light will care about
	public float _rangeBias = 0.5f; //units to push away from the surface we're hitting
	
	private Ray m_ray;
	private RaycastHit m_raycastHitInfo;
	
	private Light m_light;
	
	// Use this for initialization
	void Start () 
	{
		m_ray = new Ray();
		m_raycastHitInfo = new RaycastHit();
		
		m_light = (Light)gameObject.GetComponent(typeof(Light));
		if(null == m_light)
		{
			Debug.LogError("ClampLightRange::Start(): Script must be attached to a Light");	
		}
		
		if(_minRange > _maxRange)
		{
			Debug.LogWarning("ClampLightRange::Start(): minRange needs to be less than or equal to max range");
		}
		
		// Starts at full range until the first raycast in Update narrows it.
		m_light.range = _maxRange; 
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only a surface straight along the light's forward axis limits the range.
		m_ray.origin = m_light.transform.position;
		m_ray.direction = m_light.transform.forward;
		
		//if we didn't hit anything, that means the light is infinite and we have to clamp it ourselves	
		if (Physics.Raycast(m_ray, out m_raycastHitInfo, _maxRange))
		{
			// The range reaches just past the hit: a hit at 10 units with bias 0.5 gives 10.5,
			// kept within min and max.
			m_light.range = Mathf.Clamp(m_raycastHitInfo.distance + _rangeBias, _minRange,_maxRange);
			
			//clamp again in case we fubared the existing settings
			m_light.range = Mathf.Max(m_light.range, _minRange);
		}
		else
		{
			m_light.range = _maxRange;
		}
	}
}
