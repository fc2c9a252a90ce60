/*
 * Loads binary-serialized configuration tables and answers lookups on them. LoadAll must run
 * before either getter, since both read p_Story. Load picks a platform-specific file, deserializes
 * it with BinaryFormatter and lets ExcelDataBinder turn away any type outside a fixed list.
 */
using ExcelData;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.Runtime.Serialization;

[Serializable]
public class ExcelDataManager
{
    public ExcelData.Story p_Story;

    public StoryItem GetStoryItemByID(int id)
    {
        StoryItem item = null;
        // A missing id leaves item null, so the caller gets null after the error is logged rather
        // than an exception.
        p_Story.Dict.TryGetValue(id, out item);
        if (item == null)
            UnityEngine.Debug.LogError("can't find the id " + id + " in Story");
        return item;
    }

    public List<StoryItem> GetStoryItemAll()
    {
        return p_Story.Dict.Values.ToList();
    }

    public void LoadAll()
    {
        p_Story = Load("Story") as ExcelData.Story;
    }

    private object Load(string name)
    {
        IFormatter formatter = new BinaryFormatter();
        formatter.Binder = new ExcelDataBinder();
        string path = "";

        // On Android the file comes from persistent data, elsewhere from Resources/BinConfigData
        // under the data folder; for example "Story" becomes Story.bytes. A missing file throws
        // from ReadAllBytes.
        if (Root._IsAndroid)
        {
            path = UnityEngine.Application.persistentDataPath + string.Format("/{0}.bytes", name);

        }
        else
        {
            path = UnityEngine.Application.dataPath + string.Format("/Resources/BinConfigData/{0}.bytes", name);
        }
        byte[] buffer = File.ReadAllBytes(path);
        Stream stream = new MemoryStream(buffer);
        object data = formatter.Deserialize(stream);
        stream.Close();

        return data;
    }

    //配置表只反序列化这几种类型, 其他类型一律拒绝
    private class ExcelDataBinder : SerializationBinder
    {
        private static readonly Type[] allowed = { typeof(ExcelData.Story), typeof(StoryItem), typeof(Dictionary<int, StoryItem>),
            typeof(KeyValuePair<int, StoryItem>), EqualityComparer<int>.Default.GetType() };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for a name it cannot resolve, and null is not in the list,
            // so unresolved names are refused along with resolved types outside it.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (Array.IndexOf(allowed, type) < 0)
                throw new SerializationException("type not allowed in config: " + typeName);
            return type;
        }
    }
}
