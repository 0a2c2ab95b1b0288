// The start: does the engine player's part on the engine stand-in. It registers the scenes, loads
// startMenu and turns the lines it reads into touches, keys and frames:
//   touch X Y SECONDS   a finger held at pixel (X, Y) from the bottom left
//   key escape          the back button, for one frame
//   wait SECONDS        frames with no input
//   signin yes|no       what the player answers the next sign-in
//   show                the scene, its texts, what was drawn and its objects
using System;
using System.Globalization;
using GooglePlayGames;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("startMenu");
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0)
                continue;
            if (word[0] == "touch" && word.Length == 4)
                Engine.Hold(Number(word[1]), Number(word[2]), Number(word[3]));
            else if (word[0] == "key" && word.Length == 2)
                Engine.Step(null, Enum.Parse<KeyCode>(word[1], true));
            else if (word[0] == "wait" && word.Length == 2)
                Engine.Wait(Number(word[1]));
            else if (word[0] == "signin" && word.Length == 2)
                PlayGamesPlatform.Instance.nextAnswer = word[1] == "yes";
            else if (word[0] == "show")
                Show();
            else
                Console.WriteLine("? touch X Y SECONDS | key escape | wait SECONDS | signin yes|no | show");
        }
        if (Engine.quit)
            Console.WriteLine("Application quit");
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (GameObject obj in Engine.scene)
            if (obj.GetComponent<GUIText>() != null)
                Console.WriteLine("  text " + obj.GetComponent<GUIText>().text);
        foreach (string drawn in Engine.drawn)
            Console.WriteLine("  " + drawn);
        foreach (GameObject obj in Engine.scene)
            Console.WriteLine("  object " + obj.name + " [" + obj.tag + "] " + obj.transform.position);
    }
}
