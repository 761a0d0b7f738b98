// Stand-in for the engine's UI and event namespaces (UnityEngine.UI, UnityEngine.Events): the code names them and uses none of their types.
namespace UnityEngine.UI
{
	internal static class UINamespace
	{
	}
}

namespace UnityEngine.Events
{
	internal static class EventsNamespace
	{
	}
}
