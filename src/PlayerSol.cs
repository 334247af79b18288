/*
 * Runs the same two-legged control as PlayerSag, but on the Y and T keys and with the legs
 * swapped. kaldirRight swings SolHJ toward -90 degrees and pushes along +up.x, while kaldirLeft
 * swings SagHJ toward 90 and pushes along -up.x. Update only sets flags, and FixedUpdate turns
 * them into motor speeds, a single jump force per press while OnGround, and upright torque. Reset
 * relies on the rotations that Start records.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSol : MonoBehaviour 
{
	public GameObject[]       objects;
	public GameObject         SolBacak;
	public GameObject         SagBacak;
	public Rigidbody2D        BodyRB;
	private HingeJoint2D      SolHJ;
	private HingeJoint2D      SagHJ;
	/// <summary>
	/// These are struct copies, so changes reach the joints only when they are assigned back in
	/// FixedUpdate.
	/// </summary>
	private JointMotor2D      solHJMotor;
	private JointMotor2D      sagHJMotor;  
	private Quaternion[]      objectsQuater;
	private float             katsayi      = 760;
	/// <summary>
	/// The factor is negative, but Yatmaz also flips the sign in both formulas, so the torque
	/// matches PlayerSag's: z = 30 still gives -70 * 3 = -210.
	/// </summary>
	private float             YatmazFactor = -70;
	private float             jumpFactor   = 2060;
	private bool              kaldirRight;
	private bool              kaldirLeft;
	public  bool              OnGround;
	private bool              zipla;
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
		if(Input.GetKeyDown(KeyCode.Y))
			PressRight();
		if(Input.GetKeyUp(KeyCode.Y))
			ReleaseRight();
		if(Input.GetKeyDown(KeyCode.T))
			PressLeft();
		if(Input.GetKeyUp(KeyCode.T))
			ReleaseLeft();
	}

	void FixedUpdate () 
	{
		if (kaldirRight)
		{
			if(SolHJ.jointAngle >=  -90)
			{
				// With the angle at -30 and a 0.02 s step, (-90 + 30) * 760 * 0.02 = -912; the
				// negative speed turns the joint down toward -90.
				solHJMotor.motorSpeed = (-90 - SolHJ.jointAngle)*katsayi*Time.deltaTime;
			}
			else
			{
				solHJMotor.motorSpeed = 0;
			}

			SolHJ.motor = solHJMotor;

			if(OnGround)
			{
				// The jump stays pending until the body is on ground, so one press yields at most
				// one push.
				if(zipla)
				{
					GetComponent<Rigidbody2D>().AddForce(new Vector2(transform.up.x,Mathf.Abs(transform.up.y))*jumpFactor);     
					zipla = false;
				}
			}
		}

		if (!kaldirRight)
		{
			if(SolHJ.jointAngle <=  0)
			{
				// From below 0 the motor drives the leg up to 0; above 0 it stops.
				solHJMotor.motorSpeed = (0 - SolHJ.jointAngle)*katsayi*Time.deltaTime;
			}
			else
			{
				solHJMotor.motorSpeed = 0;
			}

			SolHJ.motor = solHJMotor;
		}

		if (kaldirLeft)
		{
			if(SagHJ.jointAngle <=  90)
			{
				sagHJMotor.motorSpeed = (90 - SagHJ.jointAngle)*katsayi*Time.deltaTime;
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
					// The horizontal component is negated, mirroring the push made by kaldirRight.
					GetComponent<Rigidbody2D>().AddForce(new Vector2(-1*transform.up.x,Mathf.Abs(transform.up.y))*jumpFactor);     
					zipla = false;
				}
			}
		}

		if (!kaldirLeft)
		{
			if(SagHJ.jointAngle >=  0)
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
			// Tilts in (0, 100) and (260, 360) degrees are pushed back toward 0 in proportion to
			// their size; tilts between 100 and 260 get nothing.
			if(transform.rotation.eulerAngles.z > 0)
			{
				if(transform.rotation.eulerAngles.z < 100)
				{
					GetComponent<Rigidbody2D>().AddTorque(YatmazFactor*(transform.rotation.eulerAngles.z/10));  
				}
			}

			if(transform.rotation.eulerAngles.z > 260)
			{
				if(transform.rotation.eulerAngles.z < 360)
				{
					GetComponent<Rigidbody2D>().AddTorque(-YatmazFactor*((360 - transform.rotation.eulerAngles.z)/10));  
				}
			}
		}

		// The spin limit of ±7 degrees per second holds on ground and in the air.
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
		zipla      = true;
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
		rst = true;

		// The bodies go kinematic, their rotations and velocities are reset, and then they turn
		// dynamic again; positions are not restored.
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

		// Both flags are cleared so the hinges head back to 0 on the next steps.
		ReleaseLeft();
		ReleaseRight();

		rst = false;
	}
}
