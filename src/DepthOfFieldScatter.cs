/*
 * Declares enums for depth of field quality, its resolution and an overall quality level, each
 * member with an explicit number.
 */
using System;
using UnityEngine;

[Serializable]
public enum DofQualitySetting {
	OnlyBackground = 1,
	BackgroundAndForeground = 2,
}

[Serializable]
public enum DofResolution {
	High = 2,
	Medium = 3,
	Low = 4,
}

[Serializable]
public enum Quality {
	Lowest = 100,
	Poor = 190,
	Low = 200,
	Medium = 210,
	High = 300,
	Highest = 500,
}
