// Stand-in for the Unity engine (UnityEngine): Transform, the 2D physics components that the
// game uses, in plain form (no collisions, no gravity), and AudioSource, which prints what plays.
using System;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position { get; set; }

		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Transform parent { get; set; }

		/// <summary>The object's up direction, turned by its rotation about z.</summary>
		public Vector3 up
		{
			get
			{
				float angle = rotation.eulerAngles.z * Mathf.Deg2Rad;
				return new Vector3(-MathF.Sin(angle), MathF.Cos(angle), 0);
			}
		}
	}

	public class Collider2D : Component
	{
	}

	public class Collision2D
	{
		public Collision2D(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }

		/// <summary>Degrees per second.</summary>
		public float angularVelocity { get; set; }

		public bool isKinematic { get; set; }

		public void AddForce(Vector2 force)
		{
			velocity = velocity + force * Time.deltaTime;
		}

		public void AddTorque(float torque)
		{
			angularVelocity += torque * Time.deltaTime;
		}

		internal void Move()
		{
			if (isKinematic)
			{
				return;
			}
			transform.position = transform.position + (Vector3)(velocity * Time.deltaTime);
			transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + angularVelocity * Time.deltaTime);
		}
	}

	public struct JointMotor2D
	{
		public float motorSpeed { get; set; }

		public float maxMotorTorque { get; set; }
	}

	public class HingeJoint2D : Component
	{
		public bool useMotor { get; set; }

		public JointMotor2D motor { get; set; }

		/// <summary>Degrees; the motor turns it by motorSpeed degrees per second.</summary>
		public float jointAngle { get; internal set; }

		internal void Move()
		{
			if (useMotor)
			{
				jointAngle += motor.motorSpeed * Time.deltaTime;
			}
		}
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("Sound: " + gameObject.name);
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log("Sound stopped: " + gameObject.name);
		}
	}
}
