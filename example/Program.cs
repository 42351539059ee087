// The start: builds the level, then plays it from standard input. Each line holds an optional count of
// frames and the names of the keys held in them; one line of state is printed after each.
using System;
using System.Linq;
using UnityEngine;

var level = Level.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
    int frames = 1;
    if (words.Count > 0 && int.TryParse(words[0], out int count))
    {
        frames = count;
        words.RemoveAt(0);
    }
    string wrong = words.FirstOrDefault(word => !Enum.IsDefined(typeof(KeyCode), word));
    if (wrong != null)
    {
        Console.WriteLine($"not a key: {wrong}; line skipped");
        continue;
    }
    Level.Play(frames, words.Select(Enum.Parse<KeyCode>).ToArray());
    Console.WriteLine(State());
}

string State()
{
    var hero = level.hero;
    var anim = hero.GetComponent<Animator>();
    string heroState = hero ? $"hero {hero.transform.position} Grounded {hero.Grounded} health {hero.health} hasB {hero.hasB} IsGrab {anim.GetBool("IsGrab")} IsCrouch {anim.GetBool("IsCrouch")} IsHurt {anim.GetBool("IsHurt")} IsDead {anim.GetBool("IsDead")}" : "hero gone";
    string enemyState = level.enemy ? $"enemy {level.enemy.transform.position} health {level.enemy.health}" : "enemy gone";
    string song = level.music.levMusic.isPlaying ? "level" : level.music.death.isPlaying ? "death" : "none";
    return $"t {Time.time:F2} | {heroState} | {enemyState} | boomerangs {UnityEngine.Object.FindObjectsOfType<Boomerang>().Length} explosions {UnityEngine.Object.FindObjectsOfType<Explosion>().Length} | song {song} | camera {level.camera.position}";
}
