/*
 * Drives a two-legged physics figure: key presses set flags in Update, and FixedUpdate turns those
 * flags into hinge motor speeds, a one-time jump force and an upright-restoring torque. While a
 * flag is set, one leg hinge swings toward a 90 degree target. If the body touches ground, it is
 * also pushed along its up axis once per press. Releasing the key sends that hinge back toward 0.
 * Collision callbacks keep OnGround current, and Reset restores the rotations recorded in Start,
 * so Start must have run before Reset is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSag : MonoBehaviour {

	public GameObject[]       objects; 
	public GameObject         SolBacak;
	public GameObject         SagBacak;
	public Rigidbody2D        BodyRB;
	private HingeJoint2D      SolHJ;
	private HingeJoint2D      SagHJ;
	/// <summary>
	/// JointMotor2D is a struct, so these copies are edited and then written back to the joint on
	/// each physics step; the 500 torque limit set in Start only takes effect at the first
	/// write-back.
	/// </summary>
	private JointMotor2D      solHJMotor;
	private JointMotor2D      sagHJMotor;  
	private Quaternion[]      objectsQuater;
	/// <summary>
	/// Motor gain: the speed is the angle still to travel times this value times the step length.
	/// </summary>
	private float             katsayi           = 760;
	private float             YatmazFactor      = 70;
	private float             jumpFactor        = 2060;
	private bool              kaldirLeft;
	private bool              kaldirRight;
	private bool              zipla;
	public  bool              OnGround;
	private bool              rst;


	void Start () 
	{
		objectsQuater = new Quaternion[objects.Length];

		for(int i=0; i<objectsQuater.Length; i++)
		{
			objectsQuater[i] = objects[i].transform.rotation;
		}

		SolHJ            = SolBacak.GetComponent<HingeJoint2D> ();
		SagHJ            = SagBacak.GetComponent<HingeJoint2D> (); 
		SolHJ.useMotor   = true;
		SagHJ.useMotor   = true;
		solHJMotor       = SolHJ.motor;
		sagHJMotor       = SagHJ.motor;
		solHJMotor.maxMotorTorque = 500;
		sagHJMotor.maxMotorTorque = 500;
		BodyRB           = gameObject.GetComponent<Rigidbody2D> ();
	}

	void Update () 
	{
		// Keys are read per frame here because key-down and key-up events exist only for the frame
		// they happen in; FixedUpdate reads the flags these calls set.
		if(Input.GetKeyDown(KeyCode.I))
			PressRight();
		if(Input.GetKeyUp(KeyCode.I))
			ReleaseRight();
		if(Input.GetKeyDown(KeyCode.U))
			PressLeft();
		if(Input.GetKeyUp(KeyCode.U))
			ReleaseLeft();
	}

	void FixedUpdate () 
	{
		if (kaldirLeft)
		{
			if(SolHJ.jointAngle <=  90)
			{
				// The speed shrinks as the target nears: with the angle at 30 and a 0.02 s step,
				// (90 - 30) * 760 * 0.02 = 912; at 90 or beyond, the motor stops.
				solHJMotor.motorSpeed = (90 - SolHJ.jointAngle)*katsayi*Time.deltaTime;
			}
			else
			{
				solHJMotor.motorSpeed = 0;
			}

			SolHJ.motor = solHJMotor;

			if(OnGround)
			{
				// zipla is cleared only once the force is applied, so a press made in the air
				// still jumps on the first step after landing if the key is held.
				if(zipla)
				{
					// The left push negates up.x while the right push keeps it, mirroring the
					// direction; y is made positive so the force never points down.
					GetComponent<Rigidbody2D>().AddForce(new Vector2(-1*transform.up.x,Mathf.Abs(transform.up.y))*jumpFactor);     
					zipla = false;
				}
			}
		}

		if (!kaldirLeft)
		{
			if(SolHJ.jointAngle >=  0)
			{
				// The leg returns toward 0 from above; once below 0 the motor is stopped rather
				// than driven back up.
				solHJMotor.motorSpeed = (0 - SolHJ.jointAngle)*katsayi*Time.deltaTime;
			}
			else
			{
				solHJMotor.motorSpeed = 0;
			}

			SolHJ.motor = solHJMotor;
		}

		if (kaldirRight)
		{
			if(SagHJ.jointAngle >=  -90)
			{
				sagHJMotor.motorSpeed = (-90 - SagHJ.jointAngle)*katsayi*Time.deltaTime;
			}
			else
			{
				sagHJMotor.motorSpeed = 0;
			}

			SagHJ.motor = sagHJMotor;

			if(OnGround)
			{
				if(zipla)
				{
					GetComponent<Rigidbody2D>().AddForce(new Vector2(transform.up.x,Mathf.Abs(transform.up.y))*jumpFactor);     
					zipla = false;
				}
			}
		}

		if (!kaldirRight)
		{
			if(SagHJ.jointAngle <=  0)
			{
				sagHJMotor.motorSpeed = (0 - SagHJ.jointAngle)*katsayi*Time.deltaTime;
			}
			else
			{
				sagHJMotor.motorSpeed = 0;
			}

			SagHJ.motor = sagHJMotor;
		}

		if(!rst)
			Yatmaz(); 
	}

	private void Yatmaz()
	{
		if(OnGround)
		{
			// Euler z lies in [0, 360). Tilts in (0, 100) get a negative torque and tilts in (260,
			// 360) a positive one, each proportional to the distance from 0. For z = 30 the torque
			// is -70 * 3 = -210, and for z = 330 it is 70 * 3 = 210. Between 100 and 260 no torque
			// is added.
			if(transform.rotation.eulerAngles.z > 0)
			{
				if(transform.rotation.eulerAngles.z < 100)
				{
					GetComponent<Rigidbody2D>().AddTorque(-YatmazFactor*(transform.rotation.eulerAngles.z/10));  
				}
			}

			if(transform.rotation.eulerAngles.z > 260)
			{
				if(transform.rotation.eulerAngles.z < 360)
				{
					GetComponent<Rigidbody2D>().AddTorque(YatmazFactor*((360 - transform.rotation.eulerAngles.z)/10));  
				}
			}
		}

		// This clamp applies in the air too, holding angular velocity within ±7 degrees per
		// second.
		if(GetComponent<Rigidbody2D>().angularVelocity > 7)
			GetComponent<Rigidbody2D>().angularVelocity = 7;

		if(GetComponent<Rigidbody2D>().angularVelocity < -7)
			GetComponent<Rigidbody2D>().angularVelocity = -7;
	}

	public void PressRight()
	{
		kaldirRight = true;
		zipla       = true;
	}

	public void ReleaseRight()
	{
		kaldirRight = false;
	}

	public void PressLeft()
	{
		kaldirLeft = true;
		zipla      =true;
	}

	public void ReleaseLeft()
	{
		kaldirLeft = false;
	}

	// OnGround holds while the figure touches an object tagged "ground".
	void OnCollisionEnter2D(Collision2D col)
	{
		if(col.gameObject.tag == "ground")
			OnGround = true;
	}

	void OnCollisionExit2D(Collision2D col)
	{
		if(col.gameObject.tag == "ground")
			OnGround = false;
	}

	public void Reset()
	{
		// Every body is made kinematic while its rotation is restored and its velocities are
		// zeroed, then made dynamic again. Only rotation is restored; positions stay where they
		// are.
		rst = true;

		for(int i=0; i<objects.Length; i++)
		{
			objects[i].GetComponent<Rigidbody2D>().isKinematic = true;
		}

		for(int i=0; i<objects.Length; i++)
		{
			objects[i].transform.rotation = objectsQuater[i];
		}

		for(int i=0; i<objects.Length; i++)
		{
			objects[i].GetComponent<Rigidbody2D>().velocity        = Vector3.zero;
			objects[i].GetComponent<Rigidbody2D>().angularVelocity = 0f;
		}

		for(int i=0; i<objects.Length; i++)
		{
			objects[i].GetComponent<Rigidbody2D>().isKinematic = false;
		}

		// After the release, the following physics steps drive both hinges back toward 0; zipla is
		// left unchanged.
		ReleaseLeft();
		ReleaseRight();

		rst = false;
	}
}
