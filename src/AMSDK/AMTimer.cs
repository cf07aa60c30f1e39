/*
 * A frame-driven interval timer: update must be called every frame, and it raises Tick once the
 * summed frame time reaches interval.
 */
using UnityEngine;


namespace AMSDK
{
	public class AMTimer
	{
		public static bool customCodeEnable;
		public static float ccInterval = 0 ;
		public float interval = 1;
		private bool isStart;
		private float accumulator;

		public delegate void EmptyEvent ();

		public event EmptyEvent Tick;

		public void start ()
		{
			// The static switch replaces every timer's interval with ccInterval.
			if (customCodeEnable)
				interval = ccInterval;
			isStart = true;
		}

		public void stop ()
		{
			isStart = false;
		}

		public void update ()
		{
			if (customCodeEnable)
				interval = ccInterval;
			if (isStart) {
				accumulator += Time.deltaTime;
				if (accumulator >= interval) {
					if (Tick != null)
						Tick ();	
					// Keeps the remainder, so with interval 1 and accumulator 2.5, one Tick leaves
					// 1.5 and the next update ticks again.
					accumulator -= interval;
				}
			}
					
		}
	}
}
