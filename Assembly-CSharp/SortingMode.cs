using System;

[Serializable]
public enum SortingMode : int
{
	Default = 0,
	Perspective = 1,
	Orthographic = 2,
}
