using UnityEngine;

public class MovingListener : MonoBehaviour
{
    float speed = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
        // The sign flips once past either bound, so the listener glides between about z = -40 and
        // 40; a start outside that range could make it flip every frame.
        if(transform.position.z > 40 || transform.position.z < -40)
        {
            speed *= -1;
        }
    }
}
