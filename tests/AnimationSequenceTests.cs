/*
 * Drives a three-frame AnimationSequence, 0.1 apart, with 0.06 updates and checks the recorded
 * frame indexes: looping wraps both ways, and a one-shot sequence stops on its last frame and
 * stops animating.
 */
using System.Collections.Generic;
using Xunit;

public class AnimationSequenceTests
{
	static List<int> Steps(AnimationSequence sequence, int frames)
	{
		List<int> seen = new List<int> { sequence.GetCurrAnimationIndex() };
		for (int i = 0; i < frames; i++)
		{
			sequence.Update(0.06);
			seen.Add(sequence.GetCurrAnimationIndex());
		}
		return seen;
	}

	static AnimationSequence Sequence(bool looping, bool forward)
	{
		AnimationSequence sequence = new AnimationSequence();
		sequence.SetAnimationInterval(0.1);
		sequence.SetNumAnimationFrames(3);
		sequence.SetLooping(looping);
		sequence.SetAnimatingForward(forward);
		sequence.SetAnimating(true);
		return sequence;
	}

	[Fact]
	public void LoopingSequenceStepsPastEachIntervalAndWraps()
	{
		// At 0.06 per update the interval is passed on every second update (0.06, then 0.12), so
		// each index shows twice; going backward, 0 wraps to 2.
		Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 0 }, Steps(Sequence(true, true), 6));
		Assert.Equal(new[] { 0, 0, 2, 2, 1 }, Steps(Sequence(true, false), 4));
	}

	[Fact]
	public void OneShotSequenceStopsAtItsLastFrame()
	{
		AnimationSequence sequence = Sequence(false, true);
		Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 2, 2, 2 }, Steps(sequence, 8));
		Assert.False(sequence.IsAnimating());
	}
}
