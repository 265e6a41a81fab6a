/*
 * Three field attributes that store a lower bound, an upper bound, or both as public floats; each
 * may appear at most once on a field and is inherited by subclasses.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited=true, AllowMultiple=false)]
public class TOD_MinAttribute : PropertyAttribute
{
	public float min;

	public TOD_MinAttribute(float min)
	{
		this.min = min;
	}
}

[AttributeUsage(AttributeTargets.Field, Inherited=true, AllowMultiple=false)]
public class TOD_MaxAttribute : PropertyAttribute
{
	public float max;

	public TOD_MaxAttribute(float max)
	{
		this.max = max;
	}
}

[AttributeUsage(AttributeTargets.Field, Inherited=true, AllowMultiple=false)]
public class TOD_RangeAttribute : PropertyAttribute
{
	public float min;

	public float max;

	public TOD_RangeAttribute(float min, float max)
	{
		this.min = min;
		this.max = max;
	}
}
