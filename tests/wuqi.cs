/*
 * Each test calls Program.load for a fresh scene and plays commands through Program.run or frames
 * through Engine.Frame. It then checks the static weapon counters, the label, object positions and
 * the monsters' life values. The run helper captures printed output by swapping Console.Out, so
 * tests can count the sound lines that the stub's PlayClipAtPoint writes. Aim points are given in
 * mouse pixels, which the stub camera maps at 100 to a world unit from the origin.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each weapon's job, through the example's scene and commands. The engine stand-in is static, so
/// these run one at a time in one class.
/// </summary>
public class wuqi
{
    /// <summary>
    /// Loads the scene, plays the commands and returns what they printed.
    /// </summary>
    static string run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        foreach (string c in commands) Program.run(c);
        // Restores the real console, so later output is no longer captured.
        Console.SetOut(console);
        return output.ToString();
    }

    /// <summary>
    /// Looked up on each use, because load builds a new Player object; Find sees it only while it
    /// is active.
    /// </summary>
    static SHILIHUA shilihua => GameObject.Find("Player").GetComponent<SHILIHUA>();

    static float[] life => Program.guaiwus.Select(g => g.life).ToArray();

    static void at(float x, float y, GameObject o)
    {
        // Tolerance is 0.001 units; the failure message shows the actual position.
        Assert.True((o.transform.position - new Vector3(x, y)).magnitude < 0.001f, o.transform.position.ToString());
    }

    [Fact]
    public void q_switches_the_weapon_and_its_setup()
    {
        Program.load();
        SHILIHUA s = null;
        // Compared in order after each q: 0.1 with weapon 2, 1.2 with 3, 1.8 with 4 and with 5,
        // and 0.15 back on weapon 1.
        float[] fashetime = { 0.1f, 1.2f, 1.8f, 1.8f, 0.15f };
        string[] names = { "机枪", "沙包", "狙击枪", "手雷", "地雷" };
        for (int i = 0; i < 5; i++)
        {
            // One frame with q pressed, then one plain frame.
            run("q", "wait 0.02");
            s = shilihua;
            // The weapon expected after i+1 presses from weapon 1: i = 3 gives 5, and i = 4 wraps
            // to 1.
            int w = i + 2 > 5 ? 1 : i + 2;
            Assert.Equal(w, zidan.wuqi);
            Assert.Equal(names[w - 1], s.qieqiangUI.wenzi.text);
            GameObject[] icons = { s.jiqiangtupian, s.shabaotupian, s.jujiqiangyupian, s.shouleitupian, s.dileitupian };
            // Exactly one icon, the w-th, is active.
            Assert.Equal(Enumerable.Range(1, 5).Select(k => k == w), icons.Select(o => o.activeSelf));
            Assert.Equal(fashetime[i], s.fashetime);
            Assert.Equal(w == 2, s.shabao_fanwei.activeSelf);
            Assert.Equal(w == 4, s.shouleifanweia.activeSelf);
        }
        run("hold 0.1");
        // With fire held, a q press in the same frame leaves weapon 1 selected and its label
        // unchanged.
        Engine.Frame(false, true, "q");
        Assert.Equal(1, zidan.wuqi);
        Assert.Equal("机枪", s.qieqiangUI.wenzi.text);
    }

    [Fact]
    public void machine_gun_fires_one_bullet_a_cooldown_while_held()
    {
        Program.load();
        string output = run("guaiwu 0 -2", "hold 1", "wait 1");
        // One fewer than the AK sound lines is taken as the number of hits, each worth 30 life.
        int bullets = output.Split('\n').Count(l => l.StartsWith("♪ AK")) - 1;
        Assert.InRange(bullets, 6, 7);
        Assert.Equal(100 - 30 * bullets, life[0]);
        Assert.Null(GameObject.Find("jiqiang(Clone)"));
        // Rounds still in flight after a switch hit as gun rounds.
        Program.load();
        // The monster is 6 units below; the gun fires for 0.1 s, and the switch to weapon 2 comes
        // while rounds are in flight. Exactly one 30-point hit must land.
        run("guaiwu 0 -6", "hold 0.1", "wait 0.2", "q", "wait 1");
        Assert.Equal(2, zidan.wuqi);
        Assert.Equal(70, life[0]);
        Assert.Null(GameObject.Find("jiqiang(Clone)"));
    }

    [Fact]
    public void sniper_round_pierces_and_loses_damage_and_needs_ammo()
    {
        Program.load();
        // Four monsters stand in a line, 1 unit apart, below the player; two q presses select
        // weapon 3.
        run("guaiwu 0 -2", "guaiwu 0 -3", "guaiwu 0 -4", "guaiwu 0 -5", "q", "q", "fire", "wait 1");
        // One round pierces all four, dealing 30, 21, 12 and 3: 9 less per monster.
        Assert.Equal(new float[] { 70, 79, 88, 97 }, life);
        Assert.Equal(99, SHILIHUA.numzidanjuji);
        Assert.Null(GameObject.Find("juji(Clone)"));

        // With the count forced to 0, a later fire plays no AWP sound and changes no life.
        SHILIHUA.numzidanjuji = 0;
        Assert.DoesNotContain("AWP", run("wait 1.2", "fire", "wait 1"));
        Assert.Equal(new float[] { 70, 79, 88, 97 }, life);
    }

    [Fact]
    public void sandbags_are_placed_at_the_marker_and_stop_bullets()
    {
        Program.load();
        // mouse 0 -150 is world (0, -1.5); one q selects weapon 2, whose marker must sit there.
        run("guaiwu 0 -3", "mouse 0 -150", "q", "wait 0.1");
        at(0, -1.5f, shilihua.shabao_fanwei);
        run("fire", "fire", "fire", "fire", "fire");
        Assert.Equal(0, SHILIHUA.numshabao);
        GameObject sandbag = GameObject.Find("shabao(Clone)");
        at(0, -1.5f, sandbag);
        run("fire");
        Assert.Equal(0, SHILIHUA.numshabao);

        // Four presses cycle 2, 3, 4, 5 and back to 1. The sandbag at (0, -1.5) lies between the
        // player and the monster at (0, -3), so the monster keeps all its life.
        run("q", "q", "q", "q", "hold 1", "wait 1");
        Assert.Equal(1, zidan.wuqi);
        Assert.Equal(100, life[0]);
        Assert.Null(GameObject.Find("jiqiang(Clone)"));

        sandbag.GetComponent<shabao>().hpjianshabao(50);
        run("wait 0.02");
        // After 50 damage the sandbag's y scale is 0.5 (to 3 decimals); after 50 more, Find no
        // longer returns this object.
        Assert.Equal(0.5f, sandbag.transform.localScale.y, 3);
        sandbag.GetComponent<shabao>().hpjianshabao(50);
        run("wait 0.02");
        Assert.NotSame(sandbag, GameObject.Find("shabao(Clone)"));
    }

    [Fact]
    public void grenade_lands_on_the_marker_and_blasts_what_is_near()
    {
        Program.load();
        // The monsters are 3 and 6 units below, the mouse aims at world (0, -3), and three presses
        // select weapon 4.
        run("guaiwu 0 -3", "guaiwu 0 -6", "mouse 0 -300", "q", "q", "q", "wait 0.1", "fire");
        Assert.Equal(4, SHILIHUA.numshuolei);
        string output = "";
        // Waits up to 200 single frames until the blast object appears, keeping their output so
        // the SB2 sound can be found.
        for (int i = 0; i < 200 && GameObject.Find("shoulei(Clone)") == null; i++) output += run("wait 0.02");
        at(0, -3, GameObject.Find("shoulei(Clone)"));
        Assert.Null(GameObject.Find("shouleitouzhi(Clone)"));
        // The monster on the marker loses 300 and drops to -200; the one 3 units away, beyond the
        // 1.5 radius, keeps 100.
        Assert.Equal(new float[] { -200, 100 }, life);
        Assert.Contains("♪ SB2", output);
        run("wait 1");
        Assert.Null(GameObject.Find("shoulei(Clone)"));
    }

    [Fact]
    public void mine_arms_then_hurts_all_on_it_and_goes()
    {
        Program.load();
        // Four presses select weapon 5, which is placed at the player's position (0, 0).
        run("q", "q", "q", "q", "fire");
        Assert.Equal(4, SHILIHUA.numdilei);
        at(0, 0, GameObject.Find("dilei(Clone)"));
        player hp = GameObject.Find("Player").GetComponent<player>();

        // For 1.2 s the monster standing on it loses nothing, and neither does the player.
        run("guaiwu 0 0", "wait 1.2");
        Assert.Equal(100, life[0]);
        Assert.Equal(100, hp.HP);
        string output = run("wait 0.2");
        Assert.True(life[0] < 100);
        // The monster and the player are hurt in the ratio 300 to 50.
        Assert.Equal((100 - life[0]) / 300, (100 - hp.HP) / 50);

        float before = life[0], hpBefore = hp.HP;
        // With the player moved off to (5, 5), the monster keeps losing life and the player does
        // not. DB5 plays, and the mine is gone by the end.
        output += run("player 5 5", "wait 0.3");
        Assert.Contains("♪ DB5", output);
        Assert.True(life[0] < before);
        Assert.Equal(hpBefore, hp.HP);
        Assert.Null(GameObject.Find("dilei(Clone)"));
    }

    [Fact]
    public void shotgun_pellet_pushes_and_hurts_the_first_monster_only()
    {
        Program.load();
        // Each monster is given one frame alone. Both lie within 1 unit of the pellet at (0, 3):
        // the first at 0.5 and the second at about 0.28.
        run("guaiwu 0.3 3.4", "wait 0.02", "guaiwu -0.2 2.8", "wait 0.02");
        GameObject first = Program.guaiwus[0].gameObject;
        // The expected push is 1 unit along the line from qiangkou (0, 1) toward (0.3, 3.4), about
        // (0.124, 0.992).
        Vector3 away = (new Vector3(0.3f, 3.4f) - GameObject.Find("Canvas/player/qiangkou").transform.position).normalized;
        at(0.3f + away.x, 3.4f + away.y, first);
        // The first monster loses 50; the second, though also touching the pellet, keeps 100 and
        // does not move.
        Assert.Equal(new float[] { 50, 100 }, life);
        at(-0.2f, 2.8f, Program.guaiwus[1].gameObject);
    }
}
