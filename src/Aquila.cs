using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Aquila : MonoBehaviour
{
   public float speed = 3f;
    public bool Grounded = true;
    public float jumpHigh = 5f;
    public Rigidbody2D rb;
    public Animator anim;
    public bool isFlip = true;
    public bool isAttacking;
    public LayerMask wall;
    public LayerMask Ground;
    public Aquila player;
    public float fireRate = 1f;
    private float timeToFire;
    private float speedStore;

    public Transform wallGrabPoint;
    private bool canGrab;
    public float wallJumpTime = 0.2f;
    private bool isGrabbing;
    private float gravStore;
    private float wallJumpCounter;

    public bool isCrouch;
    public MusicEffect musicEffect;
    public Transform attackPoint;
    public LayerMask enemyLayers;
    public float attackRange = 0.5f;
    public float attack = 3f;

    public AudioClip hit;

    public float health;
    public float damage;

    public bool isDead;
    public bool isHurt;

    public bool hasB; //has boomerang

    public GameObject boomerang;
    public Transform boomer;

    public Boomerang boomerangScript;


    // Start is called before the first frame update
    void Start()
    {
        Grounded = true;
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        // Stored so gravity can be restored after a wall grab sets it to zero.
        gravStore = rb.gravityScale;
        // Stored so a crouch, which sets speed to zero, can restore the inspector value.
        speedStore = speed;
        player = gameObject.GetComponent<Aquila>();
        musicEffect.LevelSong();
        // The hit clip is only played on enemy contact, not when the object loads.
        GetComponent<AudioSource>().playOnAwake = false;
        GetComponent<AudioSource>().clip = hit;
        hasB = false; //does not have boomerang
    }



    void Update()
    {

      // While the wall-jump counter runs, all input is ignored so the push off the wall is not
      // overwritten by horizontal input; a dead hero takes no input at all.
      if(wallJumpCounter <= 0 && !isDead)
      {
        float x = Input.GetAxis("Horizontal");
        rb.velocity = new Vector2(x * speed, rb.velocity.y);
        anim.SetFloat("Speed", Mathf.Abs(Input.GetAxis("Horizontal")));

        if (Input.GetKeyDown(KeyCode.Space) && Grounded == true)
        {
            Jump();
            
        }

        // Facing is only changed on nonzero input, so releasing the keys keeps the last facing.
        if (Input.GetAxis("Horizontal") > 0)
        {

            transform.localScale = new Vector3 (1, 1, 1);
            isFlip = true;
        }
        else if (Input.GetAxis("Horizontal") < 0)
        {

            transform.localScale = new Vector3(-1, 1, 1);
            isFlip = false;

        }

        // The grab probe checks the Ground layer, not the wall mask.
        canGrab = Physics2D.OverlapCircle(wallGrabPoint.position, 0.2f, Ground);

        // Reset every frame; a grab holds only while the player keeps pushing into the wall.
        isGrabbing = false;

        if(canGrab && !Grounded)
        {
            // Grabbing needs the hero to face the wall and hold the direction toward it.
            if(transform.localScale.x == 1 && Input.GetAxisRaw("Horizontal") > 0f || transform.localScale.x == -1 && Input.GetAxisRaw("Horizontal") < 0f)
            {
                isGrabbing = true;
            }
        }

        if(isGrabbing)
         { 
             // Zero gravity and velocity pin the hero to the wall.
             rb.gravityScale = 0f;
             rb.velocity = Vector2.zero;

             if(Input.GetKeyDown(KeyCode.Space))
             {
                 // Starts the lockout, e.g. 0.2 s of no steering after the jump.
                 wallJumpCounter = wallJumpTime;
                 // Jumps away from the wall by inverting the held direction.
                 rb.velocity = new Vector2(-Input.GetAxisRaw("Horizontal") * speed, jumpHigh);
                 rb.gravityScale = gravStore;
                 isGrabbing = false;
             }
         } else 
         {
             rb.gravityScale = gravStore;
         } 



        if(Grounded == true && Input.GetKeyDown(KeyCode.Z))  //attack
        {
            Attack();


        } else
        {
            // Cleared on any frame without a new grounded attack, so the Attack bool lasts one
            // frame.
            isAttacking = false; //stop attack animation

        }

        if(Grounded == true && Input.GetKey(KeyCode.DownArrow)) //crouch
        {
              player.isCrouch = true;
              // Zeroing speed stops movement while crouched; any frame without a crouch restores it.
              speed = 0f; 
        }
        else 
        {
            player.isCrouch = false;
            speed = speedStore;
        }


        // A crouch also counts as grounded, so this fires in the same frame as Attack.
        if(Input.GetKeyDown(KeyCode.Z) && isCrouch == true) //crouch attack
        {
            CrouchAttack();
        }

        if(Input.GetKeyDown(KeyCode.Z) && Grounded ==false) //jump attack
        {
            JumpAttack();
        }

        if(health<=0)
        {
            Death();
        }

        // Needs the boomerang pickup and the fire-rate cooldown, e.g. fireRate 1 allows one throw
        // per second.
        if(Input.GetKeyDown(KeyCode.X) && hasB == true && timeToFire < Time.time) //shoot boomerang
        {
          // Rotates the projectile 180 degrees when facing left, since Boomerang moves along its
          // right axis.
          float angle = (isFlip) ? 0f :180f;
            Instantiate(boomerang, boomer.position, Quaternion.Euler (new Vector3(0,0, angle)));
            timeToFire = Time.time + fireRate;
        }
         
        }

         else
         {
           // Counts down the wall-jump lockout; normal control returns at zero or below.
           wallJumpCounter -= Time.deltaTime; 
         }


        // Animator flags are pushed every frame, including during the lockout.
        anim.SetBool("Grounded", Grounded); //jump animation
        anim.SetBool("IsGrab", isGrabbing); //grab animation
        anim.SetBool("IsCrouch", isCrouch); //crouch animation
        anim.SetBool("Attack", isAttacking); //attack
        anim.SetBool("IsDead", isDead); //death animation
        anim.SetBool("IsHurt", isHurt);
    }


    void Jump()
    {
        player.Grounded = false;
        rb.velocity = new Vector2(rb.velocity.x, jumpHigh);

    }

    void Attack() //attack
    {
        anim.SetTrigger("Attack");

        isAttacking = true;

        Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, enemyLayers);

        // Each collider on enemyLayers must carry an Enemy component, or GetComponent returns null
        // here.
        foreach(Collider2D enemy in hitEnemies)
        {
            enemy.GetComponent<Enemy>().TakeDamage(attack);
            Debug.Log("We hit an enemy");
        }

    }

     void OnCollisionEnter2D(Collision2D other)
    {
        // Only the floor sets Grounded; touching anything else leaves it as it was.
        if(other.gameObject.tag == "Floor") //if on the ground
        {
            Grounded = true;
        }

        // Every enemy contact costs one health and plays the hit sound.
        if(other.gameObject.tag == "Enemy") //if touching enemy -> health goes down
        {
            health -= 1;
            GetComponent<AudioSource>().Play(); //sound plays

            isHurt = true; //animation plays

            StartCoroutine(player.Knockback(0.1f,0.5f, other.gameObject.transform.position - player.transform.position)); //knockback

        }
        else
        {
            isHurt = false;
        }

        if(other.gameObject.tag == "Boomerang")
        {
          hasB = true; //activates boomerang when first colliding with the boomerang
        }

    }
    
    /// <summary>
    /// Stay fires per contact; only a floor contact sets Grounded, others leave it.
    /// </summary>
    void OnCollisionStay2D(Collision2D other)
    {
        if(other.gameObject.tag == "Floor")
        {
            Grounded = true;
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        // Leaving any collider, not just the floor, clears Grounded.
        Grounded = false;  //not on the ground
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Fall") //fall in cliffs -> death
        {
            musicEffect.DeathSong();
            // The hero is destroyed outright, skipping the Death animation.
            Destroy(gameObject);
        }
    }

    void CrouchAttack()
    {
        anim.SetTrigger("CA");
    }

    void JumpAttack()
    {
        if (attackPoint == null)
        {
            return;
        }

        anim.SetTrigger("JA");
    }

    public void TakeDamage()
    {

    }

    void Death()
    {
        isDead = true;
        musicEffect.DeathSong();

        // Freezes position but leaves rotation as set.
        rb.constraints = RigidbodyConstraints2D.FreezePosition; //cant move
    }


   

     public IEnumerator Knockback(float knockDur, float knockbackPwr, Vector3 knockbackDir) //enemy pushback
    {
        float timer = 0;

        while(knockDur >timer)
        {
            timer += Time.deltaTime;
            // knockbackDir points at the enemy, so x pushes away from it.
            rb.AddForce(new Vector3(knockbackDir.x * -100, knockbackDir.y * knockbackPwr, transform.position.z));
            yield return 0;
        }

    }

}
