using UnityEngine;

/// <summary>
/// Adds speed-based downward force to the player car and fails the level if it touches water.
/// </summary>
public class PlayerTriggerController : MonoBehaviour {
    // The amount of friction to apply to the vehicle.
    private Rigidbody rigid;
    private float speed;
    public float force;
    // Use this for initialization
    void Start()
    {
        rigid = GetComponent<Rigidbody>();

    }

    /// <summary>
    /// Same downward force as the enemy cars, using its own force value.
    /// </summary>
    void FixedUpdate()
    {
        // Get the speed of the vehicle
        speed = rigid.velocity.magnitude;
        // applay fricition
        rigid.AddForce(Vector3.up * (Mathf.Abs(speed) * -force) * Time.deltaTime, ForceMode.Acceleration);


    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Water")
        {
            GameManager.instance.LevelFailed();
            Destroy(gameObject, 1.0f);

        }
    }
}
