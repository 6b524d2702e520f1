/*
 * Each frame this steps a looping AnimationSequence, puts the matching material on a blob-shadow
 * projector, and turns the projector and the light so both face from the light toward the
 * projector. Start logs missing references but carries on. Update logs them again and skips that
 * frame.
 */
using UnityEngine;

public class AnimatedBlobShadowAlign : MonoBehaviour 
{
	public Light _lightSource;
	public Projector _blobShadowProjector;
	
	public Material[] _materials;
	public double _animationInterval;
	public int _numAnimationFrames;
	
	public AnimationSequence _aniSeq;
	
	// Use this for initialization
	void Start () 
	{
		if(null == _lightSource)
		{
			Debug.LogError("AlignWith: invalid light source");
		}
		
		if(null == _blobShadowProjector)
		{
			Debug.LogError("AlignWith: invalid blob shadow projector");
		}
		
		_aniSeq = new AnimationSequence();
		_aniSeq.SetAnimationInterval(_animationInterval);
		_aniSeq.SetNumAnimationFrames(_numAnimationFrames);
		_aniSeq.SetAnimating(true); //need to turn on the animations ourself
		_aniSeq.SetLooping(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(null == _lightSource)
		{
			Debug.LogError("AlignWith: invalid light source");
			return;
		}
		
		if(null == _blobShadowProjector)
		{
			Debug.LogError("AlignWith: invalid blob shadow projector");
			return;
		}
			
		_aniSeq.Update(Time.deltaTime);

		// _materials needs at least _numAnimationFrames entries, since the index runs from 0 to
		// that count minus one.
		_blobShadowProjector.material = _materials[_aniSeq.GetCurrAnimationIndex()];
		
		Align.AlignBothUsingPosition(_blobShadowProjector.gameObject, _lightSource.gameObject);
	}
}
