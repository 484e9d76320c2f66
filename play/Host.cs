using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: runs frames, turns typed commands into clicks, presses, typing and sliders, and
/// shows the screen as text.
/// </summary>
public class Host
{
    public Host()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        SceneManager.builders[0] = Scenes.MainMenu;
        SceneManager.builders[1] = Scenes.Game;
        SceneManager.LoadScene(0);
        SceneManager.LoadPending();
        Engine.Frame();
    }

    /// <summary>
    /// The first live object of that name, or null.
    /// </summary>
    public GameObject Find(string _name)
    {
        return Engine.objects.FirstOrDefault(o => o.live && o.name == _name);
    }

    /// <summary>
    /// Runs one command; an input command is followed by one frame. Returns what it prints.
    /// </summary>
    public string Run(string _line)
    {
        string[] words = _line.Trim().Split(' ', 3);
        string name = words.Length > 1 ? words[1] : "";
        string argument = words.Length > 2 ? words[2] : "";
        GameObject target = Find(name);

        switch (words[0])
        {
            case "":
                return "";
            case "show":
                return Show();
            case "wait":
                if (!float.TryParse(name, out float seconds)) return "wait takes a number of seconds\n";
                for (int i = 0; i < Mathf.RoundToInt(seconds / Time.deltaTime); i++) Engine.Frame();
                return "";
            case "click":
                Button button = target?.GetComponent<Button>();
                if (button == null) return $"no live button {name}\n";
                if (!button.interactable) return $"{name} cannot be pressed\n";
                button.onClick.Invoke();
                break;
            case "type":
                InputField field = target?.GetComponent<InputField>();
                if (field == null) return $"no live input field {name}\n";
                field.text = argument;
                field.onEndEdit.Invoke(argument);
                break;
            case "slide":
                Slider slider = target?.GetComponent<Slider>();
                if (slider == null || !float.TryParse(argument, out float value)) return $"no live slider {name}, or no number\n";
                slider.value = value;
                break;
            case "press":
            case "release":
                if (target == null) return $"no live object {name}\n";
                target.Send(words[0] == "press" ? "OnMouseDown" : "OnMouseUp");
                break;
            default:
                return $"unknown command: {_line}\n";
        }

        Engine.Frame();
        return "";
    }

    /// <summary>
    /// Live texts, fields, sliders, buttons, images, enabled sprites with their cells, the camera and
    /// what is playing.
    /// </summary>
    public string Show()
    {
        StringBuilder screen = new StringBuilder($"-- scene {SceneManager.GetActiveScene().buildIndex} at {Time.time:F2} s --\n");
        foreach (GameObject gameObject in Engine.objects.Where(o => o.live))
        {
            Vector3 position = gameObject.transform.position;
            string cell = $"{Mathf.RoundToInt(position.x)},{Mathf.RoundToInt(position.y)}";
            foreach (Component component in gameObject.components)
            {
                switch (component)
                {
                    case Text text:
                        screen.AppendLine($"text {gameObject.name}: {text.text}");
                        break;
                    case InputField field:
                        screen.AppendLine($"field {gameObject.name}: {field.text}");
                        break;
                    case Slider slider:
                        screen.AppendLine($"slider {gameObject.name}: {slider.value}");
                        break;
                    case Button button:
                        screen.AppendLine($"button {gameObject.name}: {(button.interactable ? "can be pressed" : "cannot be pressed")}");
                        break;
                    case Image:
                        screen.AppendLine($"image {gameObject.name}");
                        break;
                    case SpriteRenderer sprite when sprite.enabled:
                        screen.AppendLine($"sprite {gameObject.name} at {cell}{(Facing(gameObject.transform) < 0 ? " facing left" : "")}");
                        break;
                    case Camera:
                        screen.AppendLine($"camera at {position.x:F1},{position.y:F1}");
                        break;
                    case AudioSource source:
                        if (source.isPlaying) screen.AppendLine($"music: {source.clip.name}{(source.loop ? " (loop)" : "")}");
                        if (source.lastOneShot) screen.AppendLine($"sound: {source.lastOneShot.name}");
                        break;
                }
            }
        }
        return screen.ToString();
    }

    private static float Facing(Transform _transform)
    {
        float scale = 1;
        for (Transform parent = _transform; parent != null; parent = parent.parent) scale *= parent.localScale.x;
        return scale;
    }
}
