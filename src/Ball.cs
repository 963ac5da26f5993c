/*
 * Each physics step casts a sphere and a ray down from the ball, skipping layer 9; on a hit it
 * sets the upward speed to jumpHeight and plays the bounce sound, so the ball bounces by itself.
 * OnEnable finds the AdMobManager, GameManager and BounceEffect objects by name, so they must
 * exist when the ball is enabled. Entering a trigger with one of the death tags, or one named
 * ObjectDestroyer, calls GameOver on both managers.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{

    private float distToGround;
    public float jumpHeight;
    private GameManager GMScript;

    //Raycasting
    Vector3 origin;
    Vector3 direction;
    float sphereRadius = 0.24f;
    float maxDistance = 0.05f;
    float currentHitDistance;

    //admob
    private AdMobManager adMobManager;

    //SFX
    private AudioSource audioSource;

    void OnEnable()
    {
        adMobManager = GameObject.Find("AdMobManager").GetComponent<AdMobManager>();
        // Half the collider's height, so the ground ray reaches maxDistance past the ball's
        // bottom, e.g. 0.25 + 0.05 = 0.3.
        distToGround = GetComponent<Collider>().bounds.extents.y;
        GMScript = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioSource = GameObject.Find("BounceEffect").GetComponent<AudioSource>();
    }

    bool IsGrounded()
    {
        // Mask of every layer except layer 9, so objects on that layer never count as ground.
        int ignoreLayer = 1 << 9;
        ignoreLayer = ~ignoreLayer;
        return Physics.Raycast(transform.position, -Vector3.up, distToGround + maxDistance, ignoreLayer);
    }

    void FixedUpdate()
    {

        //Ball bounce physics
        origin = transform.position;
        direction = -Vector3.up;

        RaycastHit hit;
        int ignoreLayer = 1 << 9;
        ignoreLayer = ~ignoreLayer;
        if (Physics.SphereCast(origin, sphereRadius, direction, out hit, distToGround * maxDistance, ignoreLayer) || (IsGrounded()))
        {
            Vector3 temp = GetComponent<Rigidbody>().velocity;
            // Only the vertical speed is replaced, so sideways motion is kept and each contact
            // gives the same bounce height.
            temp.y = jumpHeight;
            GetComponent<Rigidbody>().velocity = temp;

            currentHitDistance = hit.distance;

            audioSource.Play();
        }
        else
        {
            currentHitDistance = maxDistance;
        }


    }

    void OnDrawGizmosSelected()
    {
        //Ball bounce physics
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(origin + direction * currentHitDistance, sphereRadius);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Dead" || col.gameObject.tag == "BladeDead" || col.gameObject.tag == "SawDead" || col.gameObject.tag == "NeedleDead" || col.gameObject.tag == "CutterDead" || col.gameObject.tag == "AxeDead")
        {
            Death();
        }
        else if (col.gameObject.name == "ObjectDestroyer")
        {
            Death();
        }

    }

    void Death()
    {
        GMScript.GameOver();
        adMobManager.GameOver();
    }

}
