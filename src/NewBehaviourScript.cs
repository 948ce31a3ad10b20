/*
 * Each frame, axis input is scaled by frame time and VNE and applied as rotation, with velocity
 * set only while thrust is high.
 */
using System;
using UnityEngine;

[Serializable]
public class NewBehaviourScript : MonoBehaviour
{

    public float VNE = 20f;
    public float forwardInput;
    public float pitchInput;
    public float rollInput;
    public float yawInput;

    public void Update()
    {
        // This maps the thrust axis from -1..1 onto 0..1, so an axis value of 0 gives 0.5.
        forwardInput = Input.GetAxis("Thrust") / 2 + 0.5f;
        pitchInput = Input.GetAxis("Vertical");
        rollInput = Input.GetAxis("Horizontal");

        // 0.8 here corresponds to a thrust axis value above 0.6.
        if (forwardInput > .8f)
        {
            rigidbody.velocity = this.transform.forward * VNE;
        }

        rollInput = rollInput * Time.deltaTime * VNE;
        pitchInput = pitchInput * Time.deltaTime * VNE;

        // Roll is negated before rotating about the local z axis.
        this.transform.Rotate(0f, 0f, rollInput * -1);
        this.transform.Rotate(pitchInput, 0f, 0f);
    }

    public void Main()
    {

    }

}
