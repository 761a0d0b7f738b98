// Stand-in for the engine's UI and event namespaces (UnityEngine.UI, UnityEngine.Events): the code names them and uses none of their types.
namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
