/*
 * Runs the game as a console program where each input line is one command: advance frames with
 * keys held, call a method on a named object, set a slider or a text, or print the scene, the
 * player position and every text. Begin has to come first, as it registers the scene builders and
 * loads the menu. A command that throws is reported, and reading goes on with the next line.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Begin();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Can't run \"" + line + "\": " + e.Message);
            }
        }
    }

    public static void Begin()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        // The first Frame builds scene 0 at its end, and the second calls Start on the new
        // behaviours, so the menu is ready for the first command.
        Engine.Frame();
        Engine.Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length >= 2 && words[0] == "keys")
        {
            // The keys stay held for all N frames, so GetKeyDown is true only in the first of
            // them, and not even there if the previous frame held the same key.
            KeyCode[] keys = words.Skip(2).Select(Enum.Parse<KeyCode>).ToArray();
            for (int i = int.Parse(words[1]); i > 0; i--)
            {
                Engine.Frame(keys);
            }
        }
        else if (words.Length == 3 && words[0] == "click")
        {
            Find(words[1]).SendMessage(words[2]);
        }
        else if (words.Length >= 3 && words[0] == "set")
        {
            Slider slider = Find(words[1]).GetComponent<Slider>();
            if (slider)
            {
                slider.value = float.Parse(words[2]);
            }
            else
            {
                Find(words[1]).GetComponent<TextMeshProUGUI>().text = string.Join(" ", words.Skip(2));
            }
        }
        else if (words.Length == 1 && words[0] == "show")
        {
            Console.WriteLine("scene: " + SceneManager.GetActiveScene().buildIndex);
            PlayerControls player = UnityEngine.Object.FindObjectOfType<PlayerControls>();
            if (player)
            {
                Console.WriteLine("player: " + player.transform.position.x.ToString("F2") + " " + player.transform.position.y.ToString("F2"));
            }
            foreach (TextMeshProUGUI text in Engine.objects.Where(o => o).Select(o => o.GetComponent<TextMeshProUGUI>()).Where(t => t))
            {
                Console.WriteLine(text.gameObject.name + ": " + text.text);
            }
        }
        else if (words.Length > 0)
        {
            Console.WriteLine("Can't read \"" + line + "\"");
        }
    }

    public static GameObject Find(string name)
    {
        return Engine.objects.First(o => o && o.name == name);
    }
}
