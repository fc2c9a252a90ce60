// Game-server stand-in: holds the player's coins, the stories the player owns and the nicknames of user ids,
// and answers HaveStory, StoryUN and StoryCopy from that state and the request. The host seeds it.
using System.Collections.Generic;

public static class GameServer
{
    public static int Coins;
    public static List<(int id, string name, string author)> Owned = new List<(int, string, string)>();
    public static Dictionary<string, string> Nicknames = new Dictionary<string, string>();

    public static byte[] Handle(byte[] request)
    {
        ProtocolBytes protocol = new ProtocolBytes { bytes = request };
        ProtocolBytes reply = new ProtocolBytes();
        int start = 0;
        string name = protocol.GetString(start, ref start);
        reply.AddString(name);
        switch (name)
        {
            case "HaveStory":
                reply.AddInt(Owned.Count);
                foreach (var story in Owned)
                {
                    reply.AddString(story.id.ToString());
                    reply.AddString(story.author);
                    reply.AddString(story.name);
                }
                break;
            case "StoryUN":
                //只回复认识的用户
                List<string> known = new List<string>();
                int count = protocol.GetInt(start, ref start);
                for (int i = 0; i < count; i++)
                {
                    string userId = protocol.GetString(start, ref start);
                    if (Nicknames.ContainsKey(userId))
                        known.Add(userId);
                }
                reply.AddInt(known.Count);
                foreach (string userId in known)
                {
                    reply.AddString(userId);
                    reply.AddString(Nicknames[userId]);
                }
                break;
            case "StoryCopy":
                protocol.GetString(start, ref start);
                string author = protocol.GetString(start, ref start);
                int id = protocol.GetInt(start, ref start);
                string storyName = protocol.GetString(start, ref start);
                int price = protocol.GetInt(start, ref start);
                //-1 已拥有, 1 银两不够, 0 成功
                int result = Owned.Exists(story => story.id == id) ? -1 : Coins < price ? 1 : 0;
                reply.AddInt(result);
                if (result == 0)
                {
                    Coins -= price;
                    Owned.Add((id, storyName, author));
                    reply.AddString(id.ToString());
                    reply.AddString(storyName);
                    reply.AddString(author);
                }
                break;
        }
        return reply.bytes;
    }
}
