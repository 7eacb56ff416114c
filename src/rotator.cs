using UnityEngine;

public class rotator : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Small random per-frame angles make a slow, uneven tumble that depends on the frame rate.
        transform.Rotate(Random.Range(0.003f,0.006f), Random.Range(0.003f,0.006f), Random.Range(0.003f, 0.006f), Space.Self);
    }
}
