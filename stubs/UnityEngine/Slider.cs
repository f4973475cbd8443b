// Stand-in for the Unity engine (UnityEngine.UI): a slider whose value stays in [minValue, maxValue] and reports each change.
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
		public float minValue { get; set; } = 0f;
		public float maxValue { get; set; } = 1f;

		/// <summary>
		/// Clamped to the range; a value that differs after clamping fires onValueChanged.
		/// </summary>
		public float value
		{
			get { return current; }
			set
			{
				float clamped = Mathf.Clamp(value, minValue, maxValue);
				if (current != clamped)
				{
					current = clamped;
					onValueChanged.Invoke(clamped);
				}
			}
		}
	}
}
