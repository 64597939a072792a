// The start: plays Unity's part. It builds the scene and runs its frames, writes the screen as
// text after each command, and reads typed commands in place of the pointer and keyboard.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

GameScene.Build();
ScenePlayer.Step(0);
Console.Write(ScenePlayer.Render());
Console.Write("> ");
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    try
    {
        Run(line.Trim().Split(' ', 3));
    }
    catch (Exception e)
    {
        // As Unity's console would, the error is shown and the game goes on.
        Console.Error.WriteLine(e);
    }
    Console.Write(ScenePlayer.Render());
    Console.Write("> ");
}

// click N, type N TEXT, wait SECONDS; N is a number that the screen shows in brackets.
static void Run(string[] words)
{
    if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
    {
        ScenePlayer.Step(seconds);
        return;
    }
    if ((words[0] == "click" || words[0] == "type") && words.Length >= 2)
    {
        if (!int.TryParse(words[1], out int number) || number < 1 || number > ScenePlayer.Targets.Count)
        {
            Console.WriteLine("No [" + words[1] + "] on the screen.");
        }
        else if (words[0] == "click")
        {
            ScenePlayer.Click(ScenePlayer.Targets[number - 1]);
            ScenePlayer.Step(0);
        }
        else if (!ScenePlayer.Type(ScenePlayer.Targets[number - 1].GetComponent<InputField>(), words.Length == 3 ? words[2] : ""))
        {
            Console.WriteLine("[" + number + "] takes no text.");
        }
        else
        {
            ScenePlayer.Step(0);
        }
        return;
    }
    Console.WriteLine("Commands: click N, type N TEXT, wait SECONDS, quit.");
}
