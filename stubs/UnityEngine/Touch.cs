// Stand-in for Unity's Touch; the engine (Input) fills the touches in.
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; internal set; }
	}
}
