/*
 * Spins the object one degree about Y per frame, destroying it five seconds after Start.
 */
using System.Collections;
using UnityEngine;

public class rotate : MonoBehaviour {
    private void Start() {
        StartCoroutine("des");
    }
    private void Update() {
        // Rotation is per frame, so spin speed follows frame rate.
        transform.Rotate(0f, 1f, 0f);
    }
    private IEnumerator des() {
        yield return new WaitForSeconds(5f);
        Destroy(gameObject);
        StopCoroutine("des");
    }
}
