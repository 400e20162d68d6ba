// The example host's stand-in for the intro animation's events: a ring, a circle, then Done.
using UnityEngine;

public class IntroAnimation : MonoBehaviour
{
	public IntroScript intro;

	private float clock;

	void Update()
	{
		float before = clock;
		clock += Time.deltaTime;
		Fire(before, 1f, "FireRing");
		Fire(before, 2f, "FireCricle");
		Fire(before, 6f, "Done");
	}

	void Fire(float before, float at, string eventName)
	{
		if (before < at && clock >= at) {
			intro.gameObject.SendMessage(eventName);
		}
	}
}
