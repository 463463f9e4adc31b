// Stand-in for Unity's inspector and component attributes (Header, AddComponentMenu, SerializeField, HideInInspector, RequireComponent, Tooltip, Range).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	public class AddComponentMenuAttribute : Attribute { public AddComponentMenuAttribute(string menuName) { } }

	public class SerializeField : Attribute { }

	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }

	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
