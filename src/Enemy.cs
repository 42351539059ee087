using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float speed;
    public Rigidbody2D rb;
    public float dirX;
    public SpriteRenderer sprite;
    public Animator anim;

    public float health = 3f;
    public GameObject expl;

    public Transform pref;
    public AudioClip hit;

    public float damage;

    public Aquila player;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        GetComponent<AudioSource>().playOnAwake = false;
        GetComponent<AudioSource>().clip = hit;
       
    }

    // Update is called once per frame
    void Update()
    {
      // dirX sets direction and its size scales speed; zero leaves the enemy still.
      rb.velocity = new Vector2(dirX*speed, rb.velocity.y); //enemy move translation

      // At zero the last flip is kept.
      if(dirX<0) //flip sprite
       {
        sprite.flipX = true;
       } else if (dirX>0)
       {
        sprite.flipX = false;
       }

       if (health<=0)
       {
        // Destroy takes effect at the end of the frame, so the explosion below still spawns from
        // pref.
        Destroy(gameObject);
        Instantiate(expl, pref.position, pref.rotation); //explosion when enemy dies
       }


    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Touching the hero also turns the enemy around, which parts them after a hit.
        if (other.gameObject.tag == "EnemyWall" || other.gameObject.tag == "Wall" || other.gameObject.tag == "Player")
        {
            dirX *= -1f; //turn if enemy collides with walls or player
        }

        if (other.gameObject.tag == "Boomerang")
        {
            // A boomerang hit equals the default health of 3.
            TakeDamage(3); //enemy takes 3 damage
        }
    }


    public void TakeDamage(float damage)
    {
        health -= damage; //avatar attack damages enemy
        GetComponent<AudioSource>().Play();
    }
}
