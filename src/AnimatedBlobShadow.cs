using UnityEngine;

public class AnimatedBlobShadow : MonoBehaviour 
{
	public Material[] _materials;
	public double _animationInterval;
	public int _numAnimationFrames;
	
	public AnimationSequence _aniSeq;
	
	private Projector m_blobShadowProjector;
	
	// Use this for initialization
	void Start () 
	{
		m_blobShadowProjector = this.gameObject.GetComponent<Projector>();
		if(null == m_blobShadowProjector)
		{
			Debug.LogError("AlignWith: missing Projector component");
			return;
		}
		
		// Looping keeps the index cycling from 0 to _numAnimationFrames-1 without ever stopping.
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

		// _materials needs at least _numAnimationFrames entries.
		m_blobShadowProjector.material = _materials[_aniSeq.GetCurrAnimationIndex()];
	}
}
