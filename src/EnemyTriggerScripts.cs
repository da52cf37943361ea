using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Sits on each criminal car. It counts player hits, captures the car once its target is reached
/// and reports the result to GameManager.
/// </summary>
public class EnemyTriggerScripts : MonoBehaviour {


    // declare variable

    public int hitCount;
    private int totalHits;
    /// <summary>
    /// Makes the capture branch run only once per car, so GameManager.HitCars counts each wrecked
    /// car a single time even if the player keeps hitting it.
    /// </summary>
    private bool isCaptured;
    public Text  hitText;
    public ParticleSystem partilces;

    // The amount of friction to apply to the vehicle.
    private float speed;
    public float force;
    private Rigidbody rigid;
    // Use this for initialization
    void Start () {
        // Levels 1 to 5 take the target from the inspector table. Later levels pick 2, 3 or 4
        // hits, because Random.Range with ints excludes the upper bound.
        if (LevelSelcectionScript.selectedLevelNumber <=5) {
            // needed to hit count
            hitCount = GameManager.instance.levelHits[LevelSelcectionScript.selectedLevelNumber - 1];
        }
        else {
            // only needed for car numbers from level 6 to 10
            hitCount = Random.Range(2, 5);
        }
        // intialize  text
        hitText.text = "Hits:  " + totalHits + " / " + hitCount;
        isCaptured = false;
        rigid = GetComponent<Rigidbody>();
        
	}
    
     
    // CHck the player car collide with Enamy Car
    void OnCollisionEnter(Collision other)
    { if (other.gameObject.tag == "Player")
        {
            // increment and set hit text;
            totalHits++;
            hitText.text = "Hits:  " + totalHits + " / " + hitCount;
            if (LevelSelcectionScript.selectedLevelNumber <=5 )
            {
                // Only hit levels mirror this car's count on the shared HUD. In levels 6 to 10
                // that text shows cars destroyed instead.
                GameManager.instance.hitText.text = "Hits:  " + totalHits + " / " + hitCount; 
            }
            // check level hit number equal destroy count
            if (totalHits == hitCount && LevelSelcectionScript.selectedLevelNumber >5 && !isCaptured)
            {
                // Play particle system
                partilces.Play();
                // player under car and play effect and disable all 
                isCaptured = true;
                // Stops the car's driving and AI. The hidden children are chosen by index, so
                // their order in the prefab matters.
                GetComponent<RCC_CarControllerV3>().enabled = false;
                GetComponent<RCC_AICarController>().enabled = false;
                transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(2).gameObject.SetActive(false);
                // level complete
                GameManager.instance.HitCars();
            }
            else if(totalHits == GameManager.instance.levelHits[LevelSelcectionScript.selectedLevelNumber - 1]&& LevelSelcectionScript.selectedLevelNumber <= 5)
            {
                // player under car and play effect and disable all 
             partilces.Play();
                isCaptured= true;
                GetComponent<RCC_CarControllerV3>().enabled = false;
                GetComponent<RCC_AICarController>().enabled = false;
                // The camera starts following this car, so the player sees the lift and effect on
                // capture.
                FindObjectOfType<RCC_Camera>().playerCar = transform;
                rigid.AddForce(Vector3.up * 1000 * Time.deltaTime, ForceMode.Impulse);
                // level comoplete
                StartCoroutine(GameManager.instance.wait());
            }
        }
        
    }
    void FixedUpdate()
    {
        // Downward force grows with speed. For example, speed 20, force 5 and deltaTime 0.02 give
        // an acceleration of 2 pointing down.
        speed = rigid.velocity.magnitude;
        // applay fricition
        rigid.AddForce(Vector3.up * (Mathf.Abs(speed) * -force) * Time.deltaTime, ForceMode.Acceleration);


    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Water")
        {
            
            // An enemy car reaching water ends the level as failed.
            GameManager.instance.LevelFailed();

            Destroy(gameObject, 1.0f);

        }
    }
}
