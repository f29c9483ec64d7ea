/*
 * Spins a mill wheel by changing its rotation angle by turnSpeed degrees on each physics step.
 */
using UnityEngine;

public class MuehleScript : MonoBehaviour
{

    public float turnSpeed;
    float turn;

    void Start()
    {
        // Replaces any value set in the Inspector with -1, one degree per physics step.
        turnSpeed = -1.0f; //Drehzahl
    }


    private void FixedUpdate()
    {
        TurnWheel();  //TurnWheel Method call
    }
    void TurnWheel()
    {

        //method to turn wheels
        if (turn < 360)
        {
            transform.rotation = Quaternion.AngleAxis(turn, -Vector3.forward);
            turn += turnSpeed;
        }
        else
        {
            turn = 0;
        }
    }
}
