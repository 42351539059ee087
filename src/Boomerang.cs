/*
 * Moves a spawned boomerang straight along its rotated right axis every physics step, and destroys
 * it when its seconds run out or on its first collision.
 */
using UnityEngine;

public class Boomerang : MonoBehaviour
{
        public float speed = 5f;
        public Rigidbody2D rb;
        public float sec = 4f;
        public GameObject spawnedObject;
        public Aquila player;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>(); //boomerang movement
    }

    void FixedUpdate()
    {
        // Set again each step, so gravity or knocks never bend the path.
        rb.velocity = transform.right * speed; //boomerang translations

        sec -= Time.deltaTime;
        if(sec <= 0)
        {
            Destroy(gameObject);
        }

       
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        Destroy(gameObject);
    }
}
