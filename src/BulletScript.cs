/*
 * Moves a projectile along the world x axis each physics step and switches it off on a hit or 0.8
 * seconds after it is enabled. OnEnable starts the lifetime timer, and FixedUpdate drives the
 * velocity from direction and speed. OnTriggerEnter damages a player-tagged collider, or its
 * player-tagged parent, through DealDamage. DestroyCurrentObj deactivates rather than destroys,
 * clearing collided and the timer so the object can be enabled again.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    public float speed=20f;
    public float animSpeed = 1f;
    public string[] tagsToCheck;

    /// <summary>
    /// Sign of the x velocity: 1 moves toward +x, -1 toward -x.
    /// </summary>
    private float direction = 1;
    public int healthAffect = 1;

    private ButtonInput buttonInput;
    private bool collided;
    private GameObject hitObject;
    private Rigidbody rigidBody;

    void Start()
    {
        rigidBody = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if (collided)
            return;

        transform.GetComponent<Rigidbody>().velocity = new Vector3(direction * speed, 0f, 0f);
        Debug.Log("direction : " + direction);


    }


    /// <summary>
    /// The value multiplies speed directly, so 2 would double it.
    /// </summary>
    public void SetFireDirection(int dir)
    {
        direction = dir;
    }

    void OnTriggerEnter(Collider other)
    {
        if (collided)
            return;

        // Colliders on layers in Tags.shootingLayer are ignored; for layer 8, 1 << 8 is 256, and a
        // mask containing 256 gives a nonzero result.
        if ((1 << other.gameObject.layer & Tags.shootingLayer) == 0)
        {
            if ((other.tag == Tags.player || (other.gameObject.transform.parent != null && other.gameObject.transform.parent.tag == Tags.player)))
            {
                if (other.gameObject.tag == Tags.player)
                {
                    other.gameObject.GetComponent<DealDamage>().Attack(other.gameObject, healthAffect, 0f, 0f);
                    Debug.Log("player collision");
                }
                else if (other.gameObject.transform.parent != null && other.gameObject.transform.parent.tag == Tags.player)
                {
                    GameObject go = other.gameObject.transform.parent.gameObject;
                    go.GetComponent<DealDamage>().Attack(go, healthAffect, 0f, 0f);
                    Debug.Log("player collision");
                }

                collided = true;

                Debug.Log("collision GameObject : " + other.gameObject.name);

                destroyCurrentObject(0f);
            }
            //Otherwise, destory the bullet
            else if (other.gameObject != null && other.gameObject.tag != "Enemy" && other.gameObject.tag != "PlayerBullet2" && other.gameObject.tag != "SightBounds"
                && other.gameObject.tag != "AttackBounds")
            {
                destroyCurrentObject(0f);
                Debug.Log("collision GameObject : " + other.gameObject.name);
            }
            Debug.Log("other.gameObject : " + other.gameObject.name);
        }
    }

    public void destroyCurrentObject(float waitTime)
    {

        DestroyCurrentObj();
    }

    void OnDisable()
    {

    }

    void OnEnable()
    {
        // The string must match the method name exactly for Invoke to find it.
        Invoke("DestroyCurrentObj", 0.8f);
    }
    public void DestroyCurrentObj()
    {
        collided = false;
        // Cancels the pending lifetime call so it cannot fire after the next enable.
        CancelInvoke();
        gameObject.SetActive(false);
    }
}
