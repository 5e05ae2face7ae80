/*
 * Declares serializable enums for danger kinds, worlds and pickup kinds, with explicit integer
 * values.
 */
using System;
using UnityEngine;

[Serializable]
public enum DangerType
{
	Hole = 0,
	Slope = 1,
	Curve = 2,
	Generico = 3
}

[Serializable]
public enum Worlds
{
	South = 0,
	West = 1,
	North = 2,
	East = 3,
	oSpace = 4,
	Tutorial = 5
}

[Serializable]
public enum PickupType
{
	Health = 0,
	Coin = 1
}
