/*
 * Runs the hot-fix story module through the host's Program class: the tests seed the game server
 * and build a panel with Program.Start, click controls by path, and check texts, controller pages,
 * console output and the Lua calls recorded in the calls table. Static state is shared between
 * tests (GameServer, StoryView._Coin, PlayerPrefs, the Lua state and every component added so
 * far), so the panel tests begin with Program.Start, which reseeds the server's coins, owned
 * stories and nicknames.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using FairyGUI;
using HotFix_Project;
using UnityEngine;
using Xunit;

//代码里有静态状态: 所有测试在一个类里依次运行
public class HotFixTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so calls is emptied before each one and the
    /// hooks record their calls instead of printing them.
    /// </summary>
    public HotFixTests()
    {
        AddLuaScript.luaEnv.DoString(@"
            calls = {}
            function CallLuaShowPanel(name) calls[#calls + 1] = 'ShowPanel ' .. name end
            function CallLuaShowTip(kind, text) calls[#calls + 1] = 'Tip ' .. text end
            function SendCoin(n) calls[#calls + 1] = 'SendCoin ' .. n end");
    }

    static string Calls()
    {
        // The recorded calls joined by '|', e.g. "SendCoin -100|ShowPanel JiangHu"; "" when
        // nothing was called.
        return (string)AddLuaScript.luaEnv.DoString("return table.concat(calls, '|')")[0];
    }

    static string Text(string path)
    {
        return Program.Show(Program.Find(path));
    }

    static int Page(string controller)
    {
        return Program.Panel.ui.GetController(controller).selectedIndex;
    }

    static string Log(Action action)
    {
        // Captures everything written to Console, including Debug.Log and the sounds AudioManager
        // logs; the finally restores the console even when an assertion inside fails.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    static void EnterRecommended()
    {
        Program.Click("Btn_2");
        Program.Click("SureEnter/Sure");
    }

    [Fact]
    public void StartLoadsTheStoryTableAndAddsTheManagers()
    {
        GameObject go = new GameObject();
        RegistHotMain.Initialize(go);
        Assert.Same(go.GetComponent<GameManager>(), GameManager._Instance);
        Assert.Equal(3, GameManager._Instance._ExcelDataManager.GetStoryItemAll().Count);
        Assert.NotNull(go.GetComponent<SceneManagers>());
        Assert.NotNull(go.GetComponent<UserDataManager>());
    }

    [Fact]
    public void StoryTableFindsARowAndLogsAMissingId()
    {
        RegistHotMain.Initialize(new GameObject());
        ExcelDataManager table = GameManager._Instance._ExcelDataManager;
        Assert.Equal("渡口夜话", table.GetStoryItemByID(2).name);
        Assert.Contains("can't find the id 99 in Story", Log(() => Assert.Null(table.GetStoryItemByID(99))));

        //被换成别的类型的配置文件不反序列化
        Directory.CreateDirectory(Application.persistentDataPath);
        using (FileStream file = File.Create(Application.persistentDataPath + "/Story.bytes"))
#pragma warning disable SYSLIB0011
            new BinaryFormatter().Serialize(file, new List<string> { "山中客栈" });
#pragma warning restore SYSLIB0011
        // Root._IsAndroid is static, so it is set only around this load and reset in finally for
        // the tests that load the table later.
        Root._IsAndroid = true;
        try
        {
            Assert.Throws<SerializationException>(() => new ExcelDataManager().LoadAll());
        }
        finally
        {
            Root._IsAndroid = false;
        }
    }

    [Fact]
    public void MyBooksListsTheOwnedStories()
    {
        Program.Start(1500, "mine");
        Program.Click("Btn_1");
        Assert.Equal("渡口夜话 / 李四", Text("List"));
        Assert.Equal(1, Page("ShowStage"));
        Assert.False(Program.Find("Wait").visible);
    }

    [Fact]
    public void RecommendedBooksCostOneHundredOncePerVisit()
    {
        // 50 coins are below the 100 that entering the recommended books costs, so only the tip is
        // recorded and the list stays empty.
        Program.Start(50, "recommend");
        Program.Click("Btn_2");
        Assert.Equal("当前银两: 50", Text("SureEnter/title"));
        Program.Click("SureEnter/Sure");
        Assert.Equal("Tip 银两不足", Calls());
        Assert.Equal("", Text("List"));

        // Only the panel's coins are reset to 500, so entering leaves 500 - 100 = 400.
        AddStoryView.InitStory("500", "recommend");
        EnterRecommended();
        Assert.Equal(400, StoryView._Coin);
        Assert.Equal("山中客栈 / 张三 | 渡口夜话 / 李四 | 无字之书 / 王五", Text("List"));
        Assert.Equal(2, Page("ShowStage"));

        // Leaving for My books and coming back asks no second confirmation and charges nothing:
        // calls still hold a single SendCoin.
        Program.Click("Btn_1");
        Program.Click("Btn_2");
        Assert.False(Program.Find("SureEnter").visible);
        Assert.Equal("Tip 银两不足|SendCoin -100", Calls());
        Assert.Equal("山中客栈 / 张三 | 渡口夜话 / 李四 | 无字之书 / 王五", Text("List"));
    }

    [Fact]
    public void ReadingShowsALocalOrDownloadedTextAndTellsOfAMissingBook()
    {
        string downloaded = Application.dataPath + "/Resources/StoryTxt/2.txt";
        File.Delete(downloaded);
        Environment.SetEnvironmentVariable("STORY_SERVER", "http://127.0.0.1:8765/");
        string folder = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/StoreTxt"));
        Process server = Process.Start("python3", "-m http.server 8765 --bind 127.0.0.1 --directory " + folder);
        try
        {
            for (int i = 0; i < 50 && !GameHelp.WebFileExist("http://127.0.0.1:8765/2.txt"); i++)
                Thread.Sleep(100);
            Program.Start(1500, "read");
            EnterRecommended();

            // Item 1 is 渡口夜话, id 2: its text comes from the server and is saved locally, and Copy
            // stays hidden because the player already owns it.
            Program.Click("List/1");
            Assert.Equal(1, Page("ShowStory"));
            Assert.Equal("渡口夜话", Text("BookName"));
            Assert.Equal("李四", Text("ByName"));
            Assert.Equal(File.ReadAllText(folder + "/2.txt"), Text("Txt"));
            Assert.True(File.Exists(downloaded));
            Assert.False(Program.Find("Copy").visible);

            Program.Click("QuitPanel");
            Program.Click("List/0");
            Assert.StartsWith("雪夜", Text("Txt"));
            Assert.True(Program.Find("Copy").visible);

            Program.Click("QuitPanel");
            // Item 2 has no text to show: the panel shows 查无此书 with no Copy and no wait box, and
            // the tip is recorded after the entry fee.
            Program.Click("List/2");
            Assert.Equal("查无此书", Text("Txt"));
            Assert.False(Program.Find("Copy").visible);
            Assert.False(Program.Find("Wait").visible);
            Assert.Equal("SendCoin -100|Tip 这本书不见了\n试试别的书本", Calls());

            //空的文本也打开, 等待框关掉
            Program.Click("QuitPanel");
            // An empty local text for id 3; the finally deletes it so that the missing-book case
            // above holds again on the next run.
            File.WriteAllText(Application.dataPath + "/Resources/StoryTxt/3.txt", "");
            Program.Click("List/2");
            Assert.Equal(1, Page("ShowStory"));
            Assert.Equal("", Text("Txt"));
            Assert.False(Program.Find("Wait").visible);
        }
        finally
        {
            File.Delete(Application.dataPath + "/Resources/StoryTxt/3.txt");
            server.Kill();
            server.WaitForExit();
        }
    }

    [Fact]
    public void BuyingAStoryIsRefusedWhenOwnedOrTooPoorElseOwned()
    {
        Program.Start(1500, "buy");
        EnterRecommended();
        Program.Click("List/0");
        Program.Click("Copy");
        // 1500 - 100 for entering = 1400, shown in the buy confirmation.
        Assert.Equal("当前银两: 1400", Text("SureCopy/title"));

        // Owning id 1 makes the server answer -1; RemoveAt(1) takes it out again, since the seeded
        // story sits at index 0.
        GameServer.Owned.Add((1, "山中客栈", "张三"));
        Program.Click("SureCopy/Sure");
        GameServer.Owned.RemoveAt(1);
        // 900 is below the price of 1000 (see SendCoin -1000), so the server answers 1; with 1500
        // it answers 0, takes the 1000 and adds the story, leaving the panel 1400 - 1000 = 400.
        GameServer.Coins = 900;
        Program.Click("SureCopy/Sure");
        GameServer.Coins = 1500;
        Program.Click("SureCopy/Sure");

        Assert.Equal("SendCoin -100|Tip 已经购买过l|Tip 金钱不够|SendCoin -1000|Tip 购买成功", Calls());
        Assert.Equal(400, StoryView._Coin);
        Assert.False(Program.Find("Copy").visible);
        Assert.False(Program.Find("SureCopy").visible);
        Program.Click("Btn_1");
        Assert.Equal("渡口夜话 / 李四 | 山中客栈 / 张三", Text("List"));
    }

    [Fact]
    public void BackGoesToTheListThenTheModulesThenClosesWithSounds()
    {
        Program.Start(1500, "back");
        // Back steps one level per click: story to list (ShowStory 0, ShowStage 2), list to module
        // choice (ShowStage 0), then closes the panel.
        string log = Log(() =>
        {
            EnterRecommended();
            Program.Click("List/0");
            Program.Click("QuitPanel");
            Assert.Equal(0, Page("ShowStory"));
            Assert.Equal(2, Page("ShowStage"));
            Program.Click("QuitPanel");
            Assert.Equal(0, Page("ShowStage"));
            // The key is the nickname followed by _TingXi: 1 while the panel is open, 0 once it is
            // closed, which GetInt also gives for a deleted key.
            Assert.Equal(1, PlayerPrefs.GetInt("back_TingXi"));
            Program.Click("QuitPanel");
        });
        Assert.Equal("SendCoin -100|ShowPanel JiangHu", Calls());
        Assert.Equal(0, PlayerPrefs.GetInt("back_TingXi"));
        Assert.Contains("sound/Click", log);
        Assert.Contains("sound/打开页面", log);
        Assert.Contains("sound/关闭页面", log);
    }
}
