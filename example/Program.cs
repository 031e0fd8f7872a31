// The start: the host loads the saved PlayerPrefs and the scene, hands the ad stand-in its icon,
// then runs the player's commands from standard input, one a line, printing the screen after each.
using System;
using System.IO;
using BelviNia.TJAndroid.Ads;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        PlayerPrefs.FilePath = Path.Combine(Directory.GetCurrentDirectory(), "game.prefs");
        PlayerPrefs.Load();
        GameScene.Load();
        TJMain.Instance.SetIcon(new Sprite("promo_icon"), "https://promo.example/app");
        Host.Wait(1);
        Console.Write(Host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            var error = Host.Run(line);
            if (error != null)
            {
                Console.WriteLine(error);
            }
            Console.Write(Host.Screen());
        }
        PlayerPrefs.Save();
    }
}
