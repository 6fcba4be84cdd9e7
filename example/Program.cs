// The host: plays Unity's part for the game's scripts. It starts the Menu scene, then reads commands from standard
// input, one a line: send OBJECT METHOD [ARG], type OBJECT TEXT, wait SECONDS, load SCENE, show OBJECT.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Splitting into at most three words keeps everything after the second space together, so "type
/// promoText hello there" gives the Text "hello there"; a line with fewer than two words is
/// skipped.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 3);
            if (words.Length < 2) continue;
            // Find only sees scene objects that are active in the hierarchy, so send and type
            // report an inactive object or a prefab as missing.
            GameObject target = GameObject.Find(words[1]);
            switch (words[0])
            {
                case "send":
                    string[] call = words.Length > 2 ? words[2].Split(' ', 2) : new[] { "" };
                    // A numeric argument is passed as an int, any other text as a string, and no
                    // argument as null; for example, "send SoundManager startBackGoundMusic 2"
                    // hands the method 2.
                    object arg = call.Length < 2 ? null : int.TryParse(call[1], out int number) ? number : (object)call[1];
                    if (target) target.SendMessage(call[0], arg); else Console.WriteLine("No active object " + words[1]);
                    break;
                case "type":
                    if (target) target.GetComponent<Text>().text = words.Length > 2 ? words[2] : ""; else Console.WriteLine("No active object " + words[1]);
                    break;
                case "wait":
                    // The invariant culture makes "wait 1.5" parse the same in any locale; Run
                    // turns it into 45 frames of a thirtieth of a second each.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "load":
                    Engine.Load(words[1]);
                    break;
                case "show":
                    // Unlike send and type, this scans the scene list itself, so inactive objects
                    // are shown too, and each object with that name gets its own line.
                    Engine.objects.FindAll(g => g.name == words[1]).ForEach(g => Console.WriteLine(Describe(g)));
                    break;
                default:
                    Console.WriteLine("Commands: send OBJECT METHOD [ARG], type OBJECT TEXT, wait SECONDS, load SCENE, show OBJECT");
                    break;
            }
        }
    }

    /// <summary>
    /// Only the parts whose components exist on the object are appended.
    /// </summary>
    static string Describe(GameObject g)
    {
        string s = g.name + ": active " + g.activeSelf + ", position " + g.transform.localPosition + ", scale " + g.transform.localScale
            + ", rotation " + g.transform.localEulerAngles;
        Text text = g.GetComponent<Text>();
        if (text) s += ", text \"" + text.text + "\"" + (text.enabled ? "" : " (hidden)");
        Image image = g.GetComponent<Image>();
        if (image) s += ", image " + image.color + " sprite " + (image.sprite ? image.sprite.name : "none") + " fill " + image.fillAmount;
        AudioSource audio = g.GetComponent<AudioSource>();
        if (audio) s += ", audio " + (audio.clip ? audio.clip.name : "none") + (audio.isPlaying ? " playing" : " stopped")
            + (audio.mute ? " muted" : "") + ", last one-shot " + (audio.lastOneShot ? audio.lastOneShot.name : "none");
        return s;
    }
}
