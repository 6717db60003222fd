// The start's commands (tap, drag, key, click, wait, show, quit), each one line, and what `show`
// prints of the screen.
using System;
using System.Globalization;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Commands
    {
        public static void Start(bool debug)
        {
            Engine.Reset();
            Debug.isDebugBuild = debug;
            Assets.Register();
            SceneBuilders.Register();
            SceneManager.LoadScene(Scenes.GameScene);
            Frames(2);
        }

        static void Frames(int count)
        {
            for (var i = 0; i < count && !Engine.QuitRequested; i++)
            {
                Engine.Frame();
            }
        }

        static int FramesFor(string seconds)
        {
            return (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) * 60f);
        }

        // Runs one command line; false once the start should stop.
        public static bool Run(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                return Run(words);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("Can't run '" + line + "': " + e.Message);
                return true;
            }
        }

        static bool Run(string[] words)
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "tap":
                    Engine.MouseHeld = true;
                    Frames(1);
                    Engine.MouseHeld = false;
                    Frames(1);
                    break;
                case "drag":
                    var step = float.Parse(words[1], CultureInfo.InvariantCulture) / 10f;
                    Engine.MouseHeld = true;
                    Frames(1);
                    for (var i = 0; i < 10; i++)
                    {
                        Engine.MousePosition += new Vector3(step, 0f, 0f);
                        Frames(1);
                    }
                    Engine.MouseHeld = false;
                    Frames(1);
                    break;
                case "key":
                    var key = Enum.Parse<KeyCode>(words[1]);
                    Engine.KeysHeld.Add(key);
                    Frames(words.Length > 2 ? FramesFor(words[2]) : 1);
                    Engine.KeysHeld.Remove(key);
                    Frames(1);
                    break;
                case "click":
                    Click(words[1]);
                    break;
                case "wait":
                    Frames(FramesFor(words[1]));
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("Unknown command: " + words[0] + " (tap, drag DX, key NAME [SECONDS], click NAME, wait SECONDS, show, quit)");
                    break;
            }
            return !Engine.QuitRequested;
        }

        static void Click(string name)
        {
            var button = Engine.SceneObjects.Where(go => go.name == name).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
            if (button == null)
            {
                Console.WriteLine("No active button named " + name);
                return;
            }
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            Frames(2);
        }

        static void Show()
        {
            var shown = Engine.SceneObjects;
            Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
            foreach (var text in shown.Select(go => go.GetComponent<Text>()).Where(t => t != null && t.enabled))
            {
                Console.WriteLine(text.name + ": " + text.text);
            }
            Console.WriteLine("buttons: " + string.Join(", ", shown.Where(go => go.GetComponent<Button>() != null).Select(go => go.name)));
            if (Camera.main != null)
            {
                Console.WriteLine("background: " + Camera.main.backgroundColor);
            }
            foreach (var label in Engine.Labels)
            {
                Console.WriteLine("label: " + label);
            }
            var playing = shown.Select(go => go.GetComponent<AudioSource>()).Where(a => a != null && a.isPlaying).Select(a => a.clip.name);
            Console.WriteLine("playing: " + string.Join(", ", playing));
            var player = GameObject.FindWithTag("Player");
            var board = GameObject.Find("BoardCreator");
            if (player != null && board != null)
            {
                var alive = player.GetComponent<PlayerController>().IsAlive ? "alive" : "dead";
                Console.WriteLine("player: " + player.transform.position + " " + alive);
                Console.WriteLine("next tiles: " + string.Join(", ", board.GetComponent<CubeHolder>().StepQueue.Take(5).Select(t => t.name)));
            }
        }
    }
}
