/*
 * Moves a projectile along the x axis and, when its trigger touches a collider whose tag is listed
 * in tagsToCheck, damages or removes it. FixedUpdate sets the velocity on each physics step until
 * a matched hit sets collided, which stops both movement and further hit handling. Enemy and
 * player hits call Attack on the target's DealDamage component. Every matched hit schedules the
 * projectile's destruction.
 */
using UnityEngine;
using System.Collections;

public class SimpleBulletOrMissile : MonoBehaviour {
    public float speed = 20.0f;
    public int direction = 1;
    public int healthDecreaseAmount = 1;
    public string[] tagsToCheck;
    ButtonInput buttonInput;
    bool collided;
    GameObject hitObject;
    Rigidbody rigidBody;
    public float destroyTime; 

    void Awake(){
    }

	// Use this for initialization
	void Start () {

        rigidBody = GetComponent<Rigidbody>();

	}
	
	// Destroy the projectile after destroyTime seconds
	void Update () {

        Destroy(gameObject, destroyTime);
        if (collided) {
            return;
        }
	
	}


    void FixedUpdate() {

        if (collided) {
            return;
        }
        // Overwrites the velocity on every physics step, so with direction -1 and speed 20 the
        // projectile travels at -20 units per second along x, with zero y and z velocity.
        transform.GetComponent<Rigidbody>().velocity = new Vector3(direction * speed, 0, 0);

    }




    void OnTriggerEnter(Collider other)
    {
        Debug.Log("bvfbgfbfg");
        

        // An empty tagsToCheck means no trigger is handled. The collided check ignores later
        // triggers that arrive before destruction.
        if (tagsToCheck.Length > 0 && ! collided) {
            foreach (string tagToCheck in tagsToCheck) {

                Debug.Log("other.tag : " + other.tag + "  tag : " + tagToCheck);

                if (other.tag == tagToCheck)
                {
                    collided = true;

                    hitObject = other.gameObject;
                    if (hitObject.transform) {


                        if (hitObject.transform.tag == "Enemy")
                        {
                            hitObject.GetComponent<DealDamage>().Attack(hitObject, healthDecreaseAmount, 0f, 0f);
                            Debug.Log("Enemy hit");
                            rigidBody.velocity = Vector3.zero;
                            Destroy(gameObject);
                        }
                        else if (hitObject.transform.tag != Tags.player
                            && (hitObject.gameObject.transform.parent == null || hitObject.gameObject.transform.parent.tag != Tags.player)
                            && hitObject.transform != null && hitObject.transform.tag != "AttackBounds" && hitObject.transform.tag != "SightBounds")
                        {
                            // Reached for objects that are not the player, have no player-tagged
                            // parent, and are not AttackBounds or SightBounds.
                            rigidBody.velocity = Vector3.zero;
                            Destroy(gameObject);
                            Debug.Log("envi object");
                        }
                        if (hitObject.transform.tag == Tags.player)
                        {
                            hitObject.GetComponent<DealDamage>().Attack(hitObject, healthDecreaseAmount, 0f, 0f);
                            Debug.Log("player hit");
                        }
                    }

                    // Player hits and bound-tag hits reach here too, so the projectile is gone
                    // 0.05 seconds after any matched tag.
                    Destroy(gameObject, 0.05f);
                    break;
                }

            }
        }
    }



    IEnumerator destroyCurrentObject(float waitTime) {

        // Waits waitTime seconds before stopping the projectile and destroying it.
        yield return new WaitForSeconds(waitTime);
        rigidBody.velocity = Vector3.zero;
        Destroy(gameObject);
    }


}
