using UnityEngine;

public class AnimatedLightCookie : MonoBehaviour 
{
	public Texture[] _cookieTextures;
	public double _animationInterval;
	public int _numAnimationFrames;
	
	public AnimationSequence _aniSeq;
	
	private Light m_light;
	
	// Use this for initialization
	void Start () 
	{
		m_light = this.gameObject.GetComponent<Light>();
		if(null == m_light)
		{
			Debug.LogError("AlignWith: missing Light component");	
			return;
		}
		
		// Steps one frame every _animationInterval seconds and wraps back to 0.
		_aniSeq = new AnimationSequence();
		_aniSeq.SetAnimationInterval(_animationInterval);
		_aniSeq.SetNumAnimationFrames(_numAnimationFrames);
		_aniSeq.SetAnimating(true); //need to turn on the animations ourself
		_aniSeq.SetLooping(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		_aniSeq.Update(Time.deltaTime);

		// _cookieTextures needs at least _numAnimationFrames entries.
		m_light.cookie = _cookieTextures[_aniSeq.GetCurrAnimationIndex()];
	}
}
