using UnityEngine;

public class MusicEffect : MonoBehaviour
{
    public AudioSource levMusic;

    public AudioSource death;

    public bool levSong = true;

   public bool dSong = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LevelSong()
    {
        levSong = true;
        dSong = false;
        levMusic.Play(); //play level song
    }

    public void DeathSong()
    {

        // levSong is only cleared when the level song was actually playing.
        if(levMusic.isPlaying) //if level song is still playing
        {
         levSong = false;
        }
        levMusic.Stop(); //stop first song

        // dSong stops the death song restarting even when repeated calls come in each frame.
        if(!death.isPlaying && !dSong) //if the death song is not playing and false
        {
            death.Play(); //play death song
            // Stays true until LevelSong runs again.
            dSong = true;
        }
        
    }
}
