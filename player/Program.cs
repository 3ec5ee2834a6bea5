// The start: registers the two scenes, starts in TitleScene and runs the stand-in engine's frame
// loop on commands typed one a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string Help = "commands: start | press X Y | move X Y | release | frames N | show | quit";

    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("TitleScene");
        Console.WriteLine("scene TitleScene; " + Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "quit") break;
            if (!Run(w)) Console.WriteLine(Help);
        }
    }

    static bool Run(string[] w)
    {
        float x = 0f, y = 0f;
        bool point = w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                     && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
        switch (w[0])
        {
            case "start" when w.Length == 1:
                // スタートボタンのonClickと同じ
                TitleManager title = GameObject.Find("TitleManager")?.GetComponent<TitleManager>();
                if (title == null) { Console.WriteLine("no start button in " + Engine.SceneName); return true; }
                title.PushStartButton();
                Engine.Step();
                Console.WriteLine("scene " + Engine.SceneName);
                return true;
            case "press" when point:
                Engine.MouseDown(x, y);
                return true;
            case "move" when point:
                Engine.MouseMove(x, y);
                return true;
            case "release" when w.Length == 1:
                Engine.MouseUp();
                return true;
            case "frames" when w.Length == 2 && int.TryParse(w[1], out int n) && n >= 0:
                Engine.Step(n);
                return true;
            case "show" when w.Length == 1:
                Show();
                return true;
        }
        return false;
    }

    static void Show()
    {
        Console.WriteLine($"scene {Engine.SceneName}, frame {Engine.Frame}, time {UnityEngine.Time.time:0.00} s");
        foreach (GameObject go in Engine.Objects.Where(g => g.activeSelf))
        {
            Text text = go.GetComponent<Text>();
            if (text != null) Console.WriteLine($"  text {go.name}: {text.text}");
        }
        Camera cam = Camera.main;
        foreach (GameObject go in Engine.Objects.Where(g => g.activeSelf))
        {
            Vector3 p = cam.WorldToScreenPoint(go.transform.position);
            Console.WriteLine($"  {go.name} [{go.tag}] ({Math.Round(p.x)}, {Math.Round(p.y)})");
        }
    }
}
