// The host's part, which Unity plays in the real game: builds the scenes, feeds the mouse from
// typed commands, runs the frames and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Host
{
    public int scene;
    public GameObject music;
    readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    public static void Main(){
        var host = new Host();
        Console.Write(host.Screen());
        string line;
        while(Application.isPlaying && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(host.Do(line));
    }

    /// <summary>Opens the menu, scene 0, as Unity does at start.</summary>
    public Host(){
        Engine.buildScene = Build;
        Application.isPlaying = true;
        SceneManager.LoadScene(0);
        Engine.Frame(0);
    }

    /// <summary>Carries out one command, runs two seconds of frames and returns what was printed
    /// meanwhile, then the screen.</summary>
    public string Do(string command){
        var w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var card = GameObject.FindGameObjectWithTag("Unit");
        var stamp = GameObject.FindGameObjectWithTag("Player");
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        try{
            switch(w.Length > 0 ? w[0] : ""){
                case "click" when w.Length == 2 && buttons.ContainsKey(w[1]): buttons[w[1]](); break;
                case "hover" when card: card.SendMessage("OnMouseEnter"); break;
                case "unhover" when card: card.SendMessage("OnMouseExit"); break;
                case "stamp" when stamp && Drag(stamp, w): break;
                case "drag" when card && Drag(card, w): break;
                default:
                    return "commands here: click " + string.Join("|", buttons.Keys) + (card ? ", hover, unhover, stamp X Y, drag X Y" : "") + ", quit\n";
            }
            for(int i = 0; i < 100; i++) Engine.Frame(0.02f);
        }finally{
            Console.SetOut(console);
        }
        return printed + Screen();
    }

    /// <summary>Presses the object where it lies, drags it to screen point X Y and lets go.</summary>
    static bool Drag(GameObject o, string[] w){
        if(w.Length != 3 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
            || !float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
            return false;
        Input.mousePosition = Camera.main.WorldToScreenPoint(o.transform.position);
        Input.mousePosition.z = 0;
        o.SendMessage("OnMouseDown");
        Input.mousePosition = new Vector3(x, y, 0);
        o.SendMessage("OnMouseDrag");
        o.SendMessage("OnMouseUp");
        return true;
    }

    /// <summary>The scene's index, each visible Text with its words and each Slider with its value.</summary>
    public string Screen(){
        var s = new StringBuilder($"-- scene {scene}\n");
        foreach(var t in UnityEngine.Object.FindObjectsOfType<Text>()) s.Append($"{t.gameObject.name}: {t.text}\n");
        foreach(var t in UnityEngine.Object.FindObjectsOfType<Slider>()) s.Append($"{t.gameObject.name}: {t.value}\n");
        return s.ToString();
    }

    void Build(int index){
        scene = index;
        buttons.Clear();
        if(index == 1){
            Desk();
            return;
        }
        var m = new GameObject("menu").AddComponent<menu>();
        if(index == 0){
            Label("title", "THE CENSOR'S DESK");
            Button("play", () => m.jugar(1));
            Button("credits", () => m.jugar(2));
            music = new GameObject("music");
            music.AddComponent<BackroundMusic>();
            music.AddComponent<AudioSource>().clip = Clip("music");
        }else{
            Label("credits", "Scripts: the censor's desk; engine: a stand-in");
            Button("menu", () => m.jugar(0));
        }
        Button("exit", m.exit);
    }

    static GameObject Label(string name, string text){
        var o = new GameObject(name);
        o.AddComponent<Text>().text = text;
        return o;
    }

    void Button(string name, Action click){
        Label("button", name);
        buttons[name] = click;
    }

    static AudioClip Clip(string name) => new AudioClip{ name = name };
}
