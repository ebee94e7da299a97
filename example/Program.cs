/*
 * Builds the scene the game scripts expect in the engine under stubs: the player with its weapon
 * controller, the weapon prefabs, the aim markers and the weapon label. It then reads standard
 * input one command a line, turns each command into one or more engine frames with matching input,
 * and prints a state line. load resets the engine and the monster list, so it must run before run;
 * the tests call both directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the Unity host's part: loads the scene that the scripts expect, wired as the inspector
/// would wire it, plays one command a line from standard input and prints the state after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every monster made by the guaiwu command, in order of creation. It feeds the life list in
    /// the printed line and the tests' life arrays, and load empties it.
    /// </summary>
    public static List<guaiwu> guaiwus = new List<guaiwu>();
    /// <summary>
    /// Kept so the state line can print HP and the weapon label.
    /// </summary>
    static player wanjia;
    static qiangzhuangtai qiangUI;

    static void Main()
    {
        load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            run(line);
        }
    }

    /// <summary>
    /// Sets (x, y) as a world position: the engine in stubs keeps position apart from the parent,
    /// so the parent only sets the name path that Find matches and the active state the object
    /// inherits.
    /// </summary>
    static GameObject obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y);
        o.transform.parent = parent?.transform;
        return o;
    }

    /// <summary>
    /// A circle collider. A pair where either collider is a trigger gets Enter and then Stay
    /// messages; a solid pair gets only Enter.
    /// </summary>
    static GameObject yuan(GameObject o, float radius, bool isTrigger)
    {
        Collider2D c = o.AddComponent<Collider2D>();
        c.radius = radius;
        c.isTrigger = isTrigger;
        return o;
    }

    /// <summary>
    /// Taking the object out of the scene means it never updates or collides itself; only its
    /// copies act.
    /// </summary>
    static GameObject prefab(GameObject o)
    {
        Engine.Prefab(o);
        return o;
    }

    static AudioClip clip(string name) => new AudioClip { name = name };

    public static void load()
    {
        // Engine.Clear also sets the frame count back to 0, so the printed Time.time starts over
        // at each load.
        Engine.Clear();
        guaiwus.Clear();
        obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        GameObject canvas = obj("Canvas");
        GameObject player = obj("player", parent: canvas);
        obj("qiangkou", 0, 1, player);
        // The pellet sits at (0, 3), 2 units past qiangkou at (0, 1) on the y axis; the shotgun
        // test places its monsters against it there.
        yuan(obj("sandan", 0, 3, obj("sandanqiang", parent: player)), 0.5f, true).AddComponent<sandan>().sandanjituijuli = 1;

        // The tagged root object that GameObject.Find("Player") returns. The lower-case player
        // under Canvas is a different object, and the path match is case-sensitive.
        GameObject Player = yuan(obj("Player", tag: "Player"), 0.5f, true);
        SHILIHUA s = Player.AddComponent<SHILIHUA>();
        wanjia = Player.AddComponent<player>();
        s.jiqiangtupian = obj("jiqiangtupian", parent: canvas);
        s.shabaotupian = obj("shabaotupian", parent: canvas);
        s.jujiqiangyupian = obj("jujiqiangyupian", parent: canvas);
        s.shouleitupian = obj("shouleitupian", parent: canvas);
        s.dileitupian = obj("dileitupian", parent: canvas);
        // Gun rounds are solid and sniper rounds are triggers. For juji, the controller gets the
        // Rigidbody2D, and Instantiate maps that to the copy's own component.
        s.jiqiang = prefab(yuan(obj("jiqiang"), 0.1f, false));
        s.jiqiang.AddComponent<zidan>();
        GameObject juji = prefab(yuan(obj("juji"), 0.1f, true));
        juji.AddComponent<zidan>();
        s.juji = juji.AddComponent<Rigidbody2D>();
        s.shoulei = yuan(obj("shoulei"), 1.5f, true);
        s.shoulei.AddComponent<shouleifanwei>().SB2 = clip("SB2");
        // Left in the scene but inactive, so frames, overlap checks and Find all skip it.
        s.shoulei.SetActive(false);
        s.shouleifanweia = obj("shouleifanwei");
        s.shouleifanweia.AddComponent<shouleifanwei>();
        s.shouleifanweia.SetActive(false);
        s.shouleitouzhi = prefab(obj("shouleitouzhi"));
        s.shouleitouzhi.AddComponent<shouleixuanzhuan>();
        s.dileiaa = yuan(obj("dilei"), 0.5f, true);
        dilei d = s.dileiaa.AddComponent<dilei>();
        d.DB5 = clip("DB5");
        d.baozha = obj("baozha", parent: s.dileiaa);
        d.baozha.SetActive(false);
        s.dileiaa.SetActive(false);
        s.shabao_obj = prefab(yuan(obj("shabao"), 0.5f, false));
        s.shabao_obj.AddComponent<shabao>();
        s.shabao_fanwei = obj("shabaofanwei");
        s.shabao_fanwei.AddComponent<shabao>();
        s.shabao_fanwei.SetActive(false);
        GameObject ui = obj("qiangzhuangtai", parent: canvas);
        qiangUI = s.qieqiangUI = ui.AddComponent<qiangzhuangtai>();
        qiangUI.wenzi = ui.AddComponent<Text>();
        qiangUI.wenzi.text = "机枪";
        s.AK = clip("AK");
        s.AWP = clip("AWP");
    }

    /// <summary>
    /// Number of frames in a span: seconds / 0.02, rounded. For example, wait 1 is 50 frames and
    /// wait 0.02 is one.
    /// </summary>
    static int zhen(float seconds) => (int)Math.Round(seconds / Time.deltaTime);

    /// <summary>
    /// Plays one command, then prints the state; a line it can't read is reported and skipped.
    /// </summary>
    public static void run(string line)
    {
        string[] c = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] n = new float[c.Length];
        bool ok = c.Length > 0;
        for (int i = 1; i < c.Length; i++)
        {
            // Numbers are read in the invariant culture, so the decimal separator is '.'; n[0]
            // stays 0 because the name is not parsed.
            ok &= float.TryParse(c[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
        }
        // The key is the name, a slash and the argument count, so "wait 1" gives "wait/1". An
        // empty line or a non-numeric argument gives "", which falls to default.
        switch (ok ? c[0] + "/" + (c.Length - 1) : "")
        {
            case "guaiwu/2":
                // A solid monster of radius 0.5, tagged guaiwu; its scripts first run on the next
                // frame.
                guaiwus.Add(yuan(obj("guaiwu", n[1], n[2], tag: "guaiwu"), 0.5f, false).AddComponent<guaiwu>());
                break;
            case "player/2":
                wanjia.transform.position = new Vector3(n[1], n[2]);
                break;
            case "mouse/2":
                // Given in screen pixels; the stub camera maps 100 pixels to one world unit, so
                // mouse 0 -150 aims at (0, -1.5).
                Input.mousePosition = new Vector3(n[1], n[2]);
                break;
            case "q/0":
                Engine.Frame(key: "q");
                break;
            case "fire/0":
                Engine.Frame(true, true);
                break;
            case "hold/1":
                Engine.Frame(true, true);
                // The first frame carries the press and the rest only hold, zhen(S) frames in all:
                // hold 0.1 is 5 frames, and a span under 0.01 s is just the press.
                for (int i = 1; i < zhen(n[1]); i++) Engine.Frame(false, true);
                break;
            case "wait/1":
                for (int i = 0; i < zhen(n[1]); i++) Engine.Frame();
                break;
            default:
                Console.WriteLine("can't read: " + line);
                Console.WriteLine("commands: guaiwu X Y, player X Y, mouse X Y, q, fire, hold S, wait S");
                // Returns before any frame or print, so a bad line leaves the state unchanged.
                return;
        }
        // The weapon and the counters are static fields, read directly rather than through the
        // scene.
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "t={0:0.00} wuqi={1} ui={2} juji={3} shabao={4} shoulei={5} dilei={6} HP={7} guaiwu=[{8}]",
            Time.time, zidan.wuqi, qiangUI.wenzi.text, SHILIHUA.numzidanjuji, SHILIHUA.numshabao, SHILIHUA.numshuolei,
            SHILIHUA.numdilei, wanjia.HP, string.Join(", ", guaiwus.Select(g => g.life.ToString(CultureInfo.InvariantCulture)))));
    }
}
