// Stands in for the SmoothFollow camera asset (own code written from the game's calls): while enabled, keeps the
// camera behind and above its target, the player's tank when none is set, looking at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float height = 5f;

    void LateUpdate()
    {
        if (!target) target = GameObject.FindGameObjectWithTag("Player").transform;
        transform.position = target.position - target.rotation * Vector3.forward * distance + new Vector3(0, height, 0);
        transform.LookAt(target);
    }
}
