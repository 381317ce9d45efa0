// Namespaces that scripts import with `using` but that no class of src/ declares (yet).
// An empty declaration makes each of them exist, so the imports resolve; classes written
// later in one of these namespaces simply join it.

namespace Cloud.Message
{
}

namespace Data
{
}

namespace Engine.Utility
{
}

namespace Engine.Source.Connection
{
}

namespace GAMEAPI
{
}

namespace Games.Item
{
}

namespace Global
{
}

namespace Mogo.GameData
{
}

namespace Mogo.Util
{
}

namespace Networking
{
}

namespace Games.GlobleDefine
{
}

namespace Protocol
{
}

namespace Resource
{
}

namespace Welrovo.Util
{
}

namespace Games.Mission
{
}

namespace Welrovo.FSM
{
}

namespace Games.Pets
{
}

namespace SUNFLOWER.Logger
{
}

namespace StoryConfigManager
{
}

namespace Engine.Utility.Log
{
}

namespace com.ralvimex.proto.AllMessage
{
}
