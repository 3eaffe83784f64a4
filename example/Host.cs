// The host: boots the game on the stand-in engine and carries out typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static GameServer Server;

    // Starts a fresh world: settings, the stand-in server (a folder, or none), the scenes, then scene 0.
    public static void Boot(string dataPath, string serverFolder, SystemLanguage language = SystemLanguage.English)
    {
        Engine.Reset();
        Directory.CreateDirectory(dataPath);
        Engine.PersistentDataPath = dataPath;
        Engine.SystemLanguage = language;
        if (Server != null) Server.Stop();
        Server = null;
        Engine.ServerAddress = null;
        if (serverFolder != null)
        {
            Server = new GameServer(serverFolder);
            Server.Start();
            Engine.ServerAddress = Server.Address;
        }
        Prefabs.Create();
        Engine.RegisterScene(0, Scene0.Build);
        for (int i = 0; i < Stages.Count; i++)
        {
            int stage = i;
            Engine.RegisterScene(stage + 1, () => Stages.Build(stage));
        }
        Engine.SetExecutionOrder(typeof(InputMgr), -100);
        Engine.LoadScene(0);
    }

    public static string DefaultServerFolder
    {
        get { return Path.Combine(AppContext.BaseDirectory, "www"); }
    }

    // Carries out one typed command; returns false for quit.
    public static bool Execute(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        switch (w[0])
        {
            case "wait":
                Engine.Run(Number(w, 1, 1f));
                break;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                Input.SetKey(key, true);
                if (w.Length > 2) Engine.Run(Number(w, 2, 0f)); else Engine.Frame();
                Input.SetKey(key, false);
                Engine.Frame();
                break;
            case "click":
                Button b = Find<Button>(w[1]);
                if (b == null) Engine.Log("no button " + w[1]);
                else if (!b.interactable) Engine.Log("button " + w[1] + " is off");
                else
                {
                    b.onClick.Invoke();
                    Engine.Frame();
                }
                break;
            case "hold":
                HoldControl h = Find<HoldControl>(w[1]);
                if (h == null) { Engine.Log("no control " + w[1]); break; }
                h.down();
                Engine.Run(Number(w, 2, 1f));
                h.up();
                Engine.Frame();
                break;
            case "type":
                InputField field = Find<InputField>(w[1]);
                if (field == null) { Engine.Log("no field " + w[1]); break; }
                field.text = w.Length > 2 ? w[2] : "";
                Engine.Frame();
                break;
            case "pick":
                Picker.PickerScrollRect picker = Find<Picker.PickerScrollRect>(w[1]);
                if (picker == null) { Engine.Log("no picker " + w[1]); break; }
                Picker.PickerItem[] items = picker.GetComponentsInChildren<Picker.PickerItem>(true);
                picker.ScrollTo(items[(int)Number(w, 2, 0)], true);
                Engine.Frame();
                break;
            case "screen":
                Engine.Log(Screen());
                break;
            case "quit":
                return false;
            default:
                Engine.Log("unknown command " + w[0]);
                break;
        }
        return !Engine.QuitRequested;
    }

    static float Number(string[] w, int i, float fallback)
    {
        return w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : fallback;
    }

    public static T Find<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
    }

    // What a player sees: the active panels with their texts, numbers, gauges and buttons.
    public static string Screen()
    {
        var sb = new StringBuilder();
        sb.Append("state ").Append(GameMgr.Instance.state).Append(", stage ").Append(DataBaseMgr.Instance.GetStageNum() - 1).AppendLine();
        foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType<Canvas>()) Print(canvas.transform, 0, sb);
        return sb.ToString().TrimEnd();
    }

    static void Print(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy) return;
        string pad = new string(' ', depth * 2);
        string shown = Describe(t.gameObject);
        if (shown != null) sb.Append(pad).Append(shown).AppendLine();
        if (t.GetComponent<NumericToImageUGUI>() != null) return;
        foreach (Transform c in t) Print(c, shown != null ? depth + 1 : depth, sb);
    }

    static string Describe(GameObject g)
    {
        if (g.GetComponent<GUIPanelBase>() != null || g.GetComponent<SubPanelBase>() != null) return "[" + g.name + "]";
        NumericToImageUGUI num = g.GetComponent<NumericToImageUGUI>();
        if (num != null) return g.name + ": " + Digits(num);
        Button b = g.GetComponent<Button>();
        if (b != null)
        {
            Text label = g.GetComponentInChildren<Text>();
            return "(" + g.name + ")" + (b.interactable ? "" : " off") + (label == null ? "" : " \"" + label.text + "\"");
        }
        if (g.GetComponent<HoldControl>() != null) return "(" + g.name + ") hold";
        InputField f = g.GetComponent<InputField>();
        if (f != null) return "<" + g.name + "> \"" + f.text + "\"";
        Text text = g.GetComponent<Text>();
        if (text != null && text.transform.parent.GetComponent<Button>() == null) return g.name + ": \"" + text.text + "\"";
        Image img = g.GetComponent<Image>();
        if (img != null && img.fillAmount < 1f || g.name.Contains("Gauge")) return g.name + ": " + (img == null ? 0 : img.fillAmount).ToString("0.00", CultureInfo.InvariantCulture);
        return null;
    }

    // Reads a number drawn with one sprite per digit.
    public static string Digits(NumericToImageUGUI num)
    {
        var images = (Image[])Build.Get(num, "digitImages");
        var sprites = (Sprite[])Build.Get(num, "numberSprites");
        var sb = new StringBuilder();
        for (int i = images.Length - 1; i >= 0; i--)
        {
            if (images[i].gameObject.activeSelf) sb.Append(Array.IndexOf(sprites, images[i].sprite));
        }
        return sb.Length == 0 ? "-" : sb.ToString();
    }
}
