using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    
    private Transform player; //player reference

    // Start is called before the first frame update
    void Start()
    {
        // Needs exactly one object tagged Player at start; the transform is cached.
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        // The hero is destroyed when it falls; the camera then stays where it was.
        if (!player)
        {
            return;
        }

        Vector3 temp = transform.position; //camera follow the player

        temp.x = player.position.x;
        temp.y = player.position.y;

        // Only x and y follow the player; z is kept so the camera stays in front of the scene.
        transform.position = temp;
    }
}
