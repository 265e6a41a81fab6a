/*
 * Three sorting choices: default, perspective or orthographic, numbered zero to two.
 */
using System;

[Serializable]
public enum SortingMode
{
	Default = 0,
	Perspective = 1,
	Orthographic = 2,
}
