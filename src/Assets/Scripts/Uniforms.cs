/*
 * Lists the 17 uniform types and keeps the one worn, which SaveSystem stores as an int.
 */
using UnityEngine;

public static class Uniforms
{
	public enum UniformTypes
	{
		UNIFORM01, UNIFORM02, UNIFORM03, UNIFORM04, UNIFORM05, UNIFORM06, UNIFORM07, UNIFORM08, UNIFORM09,
		UNIFORM10, UNIFORM11, UNIFORM12, UNIFORM13, UNIFORM14, UNIFORM15, UNIFORM16, UNIFORM17
	}

	internal static UniformTypes worn;

	public static void SetUniform(UniformTypes type)
	{
		worn = type;
	}
}
