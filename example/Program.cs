// Plays the host's part: Lua functions, the game server's data, the network, the hot-fix entry and the story panel;
// then one control's path a line from standard input, clicked, a frame, and what the panel shows.
using System;
using System.Collections.Generic;
using FairyGUI;
using HotFix_Project;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Set by Start to the UIPanel that AddStoryView.Add is given; Find, Print and the tests walk
    /// its ui tree.
    /// </summary>
    public static UIPanel Panel;

    public static void Main()
    {
        // Host-side Lua functions that the hot-fix code calls; they only print their name and
        // arguments, and the flush keeps Lua's output in order with the Console lines.
        AddLuaScript.luaEnv.DoString(@"
            function CallLuaShowPanel(name) print('CallLuaShowPanel', name) io.stdout:flush() end
            function CallLuaShowTip(kind, text) print('CallLuaShowTip', kind, text) io.stdout:flush() end
            function SendCoin(n) print('SendCoin', n) io.stdout:flush() end");
        Start(1500, "小虾米");
        Print();
        string path;
        while ((path = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + path);
            if (!Click(path.Trim()))
                Console.WriteLine("no control " + path);
            else
                Print();
        }
    }

    public static void Start(int coins, string nickName)
    {
        // The server state is seeded before anything is sent, since GameServer.Handle answers
        // every request from these fields.
        GameServer.Coins = coins;
        GameServer.Owned = new List<(int, string, string)> { (2, "渡口夜话", "李四") };
        GameServer.Nicknames = new Dictionary<string, string> { ["10001"] = "张三", ["10002"] = "李四", ["10003"] = "王五" };
        // NetMgr's Update hands out queued server replies, so a request is answered in the frame
        // after it is sent.
        new GameObject().AddComponent<NetMgr>();
        RegistHotMain.Initialize(new GameObject());
        // Runs Start and Update of the components added so far, before the panel exists.
        MonoBehaviour.RunFrame();

        AddStoryView.InitStory(coins.ToString(), nickName);
        GameObject go = new GameObject();
        Panel = go.AddComponent<UIPanel>();
        AddStoryView.Add(go);
        MonoBehaviour.RunFrame();
    }

    //路径如 "SureEnter/Sure", "List/0"; 找不到时为 null
    public static GObject Find(string path)
    {
        GObject obj = Panel.ui;
        // Each part steps one level down: a number picks the child at that index, anything else
        // the child of that name; "List/1" gives the second item of the child List, and a step
        // past an object without children gives null.
        foreach (string part in path.Split('/'))
        {
            GComponent com = obj as GComponent;
            if (com == null)
                return null;
            obj = int.TryParse(part, out int index) ? (index < com.numChildren ? com.GetChildAt(index) : null) : com.GetChild(part);
        }
        return obj;
    }

    public static bool Click(string path)
    {
        GObject obj = Find(path);
        if (obj == null)
            return false;
        // The click passes no data; the frame afterwards delivers the replies to requests the
        // click queued and runs ready coroutines, so Print shows their result.
        obj.onClick.Call();
        MonoBehaviour.RunFrame();
        return true;
    }

    static void Print()
    {
        GComponent ui = Panel.ui;
        Console.WriteLine("  ShowStory=" + ui.GetController("ShowStory").selectedIndex + " ShowStage=" + ui.GetController("ShowStage").selectedIndex);
        for (int i = 0; i < ui.numChildren; i++)
        {
            GObject child = ui.GetChildAt(i);
            if (child.visible)
                Console.WriteLine(("  " + child.name + " " + Show(child)).TrimEnd());
        }
    }

    public static string Show(GObject obj)
    {
        // A list shows each item's title and its By text, with items joined by " | ", e.g. "渡口夜话 /
        // 李四 | 山中客栈 / 张三"; an empty list gives "".
        if (obj is GList list)
        {
            List<string> items = new List<string>();
            for (int i = 0; i < list.numChildren; i++)
                items.Add(Show(list.GetChildAt(i)) + " / " + list.GetChildAt(i).asButton.GetChild("By").text);
            return string.Join(" | ", items);
        }
        return obj is GComponent com ? com.title : obj.text;
    }
}
