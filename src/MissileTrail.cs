using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trail behind a missile: while emitting it records the missile's world position each frame,
/// keeping the last maxPoints positions.
/// </summary>
public class MissileTrail : MonoBehaviour
{
	public int maxPoints = 20;
	public bool emitting;
	public List<Vector3> points = new List<Vector3>();

	public void Initialize()
	{
		points.Clear();
		emitting = false;
	}

	public void StartTrail()
	{
		emitting = true;
	}

	public void StopTrail()
	{
		emitting = false;
	}

	public void LateUpdate()
	{
		if (emitting)
		{
			points.Add(transform.position);
			if (points.Count > maxPoints)
			{
				points.RemoveAt(0);
			}
		}
	}
}
