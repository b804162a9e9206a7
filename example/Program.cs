using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds the named scene, runs one frame for each line of held keys read from
// standard input ("D Space", an empty line for none, "*N" at the end repeats a line N times),
// prints what the game logs, then each active object.
Scenes.Register();
Engine.Load(args.Length > 0 ? args[0] : "MainMenu");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
    int frames = 1;
    if (words.Count > 0 && words[^1].StartsWith("*"))
    {
        frames = int.Parse(words[^1].Substring(1));
        words.RemoveAt(words.Count - 1);
    }
    var keys = words.Select(Enum.Parse<KeyCode>).ToArray();
    for (int i = 0; i < frames && !Engine.quit; i++)
        Engine.Step(keys);
}
if (Engine.quit)
{
    Console.WriteLine("Application quit");
    return;
}
foreach (var go in Engine.scene.Where(g => g.activeInHierarchy))
{
    var parts = new List<string> { go.name, go.transform.position.ToString() };
    if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
        parts.Add("color " + sprite.color);
    if (go.GetComponent<Image>() is Image image)
        parts.Add("color " + image.color);
    if (go.GetComponent<Animator>() is Animator animator)
        parts.Add($"state {animator.State} triggers [{string.Join(", ", animator.triggers)}]");
    foreach (var audio in go.GetComponents<AudioSource>())
        parts.Add($"clip {audio.clip?.name} volume {audio.volume:0.00} mute {audio.mute}");
    Console.WriteLine(string.Join("  ", parts));
}
