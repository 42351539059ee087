using UnityEngine;

public class Explosion : MonoBehaviour
{
    public float sec;
    public AudioClip exp;
    // Start is called before the first frame update
    void Awake()
    {
        // The clip is set and played by hand here.
        GetComponent<AudioSource>().playOnAwake = true;
        GetComponent<AudioSource>().clip = exp;
        GetComponent<AudioSource>().Play();

    
        
    }

    // Update is called once per frame
    void Update()
    {
        // Lifetime counts down from the inspector value; zero or less removes it on the first
        // frame.
        sec -= Time.deltaTime;
        if(sec <= 0)
        {
            Destroy(gameObject);
        }
    
    }

}
