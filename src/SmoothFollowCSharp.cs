using UnityEngine;

public class SmoothFollowCSharp : MonoBehaviour {

    public float damping = 10;

    Transform player;
    Vector3 offset;

    public void SetPlayer (Transform target)
    {
        // The camera keeps the offset it has to the bike when the bike is handed over.
        player = target;
        offset = transform.position - player.position;
    }

    void LateUpdate ()
    {
        transform.position = Vector3.Lerp(transform.position, player.position + offset, damping * Time.deltaTime);
    }
}
