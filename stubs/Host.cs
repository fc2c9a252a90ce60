// Stand-ins for the host game's own classes that load and serve this hot-fix assembly:
// platform flag, asset bundles, audio (logs what it would play), the Lua state and the network to the game server.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using XLua;

public class Root
{
    public static bool _IsAndroid = false;
}

public class ABLoad
{
    public static ABLoad _Instance = new ABLoad();

    private readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

    public bool IsContains(string name)
    {
        return bundles.ContainsKey(name);
    }

    public AssetBundle LoadUIAssetBundle(string name)
    {
        AssetBundle bundle = AssetBundle.LoadFromFile(Application.dataPath + "/StreamingAssets/" + name);
        bundles[name] = bundle;
        return bundle;
    }
}

//没有声卡: 只记下要播放的音效
public class AudioManager
{
    public static AudioManager _Instance = new AudioManager();

    public void CreateEffectSound(string bundleName, string clipName)
    {
        Debug.Log("sound " + bundleName + "/" + clipName);
    }
}

public class AddLuaScript
{
    public static LuaEnv luaEnv = new LuaEnv();
}

//协议: int32 和 (int32 长度 + UTF-8) 字符串依次排列
public class ProtocolBytes
{
    public byte[] bytes = new byte[0];

    public void AddString(string str)
    {
        byte[] data = Encoding.UTF8.GetBytes(str);
        AddInt(data.Length);
        Append(data);
    }

    public void AddInt(int num)
    {
        Append(BitConverter.GetBytes(num));
    }

    public string GetString(int start, ref int end)
    {
        int length = GetInt(start, ref end);
        string str = Encoding.UTF8.GetString(bytes, end, length);
        end += length;
        return str;
    }

    public int GetInt(int start, ref int end)
    {
        end = start + 4;
        return BitConverter.ToInt32(bytes, start);
    }

    private void Append(byte[] data)
    {
        byte[] all = new byte[bytes.Length + data.Length];
        bytes.CopyTo(all, 0);
        data.CopyTo(all, bytes.Length);
        bytes = all;
    }
}

public class Connection
{
    internal readonly Queue<(Action<ProtocolBytes> callback, byte[] reply)> replies = new Queue<(Action<ProtocolBytes>, byte[])>();

    //请求交给游戏服务器, 回复在之后的一帧由 NetMgr 发出
    public void Send(ProtocolBytes protocol, Action<ProtocolBytes> callback)
    {
        replies.Enqueue((callback, GameServer.Handle(protocol.bytes)));
    }
}

public class NetMgr : MonoBehaviour
{
    public static Connection _SrvConn = new Connection();

    void Update()
    {
        for (int n = _SrvConn.replies.Count; n > 0; n--)
        {
            var (callback, reply) = _SrvConn.replies.Dequeue();
            callback(new ProtocolBytes { bytes = reply });
        }
    }
}

public class NetEvent
{
    public static NetEvent _Instant = new NetEvent();

    //协议名, 然后按顺序写入每个参数 (int 或字符串)
    public void SendDataM(Action<ProtocolBytes> callback, string name, params object[] args)
    {
        ProtocolBytes protocol = new ProtocolBytes();
        protocol.AddString(name);
        foreach (object arg in args)
        {
            if (arg is int num)
                protocol.AddInt(num);
            else
                protocol.AddString(arg.ToString());
        }
        NetMgr._SrvConn.Send(protocol, callback);
    }
}
