public class rotate : UnityEngine.MonoBehaviour {
    public rotate() {
    }
    private void Start() {
        // Started by name so StopCoroutine("des") can match it.
        base.StartCoroutine("des");
    }
    private void Update() {
        // One degree per frame, so 60 fps gives 60 degrees per second.
        base.transform.Rotate(0f, 1f, 0f);
    }
    private System.Collections.IEnumerator des() {
        yield return new UnityEngine.WaitForSeconds(5f);
        UnityEngine.Object.Destroy(base.gameObject);
        base.StopCoroutine("des");
    }
}
