// Stand-in for the EVP vehicle physics package (not rebuilt): a plain car whose speed follows the
// throttle and brake each physics step, so the HUD shows a moving car.
using System;
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float throttleInput, brakeInput, steerInput;
		public float speed;
		public int TotalDrift, LastDriftCount, DriftCount, ComboCount;
		public float hitWait;

		void FixedUpdate()
		{
			float dt = Time.deltaTime;
			float throttle = Math.Clamp(throttleInput, -1f, 1f);
			speed = Math.Clamp(speed + throttle * 8f * dt, -10f, 40f);
			if (brakeInput > 0 || throttle == 0)
			{
				float slowing = (brakeInput > 0 ? Math.Min(brakeInput, 1f) * 20f : 2f) * dt;
				speed = Math.Abs(speed) <= slowing ? 0 : speed - Math.Sign(speed) * slowing;
			}
			transform.Rotate(0, steerInput * speed * dt * 10f, 0);
			transform.position = transform.position + new Vector3(0, 0, speed * dt);

			// Steering hard at speed is a drift; it scores when the car straightens.
			hitWait = Math.Max(0, hitWait - dt);
			if (Math.Abs(steerInput) > 0.5f && Math.Abs(speed) > 8f)
			{
				DriftCount++;
				ComboCount = 1;
			}
			else if (DriftCount > 0)
			{
				LastDriftCount = DriftCount;
				TotalDrift += DriftCount;
				DriftCount = 0;
				hitWait = 1f;
			}
		}
	}

	public class VehicleAudio : MonoBehaviour
	{
		/// <summary>The gear the engine sound follows: -1 reversing, else 1 to 5 by speed.</summary>
		public int simulatedGear
		{
			get
			{
				float speed = GetComponent<VehicleController>().speed;
				return speed < -0.1f ? -1 : 1 + Math.Min(4, (int)(speed / 8));
			}
		}
	}

	public class VehicleCameraController : MonoBehaviour
	{
		public class SmoothFollowSettings
		{
			public float distance = 5, height = 1.5f;
		}

		public SmoothFollowSettings smoothFollow = new SmoothFollowSettings();
	}

	public class VehicleManager : MonoBehaviour
	{
		public VehicleController[] vehicles;
		int selected;

		/// <summary>The next vehicle becomes the active one; the others are switched off.</summary>
		public void SelectNextVehicle()
		{
			selected = (selected + 1) % vehicles.Length;
			for (int i = 0; i < vehicles.Length; i++)
				vehicles[i].enabled = i == selected;
		}
	}
}
