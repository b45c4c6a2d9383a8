/*
 * Watches one piggy body until it rests near the ground, then records once which way it lies as an
 * index into states, which DropPiggies uses to score a roll. The state comes from the body's euler
 * x angle plus the height of a helper object placed to one side. scoreTaken gates both the single
 * reading here and the poll in DropPiggies, and each drop resets it.
 */
using UnityEngine;

public class calculateScore : MonoBehaviour
{
    /// <summary>
    /// Index order matches the rows and columns of the score tables in DropPiggies.
    /// </summary>
    public static string[] states = { "Dot", "Blank", "Back", "Standing", "Snouter", "Leaning Jowler" };
    int finalState;
    [HideInInspector]
    public bool scoreTaken;
    public GameObject sideTracker;

    Rigidbody rb;
    MeshCollider mc;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        mc = GetComponent<MeshCollider>();
        // A mesh collider on a non-kinematic rigidbody must be convex.
        mc.convex = true;
        mc.cookingOptions = MeshColliderCookingOptions.InflateConvexMesh;
        mc.inflateMesh = true;
        mc.skinWidth = 0.01f;
    }

    private void FixedUpdate()
    {
        // The reading is taken once per drop, only after speed is exactly zero and the body is
        // below height 5, well under the spawn height of 35.
        if(rb.velocity.magnitude == 0)
        {
            if (transform.position.y < 5 && !scoreTaken)
            {
                finalState = calculateState();
                scoreTaken = true;
            }
        }
    }

    Vector3 calculateAngle()
    {
        return transform.eulerAngles;
    }

    public void PrintAngle()
    {
        print(gameObject.name + ": " + calculateAngle());
    }

    int calculateState()
    {
        // Puts the tracker 5 units along the body's local right axis; its world height shows
        // whether that side points down.
        sideTracker.transform.position = transform.position + transform.right * 5;
        float angle = calculateAngle().x;
        
        // The checks run in order and the first match wins: x = 60 gives 2 and x = 280 gives 3. If
        // no earlier range matches, a tracker below -15 gives 1; the remaining cases give 5 or 0.
        if(angle > 45 && angle < 100)
        {
            return 2;
        }
        if(angle > 255 && angle < 305)
        {
            return 3;
        }
        if(angle > 312 && angle < 320)
        {
            return 4;
        }
        if(sideTracker.transform.position.y < -15)
        {
            return 1;
        }
        if(angle > 325 && angle < 339)
        {
            return 5;
        }
        if (sideTracker.transform.position.y > -14)
        {
            return 0;
        }
        if (angle > 348 && angle < 362)
        {
            return 0;
        }
        return 0;
        
    }

    public bool GetScoreTaken()
    {
        return scoreTaken;
    }

    public int GetState()
    {
        return finalState;
    }
}
