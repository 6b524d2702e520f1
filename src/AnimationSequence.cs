/*
 * A frame counter that moves an index by at most one step per Update once enough time has passed,
 * either forward or backward, and can wrap at the ends. Callers read the index to pick a texture
 * or material.
 */
using UnityEngine;

public class AnimationSequence
{
	private double m_animationInterval;
	private double m_timeElapsed;
	private int m_numAnimationFrames;
	
	private int m_prevAnimationIndex;
	private int m_currAnimationIndex;
	private bool m_isAnimating;
	private bool m_isAnimatingForward;
	/// <summary>
	/// This is not set in the constructor, so it starts false until SetLooping is called.
	/// </summary>
	private bool m_isLooping;

	public AnimationSequence()
	{
		m_animationInterval = 1.0/60.0;
		m_timeElapsed = 0.0;
		m_numAnimationFrames = 1;
		m_prevAnimationIndex = 0;
		m_currAnimationIndex = 0;
		m_isAnimating = false;
		m_isAnimatingForward = true;
	}
	
	public void Update(double _dt)
	{
		if(m_isAnimating)
		{
			m_prevAnimationIndex = m_currAnimationIndex;
				
			m_timeElapsed += _dt;
			// Elapsed time is reset rather than reduced, so leftover time is lost: with an
			// interval of 0.1 and a dt of 0.25, one step happens and 0.15 is dropped.
			if(m_timeElapsed >= m_animationInterval)
			{
				m_timeElapsed = 0.0;
					
				if(m_isAnimatingForward)
				{
					if(m_currAnimationIndex == (m_numAnimationFrames-1))
					{
						if(m_isLooping)
						{
							m_currAnimationIndex = 0;
						}
						// With 4 frames moving forward and looping, the index goes 0,1,2,3,0.
						// Without looping it stays at 3 and animation stops until
						// SetAnimating(true) is called.
						m_isAnimating = m_isLooping;
					}
					else
					{
						++m_currAnimationIndex;
					}
				}
				else
				{
					if(0 == m_currAnimationIndex)
					{
						if(m_isLooping)
						{
							m_currAnimationIndex = (m_numAnimationFrames-1);
						}
						m_isAnimating = m_isLooping;
					}
					else
					{
						--m_currAnimationIndex;
					}
				}
			}
		}
	}
	
	public void SetAnimationInterval(double _animationInterval)
	{
		m_animationInterval = _animationInterval;
	}
	public void SetNumAnimationFrames(int _numAnimationFrames)
	{
		m_numAnimationFrames = _numAnimationFrames;
	}
	public void SetAnimating(bool _want)
	{
		m_isAnimating = _want;
	}
	public void SetAnimatingForward(bool _want)
	{
		m_isAnimatingForward = _want;
	}
	public void SetLooping(bool _want)
	{
		m_isLooping = _want;
	}
	/// <summary>
	/// There is no range check, and the end tests use ==, so the index must stay within 0 to frames
	/// minus one.
	/// </summary>
	public void SetCurrAnimationIndex(int _currIndex)
	{
		m_currAnimationIndex = _currIndex;
	}
	
	public double GetAnimationInterval()
	{
		return m_animationInterval;
	}
	public double GetTimeElapsed()
	{
		return m_timeElapsed;
	}
	public int GetNumAnimationFrames()
	{
		return m_numAnimationFrames;
	}
	public int GetCurrAnimationIndex()
	{
		return m_currAnimationIndex;
	}
	public int GetPrevAnimationIndex()
	{
		return m_prevAnimationIndex;
	}
	public bool IsAnimating()
	{
		return m_isAnimating;
	}
	public bool IsAnimatingForward()
	{
		return m_isAnimatingForward;
	}
	public bool IsLooping()
	{
		return m_isLooping;
	}
}
