// Stand-in for the Spine runtime's skeleton renderer: nothing is drawn; it keeps the current skin
// and animation, and how long that animation has played, so that they can be shown.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	public Spine.Skeleton skeleton = new Spine.Skeleton();
	public Spine.AnimationState state = new Spine.AnimationState();

	public string AnimationName
	{
		get { return state.animation; }
	}

	void Update()
	{
		state.Update(Time.deltaTime);
	}
}

namespace Spine
{
	public class Skeleton
	{
		public string skin = string.Empty;

		public void SetSkin(string skinName)
		{
			skin = skinName;
		}

		public void SetSlotsToSetupPose()
		{
		}
	}

	public class AnimationState
	{
		public string animation = string.Empty;
		public bool loop;
		public float time;

		public void SetAnimation(int trackIndex, string animationName, bool loop)
		{
			animation = animationName;
			this.loop = loop;
			time = 0f;
		}

		public void Update(float deltaTime)
		{
			time += deltaTime;
		}
	}
}
