// XLua replacement, handed on to NLua (Lua 5.4): the Lua state, its global table and function calls.
using System.Text;

namespace XLua
{
    public class LuaEnv
    {
        private readonly NLua.Lua lua = new NLua.Lua();

        public LuaTable Global { get; }

        public LuaEnv()
        {
            lua.State.Encoding = Encoding.UTF8;
            Global = new LuaTable(lua);
        }

        public object[] DoString(string chunk)
        {
            return lua.DoString(chunk);
        }
    }

    public class LuaTable
    {
        private readonly NLua.Lua lua;

        internal LuaTable(NLua.Lua lua)
        {
            this.lua = lua;
        }

        public T Get<T>(string key)
        {
            object value = lua[key];
            if (value is NLua.LuaFunction function)
                value = new LuaFunction(function);
            return (T)value;
        }
    }

    public class LuaFunction
    {
        private readonly NLua.LuaFunction function;

        internal LuaFunction(NLua.LuaFunction function)
        {
            this.function = function;
        }

        public object[] Call(params object[] args)
        {
            return function.Call(args);
        }
    }
}
