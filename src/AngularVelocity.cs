using UnityEngine;

/// <summary>
/// Spins the object about its local Y axis at 10 degrees per second of game time.
/// </summary>
public class AngularVelocity : MonoBehaviour
{
    // Update is called once per frame

    float rot = 0;
    void Update()
    {
        rot += Time.deltaTime;
        transform.localRotation = Quaternion.Euler(0, 10f * rot, 0);

    }
}
