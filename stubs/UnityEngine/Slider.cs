// Stand-in for the Unity engine (UnityEngine.UI): a slider whose value stays in [0, 1] and reports each change.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		private float current;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		/// <summary>
		/// Clamped to the range; a value that differs after clamping fires onValueChanged.
		/// </summary>
		public float value
		{
			get { return current; }
			set
			{
				float clamped = Mathf.Clamp01(value);
				if (current != clamped)
				{
					current = clamped;
					onValueChanged.Invoke(clamped);
				}
			}
		}
	}
}
