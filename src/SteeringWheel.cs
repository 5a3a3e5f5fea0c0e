using System;
using UnityEngine;

/// <summary>
/// The on-screen steering wheel. Dragging turns it up to maximumAngle either way; once released it
/// springs back to the centre.
/// </summary>
public class SteeringWheel : MonoBehaviour
{
	public float maximumAngle = 180f;
	// Degrees per second the released wheel turns back.
	public float releaseSpeed = 360f;
	float angle;
	bool held;

	// NGUI: the wheel is touched or let go.
	void OnPress(bool isDown)
	{
		held = isDown;
	}

	// NGUI: the touch moved by delta; sideways movement turns the wheel.
	void OnDrag(Vector2 delta)
	{
		held = true;
		SetAngle(Math.Clamp(angle + delta.x, -maximumAngle, maximumAngle));
	}

	void Update()
	{
		if (held || angle == 0)
			return;
		float step = releaseSpeed * Time.deltaTime;
		SetAngle(Math.Abs(angle) <= step ? 0 : angle - Math.Sign(angle) * step);
	}

	void SetAngle(float value)
	{
		angle = value;
		transform.eulerAngles = new Vector3(0, 0, -angle);
	}

	/// <summary>
	/// The wheel's angle as a steering input from -1 (full left) to 1 (full right).
	/// </summary>
	public float GetInput()
	{
		return angle / maximumAngle;
	}
}
