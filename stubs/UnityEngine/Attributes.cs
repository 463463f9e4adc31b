// Stand-in for Unity's inspector and component attributes (Header, AddComponentMenu).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	public class AddComponentMenuAttribute : Attribute { public AddComponentMenuAttribute(string menuName) { } }
}
