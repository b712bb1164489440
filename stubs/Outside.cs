// Stands in for outside code the scripts name but use nothing of: the Lua binding libraries SLua,
// LuaInterface and KopiLua (imported only), the protobuf namespaces fogs.proto.config/def (imported
// only), the Easy Save 3 attribute ES3Serializable and SLua's code-generator marker
// CallGenerate.SLua.Outside (markers without behaviour). It also binds the names JsonWriter and
// IJsonWrapper of src/OOLitJson/JsonMapper.cs to the LitJson package.

global using JsonWriter = LitJson.JsonWriter;
global using IJsonWrapper = LitJson.IJsonWrapper;

namespace SLua { }
namespace LuaInterface { }
namespace KopiLua { }
namespace fogs.proto.config { }
namespace fogs.proto.def { }

namespace CallGenerate.SLua
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class OutsideAttribute : System.Attribute { }
}

[System.AttributeUsage(System.AttributeTargets.Class)]
public class ES3Serializable : System.Attribute { }
