/*
 * Drives a FairyGUI story-reading panel. Awake builds the panel and caches its children, OnEnable
 * resets it to the module chooser, and Start reads the story config rows, picks file paths,
 * fetches Lua callbacks and wires button handlers. Module 1 lists books the player owns and module
 * 2 lists recommendations built from server replies; module 2 costs 100 coins once, remembered in
 * PlayerPrefs. Opening a book reads its text from disk or downloads it first, and buying sends a
 * request whose reply updates the owned list and the static coin count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExcelData;
using FairyGUI;
using XLua;

namespace HotFix_Project
{
    /// <summary>
    /// Plain row for one listed story. Only InitStoryData stores a user ID in authorId; owned and
    /// bought rows set it empty and ranking rows leave it null.
    /// </summary>
    public struct StoryItems
    {
        public int storyId;
        public string authorId;
        public string authorName;
        public string storyName;
    }
}

namespace HotFix_Project
{
    public class AddStoryView
    {
        /// <summary>
        /// Adds StoryView only when none is present, so repeated calls do not stack a second panel
        /// with its own handlers.
        /// </summary>
        public static void Add(GameObject go)
        {
            if (go.GetComponent<StoryView>() == null)
                go.AddComponent<StoryView>();
        }

        /// <summary>
        /// Must run before StoryView's Awake, which builds the PlayerPrefs key from _NickName;
        /// int.Parse throws if coin is not a whole number.
        /// </summary>
        public static void InitStory(string coin,string nickName)
        {
            StoryView._Coin = int.Parse(coin);
            StoryView._NickName = nickName;
        }
    }

    public class StoryView : MonoBehaviour
    {
        /// <summary>
        /// Recommended rows, filled by InitStoryData and reused on later visits to module 2.
        /// </summary>
        private List<StoryItems> _StoryDataLsit;
        /// <summary>
        /// Books the player owns; filled from the HaveStory reply and by successful purchases, and
        /// checked by ShowCopy.
        /// </summary>
        private List<StoryItems> _HaveStoryItem;
        private List<StoryItems> _StoryLastMTopTen;
        private List<StoryItems> _StoryLastYTopTen;
        private List<StoryItem> _StoryItem;

        private string LOCAL_RES_PATH;
        private string SERVER_PATH;

        private LuaFunction luaShowPanel;
        private LuaFunction luaShowTip;
        private LuaFunction luaSendCoin;

        public bool _StartOver =false;
        /// <summary>
        /// PlayerPrefs key marking that module 2 was paid for; for nickname p1 it is p1_TingXi.
        /// </summary>
        public string _PPHavePayCoin;
        /// <summary>
        /// Static so InitStory can set it before any panel exists; local deductions are mirrored to
        /// Lua through luaSendCoin with a negative amount.
        /// </summary>
        public static int _Coin;
        public static string _NickName;
        public int _CopyPrice = 1000;

        /// <summary>
        /// 0 is the chooser, 1 and 2 the modules; SetList copies this value into the ShowStage
        /// controller.
        /// </summary>
        public int _StoryStage;         //界面模块

        /// <summary>
        /// Points at _HaveStoryItem or _StoryDataLsit rather than a copy; RenderListItem and
        /// ShowStoryContent index into it.
        /// </summary>
        public List<StoryItems> _SelectStoryList;
        /// <summary>
        /// The row last opened for reading; OnClickSureCopy buys this one.
        /// </summary>
        public StoryItems _SelectStory;

        public UIPanel _Panel;
        public GComponent _UI;

        public GButton _QuitPanel;    //关闭界面
        public GList _List;         //书籍列表
        public GTextField _BookName;    //本书名称
        public GTextField _ByName;      //谁的
        public GLabel _Txt;           //本书内容
        public GButton _Copy;         //复制
        public GLabel _Wait;          //等待
        public GLabel _SureCopy;        //确认复制
        public GButton _SureBtn;        //确认复制
        public GButton _CancelBtn;      //取消复制

        /// <summary>
        /// Children are named Btn_1 and Btn_2, and the digit after the underscore is the module
        /// index read by OnClickEnterModule.
        /// </summary>
        public GButton[] _Btn;          //选择模块的按钮
        public GLabel _SureEnter;       //确认进入
        public GButton _SureEnterBtn;
        public GButton _CancelEnterBtn;

        /// <summary>
        /// ShowStory index 0 shows the book list and 1 the reading view.
        /// </summary>
        public Controller _ShowStoryCon;    //阅读书籍
        public Controller _ShowStageCon;    //选择模块


        #region 初始化

        /// <summary>
        /// Needs a UIPanel component already on this GameObject; the UI is built and every child
        /// looked up here so that OnEnable, which runs next, can use them.
        /// </summary>
        private void Awake()
        {
            _StoryItem = new List<StoryItem>();
            _StoryDataLsit = new List<StoryItems>();
            _HaveStoryItem = new List<StoryItems>();
            _StoryLastMTopTen = new List<StoryItems>();
            _StoryLastYTopTen = new List<StoryItems>();
            _SelectStoryList = new List<StoryItems>();
            _StartOver = false;
            _PPHavePayCoin = _NickName+"_TingXi";
            _CopyPrice = 1000;
            //加载fui资源 Story
            if (!ABLoad._Instance.IsContains("story_fui"))
            {
                UIPackage.AddPackage(ABLoad._Instance.LoadUIAssetBundle("story_fui"), ABLoad._Instance.LoadUIAssetBundle("storyres"));
            }

            _Panel = this.GetComponent<UIPanel>();
            // Package and component names must be set before CreateUI, which builds the component
            // that _Panel.ui then returns.
            _Panel.packageName = "Story";
            _Panel.componentName = "StoryCom";
            _Panel.SetSortingOrder(0, true);
            _Panel.CreateUI();

            _UI = _Panel.ui;
            _QuitPanel = _UI.GetChild("QuitPanel").asButton;
            _List = _UI.GetChild("List").asList;
            _BookName = _UI.GetChild("BookName").asTextField;
            _ByName = _UI.GetChild("ByName").asTextField;
            _Txt = _UI.GetChild("Txt").asLabel;
            _Copy = _UI.GetChild("Copy").asButton;
            _ShowStoryCon = _UI.GetController("ShowStory");
            _ShowStageCon = _UI.GetController("ShowStage");

            _Wait = _UI.GetChild("Wait").asLabel;

            _SureCopy = _UI.GetChild("SureCopy").asLabel;
            _SureBtn = _SureCopy.GetChild("Sure").asButton;
            _CancelBtn = _SureCopy.GetChild("Cancel").asButton;

            _Btn = new GButton[2];
            for (int i=0; i<_Btn.Length; i++)
            {
                _Btn[i] = _UI.GetChild("Btn_" + (i + 1)).asButton;
            }
            _SureEnter = _UI.GetChild("SureEnter").asLabel;
            _SureEnterBtn = _SureEnter.GetChild("Sure").asButton;
            _CancelEnterBtn = _SureEnter.GetChild("Cancel").asButton;
        }

        /// <summary>
        /// Runs on every show, so the panel always reopens on the chooser with both dialogs and the
        /// wait label hidden, while the cached lists are kept.
        /// </summary>
        private void OnEnable()
        {
            _ShowStageCon.selectedIndex = 0;
            _StoryStage = 0;
            OnClickCancelCopy();
            OnClickCancelEnter();
            _Wait.visible = false;
        }

        //初始化
        private void Start()
        {
            // GameManager's Awake must already have loaded the config tables.
            _StoryItem = GameManager._Instance._ExcelDataManager.GetStoryItemAll();
            // The STORY_SERVER environment variable overrides the built-in download base.
            SERVER_PATH = Environment.GetEnvironmentVariable("STORY_SERVER") ?? "https://storage.example/StoreTxt/";
            // Local text paths follow the same platform split as the config files: persistent data
            // on Android, Resources/StoryTxt elsewhere.
            if (Root._IsAndroid)
            {
                LOCAL_RES_PATH = Application.persistentDataPath + "/";
            }
            else
            {
                LOCAL_RES_PATH = Application.dataPath + "/Resources/StoryTxt/";
            }

            luaShowPanel = AddLuaScript.luaEnv.Global.Get<LuaFunction>("CallLuaShowPanel");
            luaShowTip = AddLuaScript.luaEnv.Global.Get<LuaFunction>("CallLuaShowTip");
            luaSendCoin = AddLuaScript.luaEnv.Global.Get<LuaFunction>("SendCoin");
            // Handlers are added in Start, not OnEnable, so each is registered once per component
            // however often the panel is shown.
            _List.onClickItem.Add(OnClickListItem);
            _QuitPanel.onClick.Add(OnClickQuitPanel);
            _Copy.onClick.Add(OnClickCopy);
            _SureBtn.onClick.Add(OnClickSureCopy);
            _CancelBtn.onClick.Add(OnClickCancelCopy);
            for (int i=0; i<_Btn.Length; i++)
            {
                _Btn[i].onClick.Add(OnClickEnterModule);
            }
            _SureEnterBtn.onClick.Add(OnClickSureEnter);
            _CancelEnterBtn.onClick.Add(OnClickCancelEnter);
            ClickSound();

            // A virtual list creates rows only for visible items, which is why OnClickListItem
            // maps a child index to an item index.
            _List.SetVirtual();
            _StartOver = true;
        }

        // Update is called once per frame
        void Update()
        {

        }

        // 获取可操作的所有故事 ID 和书名 
        private void GetStoryUserNameAll()
        {
            // Request layout: the name StoryUN, the row count, then each config row's userId in
            // config order; duplicate user IDs are sent as they are.
            ProtocolBytes protocol = new ProtocolBytes();
            protocol.AddString("StoryUN");
            protocol.AddInt(_StoryItem.Count);
            if (_StoryItem.Count > 0)
            {
                for (int i=0; i< _StoryItem.Count; i++)
                {
                    protocol.AddString(_StoryItem[i].userId);
                }
            }
            NetMgr._SrvConn.Send(protocol, GetStoryUserNameBack);

        }

        /// <summary>
        /// Reply layout: name, count, then count pairs of user ID and nickname. Two pairs add at
        /// most two rows, and a pair whose ID matches no config row adds none; the list is shown
        /// even when empty.
        /// </summary>
        private void GetStoryUserNameBack(ProtocolBytes protocolBytes)
        {
            // start is advanced past each field by the ref reads, so fields must be read in exact
            // reply order.
            int start = 0;
            string protocolName = protocolBytes.GetString(start, ref start);
            int count = protocolBytes.GetInt(start, ref start);
            if (count > 0)
            {
                for (int i=0; i< count; i++)
                {
                    string userId = protocolBytes.GetString(start, ref start);
                    string userNickName = protocolBytes.GetString(start, ref start);
                    InitStoryData(userId, userNickName);
                }
            }
            _SelectStoryList = _StoryDataLsit;
            SetList();
        }

        private void InitStoryData(string id,string name)
        {
            // The struct is left unassigned, so all four fields must be set before Add for the
            // code to compile.
            StoryItems youStory;
            // Stops at the first config row with this user ID, so an author with several stories
            // yields only the first; a repeated ID in the reply adds the row again.
            for (int i=0; i< _StoryItem.Count; i++)
            {
                if (_StoryItem[i].userId == id)
                {
                    youStory.storyId = _StoryItem[i].id;
                    youStory.storyName = _StoryItem[i].name;
                    youStory.authorId = id;
                    youStory.authorName = name;
                    _StoryDataLsit.Add(youStory);
                    break;
                }
            }
        }
        #endregion

        #region 读取文件内容

        /// <summary>
        /// For story 12 this reads 12.txt under LOCAL_RES_PATH when present; otherwise it checks
        /// and downloads 12.txt under SERVER_PATH, both synchronously within this call.
        /// </summary>
        private string ReadStory(string fileName)
        {
            //优先查找本地。本地没有再下载
            string path = LOCAL_RES_PATH + fileName + ".txt";
            string downLoadPath = SERVER_PATH + fileName + ".txt";
            string txt = "";
            Debug.Log("下载地址:" + path + "服务器:" + downLoadPath);
            if (GameHelp.IsFileExist(path))
            {
                // A failed read yields an empty string, not the not-found text, so the copy button
                // can still appear.
                txt = GameHelp.ReadFileTxt(path);
            }
            else
            {
               if (GameHelp.WebFileExist(downLoadPath))
                {
                    GameHelp.HttpDownLoad(downLoadPath, path);
                    txt = GameHelp.ReadFileTxt(path);
                }
               else
                {
                    // The not-found text returned here is compared literally in
                    // SetStoryContentInfo to hide the copy button, so both must stay identical.
                    luaShowTip.Call(1, "这本书不见了\n试试别的书本");
                    _Wait.visible = false;
                    txt = "查无此书";
                }
            }
             return txt;
        }

        #endregion

        #region 复制导故事

        //向服务器发送复制故事请求
        private void CopyStory(string authorId,string authorNickName,int storyId,string storyName,int price)
        {
            NetEvent._Instant.SendDataM(CopyStoryBack, "StoryCopy",authorId,authorNickName,storyId,storyName,price);
        }

        /// <summary>
        /// Reply layout: name, result code, and only when the code is 0 the story ID as a string,
        /// story name and author name. Codes 0, -1 and 1 mean bought, already owned and too few
        /// coins; any other code only hides the wait label.
        /// </summary>
        private void CopyStoryBack(ProtocolBytes protocolBytes)
        {
            int start = 0;
            string protocolName = protocolBytes.GetString(start, ref start);
            int result = protocolBytes.GetInt(start, ref start); 
            StoryItems youStory =new StoryItems();
            if (result==0)
            {
                youStory.storyId = int.Parse(protocolBytes.GetString(start, ref start));
                youStory.storyName = protocolBytes.GetString(start, ref start);
                youStory.authorName = protocolBytes.GetString(start, ref start);
                youStory.authorId = "";
            }
            _Wait.visible = false;

            switch (result)
            {
                case 0:
                    _HaveStoryItem.Add(youStory);
                    _Copy.visible = false;
                    OnClickCancelCopy();
                    // The same _CopyPrice sent with the request is deducted locally and reported
                    // to Lua as a negative amount; with 5000 coins the result is 4000.
                    _Coin -= _CopyPrice;
                    luaSendCoin.Call(-_CopyPrice);
                    luaShowTip.Call(1, "购买成功");
                    break;
                case -1:
                    luaShowTip.Call(1, "已经购买过l");
                    break;
                case 1:
                    luaShowTip.Call(1, "金钱不够");
                    break;
            }
        }
        #endregion

        #region 我拥有的书籍

        //获取我已经有得书籍
        private void GetWeHaveBuyStory()
        {
            NetEvent._Instant.SendDataM(GetWeBuyStoyBack, "HaveStory");
        }

        /// <summary>
        /// Reply rows are ID string, author name, story name, an order unlike the ranking replies;
        /// rows are appended to any already in _HaveStoryItem before the list is shown.
        /// </summary>
        private void GetWeBuyStoyBack(ProtocolBytes protocolBytes)
        {
            int start = 0;
            string protocolName = protocolBytes.GetString(start, ref start);
            int count = protocolBytes.GetInt(start, ref start);
            if (count>0)
            {
                for (int i=0; i<count; i++)
                {
                    StoryItems youStory;
                    youStory.storyId = int.Parse(protocolBytes.GetString(start, ref start));
                    youStory.authorName = protocolBytes.GetString(start, ref start);
                    youStory.storyName = protocolBytes.GetString(start, ref start);
                    youStory.authorId = "";
                    _HaveStoryItem.Add(youStory);
                }
            }
            _SelectStoryList = _HaveStoryItem;
            SetList();
        }
        #endregion

        #region  上月& 去年 排行榜榜单

        private void GetMonthTopTen()
        {
            NetEvent._Instant.SendDataM(GetMonthTopTenBack, "StoryMTen");
        }

        /// <summary>
        /// Rows are ID string, story name, author name. Reusing one struct variable works because
        /// List.Add stores a copy; the rows are stored without refreshing the list.
        /// </summary>
        private void GetMonthTopTenBack(ProtocolBytes protocolBytes)
        {
            StoryItems youStory = new StoryItems();
            int start = 0;
            string protocolName = protocolBytes.GetString(start, ref start);
            int count = protocolBytes.GetInt(start, ref start);
            Debug.LogError("上月排行榜前十" + count);
            for (int i = 0; i < count; i++)
            {
                youStory.storyId = int.Parse(protocolBytes.GetString(start, ref start));
                youStory.storyName = protocolBytes.GetString(start, ref start);
                youStory.authorName = protocolBytes.GetString(start, ref start);
                Debug.LogError(youStory.storyId.ToString()+ youStory.storyName+ youStory.authorName+"上月排行榜");
                _StoryLastMTopTen.Add(youStory);
            }
        }

        private void GetYearTopTen()
        {
            NetEvent._Instant.SendDataM(GetYearTopTenBack, "StoryYTen");
        }

        private void GetYearTopTenBack(ProtocolBytes protocolBytes)
        {
            StoryItems youStory = new StoryItems();
            int start = 0;
            string protocolName = protocolBytes.GetString(start, ref start);
            int count = protocolBytes.GetInt(start, ref start);
            for (int i = 0; i < count; i++)
            {
                youStory.storyId = int.Parse(protocolBytes.GetString(start, ref start));
                youStory.storyName = protocolBytes.GetString(start, ref start);
                youStory.authorName = protocolBytes.GetString(start, ref start);
                _StoryLastYTopTen.Add(youStory);
            }
        }
        #endregion


        #region 点击事件

        //所有按钮点击音效点击音效
        void ClickSound()
        {
            // Sound callbacks are extra handlers on the same events: list items play both the
            // click and open sounds, and so does the confirm-copy button.
            _List.onClickItem.Add(GameHelp.ClickSound);
            _List.onClickItem.Add(GameHelp.OpenSound);
            _QuitPanel.onClick.Add(GameHelp.ClickSound);
            _Copy.onClick.Add(GameHelp.ClickSound);
            _SureBtn.onClick.Add(GameHelp.ClickSound);
            _SureBtn.onClick.Add(GameHelp.OpenSound);
            _CancelBtn.onClick.Add(GameHelp.ClickSound);
            for (int i = 0; i < _Btn.Length; i++)
            {
                _Btn[i].onClick.Add(GameHelp.ClickSound);
            }
            _SureEnterBtn.onClick.Add(GameHelp.ClickSound);
            _CancelEnterBtn.onClick.Add(GameHelp.ClickSound);
        }

        //退出页面或回到上一级
        private void OnClickQuitPanel()
        {
            // Backs out one level per press: reading view to list, module to chooser, then leaves
            // for the Lua JiangHu panel. Deleting the pay key on leaving means module 2 asks for
            // payment again on the next visit.
            if (_ShowStoryCon.selectedIndex !=0)
            {
                _ShowStoryCon.selectedIndex = 0;    //等于零时时是这书列表
                GameHelp.CloseSound();
            }
            else if (_ShowStageCon.selectedIndex !=0)
            {
                _ShowStageCon.selectedIndex = 0;
            }
            else
            {
                GameHelp.CloseSound();
                luaShowPanel.Call("JiangHu");
                PlayerPrefs.DeleteKey(_PPHavePayCoin);
            }
        }

        //点击书中某一条目开始阅读
        private void OnClickListItem(EventContext context)
        {
            // The clicked row's child index is turned into a data index because the virtual list
            // reuses rows.
            int index = _List.GetChildIndex((GButton)context.data);
            int datItemIndex = _List.ChildIndexToItemIndex(index);
            ShowStoryContent(datItemIndex);
        }
        //购买故事
        private void OnClickCopy()
        {
            _SureCopy.visible = true;
            // ShowType 1 is the confirm state; the title's t variable then shows the current coin
            // count.
            _SureCopy.GetController("ShowType").selectedIndex = 1;              //确认复制
            GTextField txt = _SureCopy.GetChild("title").asTextField;
            txt.SetVar("t", _Coin.ToString()).FlushVars();
        }

        private void OnClickSureCopy()
        {
            // The wait label stays up until CopyStoryBack hides it.
            CopyStory(_SelectStory.authorId,_SelectStory.authorName,_SelectStory.storyId,_SelectStory.storyName,_CopyPrice);
            _Wait.visible = true;
        }

        private void OnClickCancelCopy()
        {
            _SureCopy.visible = false;
        }

        //进入其他模式
        private void OnClickEnterModule(EventContext context)
        {

            GObject go = (GButton)context.sender;
            // A sender named Btn_2 splits to "2", giving module 2. GetInt returns 0 when the key
            // is missing, so an unpaid module 2 opens the confirm dialog first.
            int index = int.Parse(go.name.Split('_')[1]);
            _StoryStage = index;
            if (index ==2 && PlayerPrefs.GetInt(_PPHavePayCoin)!=1)
            {
                _SureEnter.visible = true;
                _SureEnter.GetController("ShowType").selectedIndex = 1;              //确认进入
                GTextField txt = _SureEnter.GetChild("title").asTextField;
                txt.SetVar("t", _Coin.ToString()).FlushVars();
            }
            else
            {
                DownLoadOrSet(index);
            }
        }

        private void OnClickSureEnter()
        {
            // Entry costs 100 coins: with 150 the player keeps 50, and the key is set so later
            // entries skip the dialog until it is deleted on leaving. The dialog closes in both
            // branches.
            if (_Coin < 100)
            {
                luaShowTip.Call(1, "银两不足");
            }
            else
            {
                DownLoadOrSet(2);
                PlayerPrefs.SetInt(_PPHavePayCoin,1);
                _Coin = _Coin - 100;
                luaSendCoin.Call(-100);
            }
            OnClickCancelEnter();
        }

        private void OnClickCancelEnter()
        {
            _SureEnter.visible = false;
        }

        //下载或者 赋值
        private void DownLoadOrSet(int index)
        {
            // Cached lists are shown directly, and an empty one is fetched with its reply calling
            // SetList. Entering module 2 with no owned list also requests it, filling
            // _HaveStoryItem for ShowCopy.
            _Wait.visible = true;
            if (index == 1)
            {
                if (_HaveStoryItem.Count == 0)
                {
                    GetWeHaveBuyStory();      //我拥有的书籍

                }
                else
                {
                    _SelectStoryList = _HaveStoryItem;
                    SetList();
                }

            }
            else if (index == 2)
            {
                if (_StoryDataLsit.Count == 0)
                {
                    if (_HaveStoryItem.Count == 0)
                    {
                        GetWeHaveBuyStory();
                    }
                    GetStoryUserNameAll();  //热门推荐
                }
                else
                {
                    _SelectStoryList = _StoryDataLsit;
                    SetList();
                }
            }

        }

        //设置列表
        private void SetList()
        {
            // The renderer is set before numItems because setting numItems renders rows through
            // it; the controller then switches to the current module page.
            _List.itemRenderer = RenderListItem;
            _List.numItems = _SelectStoryList.Count;
            _ShowStageCon.selectedIndex = _StoryStage;
            _Wait.visible = false;
        }

        //列表
        private void RenderListItem(int index, GObject obj)
        {
            GButton item = obj.asButton;

                // Each row shows the story name as its title and the author name in its By child.
                item.title = _SelectStoryList[index].storyName;
                item.GetChild("By").text = _SelectStoryList[index].authorName;

        }

        //展示内容区域
        private void ShowStoryContent(int index)
        {
            // Reads the text synchronously, then hands it to the coroutine for display.
            _Wait.visible = true;
            _SelectStory = _SelectStoryList[index];
            string txt = ReadStory(_SelectStory.storyId.ToString());
            StartCoroutine(SetStoryContentInfo(_SelectStory.storyId, _SelectStory.storyName, _SelectStory.authorName, txt));
        }

        //展示内容区域--设置转换成功后的显示数据
        IEnumerator SetStoryContentInfo(int storyId, string storyNname, string authorName, string cont)
        {
            // ReadStory returns text, an empty string or the not-found text, never null, so this
            // wait is met at once.
            yield return new WaitUntil(() => cont != null);

            _BookName.text = storyNname;
            _ByName.text = authorName;
            _Txt.title = cont;

            _ShowStoryCon.selectedIndex = 1;

            if (cont == "查无此书")
            {
                ShowCopy(storyId,true);
            }
            else
            {
                ShowCopy(storyId, false);
            }

            _Wait.visible = false;
        }

        //显示复制按钮
        private void ShowCopy(int storyId,bool isNull)
        {
            // The copy button shows only for a found book the player does not own, checked by a
            // linear search on storyId.
            bool showCopy = true;
            //没有内容
            if (isNull)
            {
                showCopy= false;
              
            }
            else
            {
                //有内容 已购买则不显示复制按钮
                if (_HaveStoryItem.Count > 0)
                {
                    for (int i = 0; i < _HaveStoryItem.Count; i++)
                    {
                        if (_HaveStoryItem[i].storyId == storyId)
                        {
                            showCopy = false;
                            break;
                        }
                    }
                }
               
                }
            _Copy.visible = showCopy;
        }

        #endregion
    }
}
