/*
 * Flies a helicopter by applying physics forces to its rigidbody. Start swaps in a fresh Rigidbody
 * and starts the looping rotor sound. FixedUpdate reads input, raycasts to the ground, sets lift,
 * drag and torques, and eases rotorPower into the sound values. Update spins the rotor mesh from
 * rotorPitch, and GetStatus reports the groundHeight and targetHeight that FixedUpdate keeps.
 * Detonate disables the component, which stops both update loops.
 */
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class Heli : MonoBehaviour
{
    public int mass = 5000;

    public float engineForce = 90000f;

    public Vector3 turningTorques = new Vector3(40000, 50000, 20000);

    public float pitchRecenterTorque = 0.8f;

    public float rollRecenterTorque = 0.8f;

    public Vector3 drag = new Vector3(4, 3, 2);

    public float angularDrag = 0.5f;

    public float groundEffectHeight = 20f;

    public Transform mainRotor;

    public Transform groundDustEffect;

    private bool queryUserInput = true;

    private float targetHeight;
    private float groundHeight;
    
    private float rotorPower;
    private float rotorPitch;
    private float rotorVolume;
    
    private Quaternion mainRotorOriginalRotation;
    private float mainRotorSpin;
    
    public void GetStatus(GUIText gui)
    {
        // Speed in m/s times 3.6 gives km/h, so 10 m/s shows as "v=36.0km/h".
        gui.text = "v=" +
                   (rigidbody.velocity.magnitude*3.6f).ToString("f1") +
                   "km/h\nground altitude=" + groundHeight.ToString("f1") + 
                   "m\ntarget altitude=" + targetHeight.ToString("f1") + "m";
    }
    
    public void GetControlString(GUIText gui)
    {
        gui.text = "Use arrow keys to control the helicopter,\nA/Z for choosing the ground altitude.";
    }
    
    public void SetupCamera()
    {
        // The follow settings are applied only when the main camera has a SmoothFollow, but the
        // camera is unparented either way.
        if(Camera.main.GetComponent(typeof(SmoothFollow))!=null)
        {
        	((SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow))).enabled = true;
        	((SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow))).target = transform;
        	((SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow))).distance = 20;
        	((SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow))).height = 15;
		}
		Camera.main.transform.parent = null;
    }
    
    public void SetEnableUserInput(object enableInput)
    { 
    	// A non-bool argument throws InvalidCastException here.
    	queryUserInput = (bool)enableInput;
    }
    
    public void Start()
    {
        //destroy "spoofed" builtin rigidbody and replace with a custom one
        if (rigidbody) DestroyImmediate(rigidbody);
        // The old Rigidbody is destroyed immediately because a GameObject can hold only one
        // Rigidbody, so a deferred Destroy would make this AddComponent fail.
        gameObject.AddComponent(typeof (Rigidbody));
        rigidbody.mass = mass;
        rigidbody.angularDrag = angularDrag;
        rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        audio.loop = true;
        audio.Play();
        // Update multiplies its spin onto this stored rotation, so the rotor keeps its authored
        // orientation.
        if(mainRotor!=null) mainRotorOriginalRotation = mainRotor.localRotation;
    }

    public void FixedUpdate()
    {
        float turningForward = 0;
        float turningRight = 0;
        float thrust = 0;

        // With input off, all three stay 0, so targetHeight is not changed and no steering torque
        // is applied, but hover and recentering go on.
        if (queryUserInput)
        {
            turningForward = Input.GetAxis("Vertical");
            turningRight = Input.GetAxis("Horizontal");
            thrust = Input.GetAxis("Thrust");
        }


        //Cast a ray down to find out what the ground is and what height it is
        groundHeight = transform.position.y;

        float groundEffecting = 0;

        //raycast for ground below
        RaycastHit hit;
        // If the ray hits nothing, groundHeight stays the world y and groundEffecting stays 0, so
        // there is no lift boost, dust or foam.
        if (Physics.Raycast(transform.position, Vector3.down, out hit))
        {
            groundHeight = transform.position.y - hit.point.y;


            //Effecty stuff        
            groundEffecting = Mathf.Clamp01(1 - groundHeight/groundEffectHeight);


            //ground effect between 1-0
            var groundEffectPoint = transform.position + Vector3.down*groundHeight;

            //add dust!
            if (groundEffecting > 0 && hit.collider.tag == "Dusty" && groundDustEffect != null)
            {
                groundDustEffect.position = groundEffectPoint;
                // Emission grows with closeness to the ground and with rotor power: 5 m up with
                // groundEffectHeight 20 and rotorPower 1 gives 0.75*1*50 = 37.5.
                groundDustEffect.particleEmitter.minEmission = groundEffecting*rotorPower*50;
                groundDustEffect.particleEmitter.maxEmission = groundEffecting*rotorPower*50;

                //direction of dust balloon effect
                //know which way the helicopter is facing, point the dust away from this, upwards, blah blah.
                Vector3 dustVelocity = groundDustEffect.particleEmitter.worldVelocity;
                // Dust is blown sideways opposite the horizontal part of the rotor axis, at a
                // fixed upward speed of 10.
                dustVelocity.x = transform.up.x*-1*10;
                dustVelocity.y = 10;
                dustVelocity.z = transform.up.z*-1*10;
                groundDustEffect.particleEmitter.worldVelocity = dustVelocity;

                groundDustEffect.particleEmitter.Emit();
            }

            //add spume!
            if (hit.collider.GetComponent<WaterSpume>() != null)
            {
                // At groundEffecting 0.75 and rotorPower 1, the foam amount is 0.7*0.75*1.0 =
                // 0.525.
                hit.collider.GetComponent<WaterSpume>().AddFoamParticles(groundEffectPoint, transform.right*10 + transform.right*10, 0.7f*(groundEffecting*(0.3f + 0.7f*rotorPower)));
            }
        }

        //raise/lower target height
        if (Mathf.Abs(thrust) > 0.01f)
            targetHeight = groundHeight + 2*rigidbody.velocity.y + thrust*10;


        //drag/stabilizer finages  ------------
        //get local velocity
        var localVelocity = transform.InverseTransformDirection(rigidbody.velocity);

        //calc velocity relative to helicopter
        var relativeVelocity = -Vector3.Scale(localVelocity, drag)*rigidbody.velocity.magnitude;

        //apply drag in world space
        rigidbody.AddForce(transform.TransformDirection(relativeVelocity));
        //------------------------------------


        //throttle control
        var predictedHeight = groundHeight + 2*rigidbody.velocity.y;
        // The predicted height looks two seconds ahead at the current climb rate. The error is
        // clamped to ±0.5, so power stays in 0..1. For example, ground 10, vy 0.5 and target 12
        // give a prediction of 11 and an error of 1, which clamps to full power.
        var targetRotorPower = 0.5f + Mathf.Clamp(targetHeight - predictedHeight, -0.5f*1, 0.5f*1);

        // With a 0.02 s fixed step, rotorPower moves 40% of the way to its target each step.
        rotorPower = Mathf.Lerp(rotorPower, targetRotorPower, Time.deltaTime*20);
        // Ground effect can triple the lift, so touching the ground at full power pushes 270000
        // along local up.
        rigidbody.AddForce(transform.up*engineForce*(1 + 2*groundEffecting)*rotorPower);


        //front/back control, if speed exceeds max tilt speed, the controls start to decontrol
        var pitchAngle = Mathf.Asin(transform.forward.y);
        // pitchAngle is in radians. Pushing further in the direction the nose already points loses
        // authority, reaching zero at 90°, while pushing back toward level keeps full control.
        var maxTiltControl = 1 - Mathf.Clamp01((pitchAngle*-1*Mathf.Sign(turningForward)/(90*Mathf.Deg2Rad)));

        //pitch forwards
        rigidbody.AddTorque(transform.right*turningTorques.x*turningForward*maxTiltControl);

        //recenter pitch
        rigidbody.AddTorque(transform.right*pitchRecenterTorque*turningTorques.x*pitchAngle);

        //roll
        rigidbody.AddTorque(-transform.forward*turningTorques.z*turningRight*Mathf.Abs(pitchAngle));

        // recenter roll
        var rollAngle = Mathf.Asin(transform.right.y);
        // The recentering torque scales with the roll angle, so it is zero when level.
        rigidbody.AddTorque(-transform.forward*rollRecenterTorque*turningTorques.z*rollAngle);

        //turn
        rigidbody.AddTorque(transform.up*turningTorques.y*turningRight);


        //sound
        rotorVolume = Mathf.Lerp(rotorVolume, rotorPower , Time.deltaTime);
        // rotorPitch trails rotorVolume, which trails rotorPower, so the pitch lags the volume.
        rotorPitch = Mathf.Lerp(rotorPitch, rotorVolume, Time.deltaTime*0.5f);

        // Pitch stays between 0.5 and 1.5.
        audio.pitch = 0.5f + rotorPitch;
        audio.volume = 0.2f + 1.2f*rotorVolume;
    }

    public void Update()
    {
        // The spin per frame is deltaTime*rotorPitch*18000 degrees. At 60 fps and rotorPitch 0.5
        // that is 150, clamped to 43.
        if(mainRotor != null)
        {
            //get the rotorspin for graphics, limited at 43 because the main rotor gets blurry at higher speeds
            var deltaspin = Mathf.Clamp(Time.deltaTime*rotorPitch*360*50, 0, 43);
            // Repeat keeps the angle in [0,360) so it never grows without bound.
            mainRotorSpin = Mathf.Repeat(mainRotorSpin + deltaspin, 360);

            //apply rotor turning, its just cosmetics
            mainRotor.transform.localRotation = Quaternion.Euler(0, mainRotorSpin, 0) * mainRotorOriginalRotation;

            //set blur from RotorRotate script   
            mainRotor.renderer.material.SetColor("_BlurColor", new Color(1, 1, 1, rotorPitch));
        }
    }

    /// <summary>
    /// Only the first contact's own collider is checked, and the infinite damage goes to this
    /// object and its children.
    /// </summary>
    public void OnCollisionEnter(Collision collision)
    {
        //just blow the whole damn thing up!
        if(collision.contacts[0].thisCollider.tag == "DestructiveCollider")
            BroadcastMessage("ApplyDamage", float.PositiveInfinity, SendMessageOptions.DontRequireReceiver);
    }
    
    public void Detonate()
    {
    	// A disabled component no longer gets Update or FixedUpdate, so forces, sound changes and
    	// rotor spin stop.
    	enabled = false;
	    if(tag=="MissileTarget")
	    	tag = string.Empty;
	    	
	    // The clip keeps looping; it is only muted.
	    audio.volume = 0;
	    
	    if(mainRotor!=null)
	     	mainRotor.renderer.material.SetColor("_BlurColor", new Color(1,1,1,0));
    }
}
